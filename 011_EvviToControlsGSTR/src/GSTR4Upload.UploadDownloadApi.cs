/*
 * Builds GSTR-4 return data, checks it and uploads it through GSTR4API, and downloads it back one
 * schedule at a time, as part of the GSTR4Upload control. For an upload, UplaodDataAsync fills one
 * Gstr4Json object with either the selected schedules from DataSource or the tax payment/offset
 * data from TaxPayableSummary. It then serializes the object and checks it against the GSTR4
 * schema, and only then calls GSTR4API.SaveGstr4Async. For a download, GetGstr4FullDataAsync
 * requests each named schedule in turn, merges every successful answer into one Gstr4 object and
 * builds one outcome text naming the schedules that succeeded, failed or returned a token. Both
 * methods report progress through ProgressPanel.progressText and return a response object rather
 * than throwing. Two event handlers mark the form as changed when a grid row is validated and
 * recompute the summary when the second tab is selected.
 */
using Newtonsoft.Json.Linq;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.Gstr4Return.Gstr4Summary;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4Upload : ApiUCBase
    {
        /// <summary>
        /// Errors in building or schema-checking the JSON come back as IsSuccess false with empty
        /// ReferenceID and TransactionID, not as exceptions. The content comes from the control's
        /// GSTIN, ReturnPeriodForFiling, DataSource and TaxPayableSummary members. blnOffSet picks
        /// what is sent: false sends the invoice schedules, true sends only the tax payment/offset
        /// section.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string ReturnPeriod, bool blnOffSet)
        {
            // One Gstr4Json object is shared by all GSTR4Tools.Assign* helpers, and each helper
            // writes its own section into it. A schedule whose name is missing from
            // lstUploadSchedules is not written by this method.
            Gstr4Json dsUplaodGstr4 = new Gstr4Json();
            try
            {
                // Only the schedule names found in lstUploadSchedules are copied from DataSource.
                // The names tested are the texts below, so the advance schedules need their full
                // descriptive keys, such as "Advance Paid Reverse Charge_ATA", not short section
                // codes.
                if (blnOffSet==false)
                {
                    // The header is set inside each branch rather than once above. If the try
                    // block fails before this point, the call returns a failed result and
                    // nothing reaches the portal.
                    dsUplaodGstr4.gstin = GSTIN;
                    dsUplaodGstr4.fp = ReturnPeriodForFiling;
                    // The checks are independent, so several schedules can go into one upload.
                    // Their order here only sets the order in which the helpers run on the shared
                    // object.
                    if (this.lstUploadSchedules.Contains("B2B"))
                        GSTR4Tools.AssignB2BtoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("B2BA"))
                        GSTR4Tools.AssignB2BAtoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("B2BUR"))
                        GSTR4Tools.AssignB2BURtoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("B2BURA"))
                        GSTR4Tools.AssignB2BURAtoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("IMPS"))
                        GSTR4Tools.AssignIMPStoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("IMPSA"))
                        GSTR4Tools.AssignIMPSAtoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("CDNR"))
                        GSTR4Tools.AssignCDNtoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("CDNRA"))
                        GSTR4Tools.AssignCDNAtoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("CDNUR"))
                        GSTR4Tools.AssignCdnUrtoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("CDNURA"))
                        GSTR4Tools.AssignCdnUrAtoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("TXOS"))
                        GSTR4Tools.AssignTXOStoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("TXOSA"))
                        GSTR4Tools.AssignTXOSAtoJson(DataSource, dsUplaodGstr4);
                    // The advance schedules are keyed by descriptive names. Their amendment
                    // variants add a suffix ("_ATA", "_ATAADJ") to the base name.
                    if (this.lstUploadSchedules.Contains("Advance Paid Reverse Charge"))
                        GSTR4Tools.AssignAdvPaidOnReverseChargetoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("Advance Paid Reverse Charge_ATA"))
                        GSTR4Tools.AssignAdvPaidOnReverseChargeAmedmenttoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("Advance Adjusted"))
                        GSTR4Tools.AssignAdvAdjustedForReverseChargetoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("Advance Adjusted_ATAADJ"))
                        GSTR4Tools.AssignAdvAdjustedForReverseChargeAmedmenttoJson(DataSource, dsUplaodGstr4);
                    if (this.lstUploadSchedules.Contains("TDS"))
                        GSTR4Tools.AssignTDStoJson(DataSource, dsUplaodGstr4);
                }
                // With blnOffSet true the schedule block above is skipped entirely. Only the
                // offset data is written here, so a payment/offset upload never carries invoice
                // sections in the same request.
                if (blnOffSet)
                {
                    dsUplaodGstr4.gstin = GSTIN;
                    dsUplaodGstr4.fp = ReturnPeriodForFiling;
                    // This helper reads TaxPayableSummary rather than DataSource, so the offset
                    // upload depends on the summary having been computed beforehand.
                    GSTR4Tools.AssignTaxPaymentorOffsettoJson(TaxPayableSummary, dsUplaodGstr4);
                }
            }
            catch (Exception ex)
            {
                // Build failures return at once with the exception message appended to the outcome
                // text. The progress text is not touched on this path.
                TxnRespWithTransAndRefID errResult = new TxnRespWithTransAndRefID();
                errResult.IsSuccess = false;
                errResult.ReferenceID = "";
                errResult.TransactionID = "";
                errResult.TxnOutcome = "Error - Could not build the GSTR-4 file. " + ex.Message;
                return errResult;
            }
            // An exception thrown while filling the object ends the call with a failed result,
            // so a partly filled object is never validated or sent.
            ProgressPanel.progressText = "Communicating with server...";
            // This indented text, made with APITools.jsonSettings, is what gets schema-checked
            // and, when rejected, written to disk. SaveGstr4Async later receives the object
            // itself, not this string.
            string strGstr4Json = Newtonsoft.Json.JsonConvert.SerializeObject(dsUplaodGstr4, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettings);
            JSonValidatorResponse vresult = Shared.ValidateJson("GSTR4", strGstr4Json);
            // The previous run's errors are cleared before the check, so a passing upload does not
            // leave stale entries in SchemaErrorList.
            if (SchemaErrorList != null)
                SchemaErrorList.Clear();
            if (!vresult.Valid)
            {
                //Save the Json that was rejected
                if (LogUploadDownloadJson)
                {
                    // The folder lives under the application's base directory and is created on
                    // first use. Each rejected file is named from GSTIN, ReturnPeriodForFiling and
                    // a DateTime.Now timestamp. Nothing is written unless LogUploadDownloadJson is
                    // set.
                    string JsonFolder = AppDomain.CurrentDomain.BaseDirectory + "GSTR4_Json";
                    if (!Directory.Exists(JsonFolder))
                        Directory.CreateDirectory(JsonFolder);
                    File.WriteAllText(JsonFolder + "\\" + GSTIN + "_" + ReturnPeriodForFiling + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strGstr4Json);
                }

                // When the validator returns no error list, SchemaErrorList stays as the cleared
                // list and the grid's source is left as it was. The failure result below is
                // returned either way.
                if (vresult.ErrorList != null)
                {
                    SchemaErrorList = vresult.ErrorList;
                    ErrorList.ItemsSource = SchemaErrorList;
                }
                // A schema failure ends the call before GSTR4API is reached. The outcome points
                // the user to the schema error grid instead of to a server message.
                TxnRespWithTransAndRefID sResult = new TxnRespWithTransAndRefID(); ;
                sResult.IsSuccess = false;
                sResult.ReferenceID = "";
                sResult.TransactionID = "";
                sResult.TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error.";
                return sResult;
            }
            // Only JSON that passed validation gets here. The request uses the control's
            // GstSession and ReturnPeriodForFiling, and the API's response is returned unchanged,
            // whether it succeeded or failed.
            TxnRespWithTransAndRefID RetData = await GSTR4API.SaveGstr4Async(GstSession, ReturnPeriodForFiling, dsUplaodGstr4, LogUploadDownloadJson);
            return RetData;
        }

        /// <summary>
        /// Each schedule named in lstActionList is requested as a separate awaited call, in the
        /// fixed order below, whatever the list's order. List.Contains matches the names exactly,
        /// including letter case. The GSTIN parameter, not the control's own GSTIN member, is used
        /// for every request and stored in the result.
        /// </summary>
        public async System.Threading.Tasks.Task<TxnRespWithObj<Gstr4>> GetGstr4FullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, string ActionRequired, List<string> lstActionList)
        {
            // The response starts as a success with an empty outcome. Each failing schedule sets
            // IsSuccess false and appends "Name, ", so TxnOutcome acts as the list of failed
            // schedules until the final message replaces it. With an empty lstActionList nothing
            // changes, and the call reports full success with an empty Gstr4.
            TxnRespWithObj<Gstr4> allTxnResp = new TxnRespWithObj<Gstr4>
            {
                IsSuccess = true,
                TxnOutcome = ""
            };
            // Becomes true once any schedule succeeds, whether with data or with a token. It later
            // chooses between the partial-success and the total-failure message.
            bool blnSuccess = false;
            try
            {
                // TokenOutcomes gathers the API outcome text of schedules that answered with a
                // token instead of data. SuccessSchedule lists every successful schedule as "Name,
                // ".
                string TokenOutcomes = "";
                string SuccessSchedule = "";
                // Every extractor writes into this single object. It carries the control's
                // FilingPeriod, ViewMode and TaxPayerID plus the requested GSTIN.
                Gstr4 dsGetGstr4 = new Gstr4();
                dsGetGstr4.FilingPeriod = this.FilingPeriod;
                dsGetGstr4.GSTIN = GSTIN;
                dsGetGstr4.ViewMode = this.ViewMode;
                dsGetGstr4.ClientId = this.TaxPayerID;
                

                //Download B2b Data
                if (lstActionList.Contains("B2B"))
                {
                    ProgressPanel.progressText = "Requesting B2B Data...";
                    // B2B, B2BA and TDS pass ActionRequired to the API, while the other schedules
                    // pass an empty string in that position.
                    TxnRespWithObj<Gstr4Json> txnJSonCallResult = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "B2B", "Get B2B Invoices", GSTIN, ReturnPeriod, ActionRequired, "", "", LogUploadDownloadJson);
                    
                    //Process B2B JSON
                    if (txnJSonCallResult.IsSuccess && txnJSonCallResult.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nB2B :" + txnJSonCallResult.TxnOutcome;
                        SuccessSchedule = SuccessSchedule + "B2B, ";
                    }
                    else if (txnJSonCallResult.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR4Tools.ExtractB2BFromJSon(txnJSonCallResult.RespObj, dsGetGstr4);
                        SuccessSchedule = SuccessSchedule + "B2B, ";
                    }
                    else
                    {
                        // A failed schedule does not stop the method; later schedules are still
                        // requested, and the failure only shows in the final message.
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "B2B, ";
                    }
                }
                //Download B2ba Data
                if (lstActionList.Contains("B2BA"))
                {
                    ProgressPanel.progressText = "Requesting B2BA Data...";
                    TxnRespWithObj<Gstr4Json> txnJSonCallResult = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "B2BA", "Get B2B Amendment", GSTIN, ReturnPeriod, ActionRequired, "", "", LogUploadDownloadJson);
                    if (txnJSonCallResult.IsSuccess && txnJSonCallResult.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nB2BA :" + txnJSonCallResult.TxnOutcome;
                        SuccessSchedule = SuccessSchedule + "B2BA, ";
                    }
                    else if (txnJSonCallResult.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR4Tools.ExtractB2BAFromJSon(txnJSonCallResult.RespObj, dsGetGstr4);
                        SuccessSchedule = SuccessSchedule + "B2BA, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "B2BA, ";
                    }
                }

                //Download B2BUR data
                if (lstActionList.Contains("B2BUR"))
                {
                    ProgressPanel.progressText = "Requesting B2BUR Data...";
                    // B2BUR and B2BURA pass the first two characters of GSTIN in a later argument
                    // and leave ActionRequired empty. A GSTIN shorter than two characters throws
                    // here, and the catch then fails the whole download.
                    TxnRespWithObj<Gstr4Json> txnGetGstr4UREvent = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "B2BUR", "Get B2BUR Invoices", GSTIN, ReturnPeriod, "", "", GSTIN.Substring(0, 2), LogUploadDownloadJson);

                    if (txnGetGstr4UREvent.IsSuccess && txnGetGstr4UREvent.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nB2BUR :" + txnGetGstr4UREvent.TxnOutcome;
                        SuccessSchedule = SuccessSchedule + "B2BUR, ";
                    }
                    else if (txnGetGstr4UREvent.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule = SuccessSchedule + "B2BUR, ";
                        GSTR4Tools.ExtractB2BURFromJSon(txnGetGstr4UREvent.RespObj, dsGetGstr4);
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "B2BUR, ";
                    }
                }
                //Download B2BURA data
                if (lstActionList.Contains("B2BURA"))
                {
                    ProgressPanel.progressText = "Requesting B2BURA Data...";
                    TxnRespWithObj<Gstr4Json> txnGetGstr4UREvent = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "B2BURA", "Get B2BUR Amendment", GSTIN, ReturnPeriod, "", "", GSTIN.Substring(0, 2), LogUploadDownloadJson);

                    if (txnGetGstr4UREvent.IsSuccess && txnGetGstr4UREvent.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nB2BURA :" + txnGetGstr4UREvent.TxnOutcome;
                        SuccessSchedule = SuccessSchedule + "B2BURA, ";
                    }
                    else if (txnGetGstr4UREvent.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule = SuccessSchedule + "B2BURA, ";
                        GSTR4Tools.ExtractB2BURAFromJSon(txnGetGstr4UREvent.RespObj, dsGetGstr4);
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "B2BURA, ";
                    }
                }

                //Download IMPS data
                if (lstActionList.Contains("IMPS"))
                {
                    // IMPS and the schedules after it have no token branch, so any successful
                    // response goes straight to its extractor.
                    ProgressPanel.progressText = "Requesting IMPS Data...";
                    TxnRespWithObj<Gstr4Json> txnGetGstr4IMPSEvent = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "IMPS", "Get IMPS Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);
                    if (txnGetGstr4IMPSEvent.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR4Tools.ExtractIMPSFromJSon(txnGetGstr4IMPSEvent.RespObj, dsGetGstr4);
                        SuccessSchedule = SuccessSchedule + "IMPS, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "IMPS, ";
                    }
                }

                //Download IMPSA data
                if (lstActionList.Contains("IMPSA"))
                {
                    ProgressPanel.progressText = "Requesting IMPSA Data...";
                    TxnRespWithObj<Gstr4Json> txnGetGstr4IMPSEvent = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "IMPSA", "Get IMPS Amendment", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);
                    if (txnGetGstr4IMPSEvent.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR4Tools.ExtractIMPSAFromJSon(txnGetGstr4IMPSEvent.RespObj, dsGetGstr4);
                        SuccessSchedule = SuccessSchedule + "IMPSA, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "IMPSA, ";
                    }
                }

                //Download CDNR data
                if (lstActionList.Contains("CDNR"))
                {
                    ProgressPanel.progressText = "Requesting CDNR Rated Supplies Data...";
                    TxnRespWithObj<Gstr4Json> txnGetGstr4CDNR = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "CDNR", "Get CDNR", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);

                    //Process CDNR JSON
                    if (txnGetGstr4CDNR.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule = SuccessSchedule + "CDNR, ";
                        GSTR4Tools.ExtractCDNFromJSon(txnGetGstr4CDNR.RespObj, dsGetGstr4);
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "CDNR, ";
                    }
                }

                //Download CDNRA data
                if (lstActionList.Contains("CDNRA"))
                {
                    ProgressPanel.progressText = "Requesting CDNRA Rated Supplies Data...";
                    TxnRespWithObj<Gstr4Json> txnGetGstr4CDNR = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "CDNRA", "Get CDNR Amendment", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);

                    //Process CDNRA JSON
                    if (txnGetGstr4CDNR.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule = SuccessSchedule + "CDNRA, ";
                        GSTR4Tools.ExtractCDNAFromJSon(txnGetGstr4CDNR.RespObj, dsGetGstr4);
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "CDNRA, ";
                    }
                }

                //Download CDNUR data
                if (lstActionList.Contains("CDNUR"))
                {
                    ProgressPanel.progressText = "Requesting CDNUR Data...";
                    TxnRespWithObj<Gstr4Json> txnGetGstr4CDNUREvent = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "CDNUR", "Get CDNUR", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);

                    //Process CDNUR JSON
                    if (txnGetGstr4CDNUREvent.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule = SuccessSchedule + "CDNUR, ";
                        GSTR4Tools.ExtractCDNURFromJSon(txnGetGstr4CDNUREvent.RespObj, dsGetGstr4);
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "CDNUR, ";
                    }
                }
                //Download CDNURA data
                if (lstActionList.Contains("CDNURA"))
                {
                    ProgressPanel.progressText = "Requesting CDNURA Data...";
                    TxnRespWithObj<Gstr4Json> txnGetGstr4CDNUREvent = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "CDNURA", "Get CDNUR Amendment", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);

                    //Process CDNURA JSON
                    if (txnGetGstr4CDNUREvent.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule = SuccessSchedule + "CDNURA, ";
                        GSTR4Tools.ExtractCDNURAFromJSon(txnGetGstr4CDNUREvent.RespObj, dsGetGstr4);
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "CDNURA, ";
                    }
                }

                //Download TXOS == Tax on Outward Supply
                if (lstActionList.Contains("TXOS"))
                {
                    ProgressPanel.progressText = "Requesting TXOS Data...";
                    TxnRespWithObj<Gstr4Json> txnGetGstr4TXOSEvent = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "TXOS", "Get TXOS", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);

                    if (txnGetGstr4TXOSEvent.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule = SuccessSchedule + "TXOS, ";
                        GSTR4Tools.ExtractTaxOnOutSupplyFromJSon(txnGetGstr4TXOSEvent.RespObj, dsGetGstr4);
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "TXOS, ";
                    }
                }
                //Download TXOSA data
                if (lstActionList.Contains("TXOSA"))
                {
                    ProgressPanel.progressText = "Requesting TXOSA Data...";
                    TxnRespWithObj<Gstr4Json> txnGetGstr4TXOSEvent = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "TXOSA", "Get TXOS Amendment", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);

                    if (txnGetGstr4TXOSEvent.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule = SuccessSchedule + "TXOSA, ";
                        GSTR4Tools.ExtractTaxOnOutSupplyAmedmentFromJSon(txnGetGstr4TXOSEvent.RespObj, dsGetGstr4);
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "TXOSA, ";
                    }
                }

                // The list key here is a descriptive name, while the API is asked for section
                // "AT"; ATA, TXP and TXPA below follow the same pattern. The download keys for the
                // amendments, such as "Advance Paid Reverse Charge Amedment", differ from the
                // upload keys UplaodDataAsync tests, such as "Advance Paid Reverse Charge_ATA".
                if (lstActionList.Contains("Advance Paid Reverse Charge"))
                {
                    ProgressPanel.progressText = "Requesting AT Data...";
                    TxnRespWithObj<Gstr4Json> txnGetGstr4ATEvent = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "AT", "Get Advance Paid", GSTIN, ReturnPeriod, "", "", "", this.LogUploadDownloadJson);
                    if (txnGetGstr4ATEvent.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule = SuccessSchedule + "Advance Paid Reverse Charge, ";
                        GSTR4Tools.ExtractAdvancePaidForReverseChargeFromJSon(txnGetGstr4ATEvent.RespObj, dsGetGstr4);
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "Advance Paid Reverse Charge, ";
                    }

                }
                if (lstActionList.Contains("Advance Paid Reverse Charge Amedment"))
                {
                    ProgressPanel.progressText = "Requesting ATA Data...";
                    TxnRespWithObj<Gstr4Json> txnGetGstr4ATEvent = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "ATA", "Get Advances Paid Amendment", GSTIN, ReturnPeriod, "", "", "", this.LogUploadDownloadJson);
                    if (txnGetGstr4ATEvent.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule = SuccessSchedule + "Advance Paid Reverse Charge Amedment, ";
                        GSTR4Tools.ExtractAdvancePaidForReverseChargeAmedmentFromJSon(txnGetGstr4ATEvent.RespObj, dsGetGstr4);
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "Advance Paid Reverse Charge Amedment, ";
                    }
                }
                // "Advance Adjusted" is fetched as section "TXP", and its amendment below as
                // "TXPA".
                if (lstActionList.Contains("Advance Adjusted"))
                {
                    ProgressPanel.progressText = "Requesting Advance Adjusted Summary Data...";
                    TxnRespWithObj<Gstr4Json> txnGetGstr4TP = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "TXP", "Get Advance Adjusted", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);
                    if (txnGetGstr4TP.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule = SuccessSchedule + "Advance Adjusted, ";
                        GSTR4Tools.ExtractAdvanceAdjustedFromJSon(txnGetGstr4TP.RespObj, dsGetGstr4);
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "Advance Adjusted, ";
                    }
                }
                if (lstActionList.Contains("Advance Adjusted Amedment"))
                {
                    ProgressPanel.progressText = "Requesting Advance Adjusted Amedment Summary Data...";
                    TxnRespWithObj<Gstr4Json> txnGetGstr4TPA = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "TXPA", "Get Advances Adjusted Amendment", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);
                    if (txnGetGstr4TPA.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule = SuccessSchedule + "Advance Adjusted Amedment, ";
                        GSTR4Tools.ExtractAdvanceAdjustedAmedmentFromJSon(txnGetGstr4TPA.RespObj, dsGetGstr4);
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "Advance Adjusted Amedment, ";
                    }
                }

                //for TDS
                if (lstActionList.Contains("TDS"))
                {
                    ProgressPanel.progressText = "Requesting TDS Data...";
                    // TDS is the only schedule after the B2B group that checks for a token reply
                    // before extracting.
                    TxnRespWithObj<Gstr4Json> txnGetGstr4TDS = await GSTR4API.GetGstr4DataScheduleAsync(ApiSession, "TDS", "Get TDS", GSTIN, ReturnPeriod, ActionRequired, "", "", LogUploadDownloadJson);

                    if (txnGetGstr4TDS.IsSuccess && txnGetGstr4TDS.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                            blnSuccess = true;
                            SuccessSchedule = SuccessSchedule + "TDS, ";
                            TokenOutcomes = TokenOutcomes + "\nTDS :" + txnGetGstr4TDS.TxnOutcome;
                    }
                    else if (txnGetGstr4TDS.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule = SuccessSchedule + "TDS, ";
                        GSTR4Tools.ExtractTDSDetailsFromJSon(txnGetGstr4TDS.RespObj, dsGetGstr4);
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "TDS, ";
                    }
                }

                // The object is attached even when some schedules failed, and then holds only what
                // the successful schedules extracted.
                allTxnResp.RespObj = dsGetGstr4;
                if (allTxnResp.IsSuccess)
                {
                    // Reached only when no schedule failed, including the case where nothing was
                    // requested.
                    allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                }
                else
                {
                    string ErrMsg = allTxnResp.TxnOutcome;
                    // Every failure appended "Name, ", so dropping the last two characters removes
                    // the trailing comma and space; "CDNR, TDS, " becomes "CDNR, TDS". This branch
                    // runs only after at least one append, so the string is never shorter than two
                    // characters.
                    ErrMsg = ErrMsg.Substring(0, ErrMsg.Length - 2);

                    if (blnSuccess)   //if not all schedule data downloaded but few schedule data is downloaded- IsSucces is set to true to show message for download only
                    {
                        allTxnResp.IsSuccess = true;
                        // Example: B2B succeeds and CDNR fails, giving "Download Successful for
                        // B2B and Download Failed for Schedules: CDNR. Check the Activity Logs".
                        // SuccessSchedule cannot be empty here, because every place that sets
                        // blnSuccess also appends to it.
                        allTxnResp.TxnOutcome = "Download Successful for " +
                                                SuccessSchedule.Substring(0, SuccessSchedule.Length - 2) + " and Download Failed for Schedules: " + ErrMsg +
                                                ". Check the Activity Logs";
                    }
                    else
                    {
                        // No schedule succeeded, so IsSuccess stays false and only the failed
                        // names are reported.
                        allTxnResp.TxnOutcome = "Get / Download Failed for Schedules: " + ErrMsg;
                    }
                }
                // Token texts follow whichever message was built, each on its own line, for
                // example "...Successful." then "B2B :" with the API's outcome.
                allTxnResp.TxnOutcome += TokenOutcomes;
            }
            catch (Exception ex)
            {
                // If the exception comes before the result object is attached, RespObj keeps its
                // default value, and any text gathered so far is replaced.
                allTxnResp.IsSuccess = false;
                allTxnResp.TxnOutcome = "Get / Download Failed: " + ex.Message;
            }
            // An exception above returns allTxnResp marked as failed, with the error text as
            // its outcome.
            return allTxnResp;

        }

        /// <summary>
        /// Any row that passes validation in a grid wired to this handler marks the form as
        /// changed. The handler ignores which row or value changed.
        /// </summary>
        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }

        /// <summary>
        /// Selecting the tab at index 1 recomputes the summary through LoadSummary every time it is
        /// selected. Any other index only clears the progress text.
        /// </summary>
        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (((TabControl)sender).SelectedIndex == 1)
                {
                    // InProgress is raised before the summary work starts and reset after the try,
                    // so it is cleared even when LoadSummary throws.
                    InProgress = true;
                    ProgressPanel.progressText = "Calculating GSTR-4 Summary...";

                    LoadSummary();
                }
                ProgressPanel.progressText = "";
            }
            catch
            {
            }
            // Exceptions from LoadSummary are swallowed, which skips clearing the progress text.
            // InProgress is still reset here on every path.
            InProgress = false;
        }

    }
}
