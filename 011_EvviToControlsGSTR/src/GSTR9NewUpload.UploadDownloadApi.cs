/*
 * Builds, validates and uploads GSTR9 return data, and downloads it back, for a partial user
 * control. On upload, the control's data source is copied into a GSTR9Json model and serialized.
 * The JSON is then checked against the GSTR9 schema. Schema errors go to a validation tab; a valid
 * model goes to GSTR9API.SaveGstr9Async. On download, either saved records or auto-calculated
 * details are fetched and converted into a Gstr9 object, and grid row edits mark the form as
 * changed.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using System.Xml;
using System.Xml.XPath;
using EvviTo.API;
using EvviTo.Controls.Common;
using System.Runtime.InteropServices;
using Syncfusion.XlsIO;
using EvviTo.Core;
using EvviTo.JsonModels;
namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload : ApiUCBase
    {
        /// <summary>
        /// The upload uses the control's GSTIN, FilingPeriod and GstSession rather than the
        /// method's parameters, so those members must be set before calling.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            GSTR9Json jGSTR9 = new GSTR9Json();
            // If filling the model throws, the error is logged and an unsuccessful response is
            // returned, so a partly filled model is neither validated nor uploaded.
            try
            {
                jGSTR9.gstin = GSTIN;
                jGSTR9.fp = FilingPeriod;
                GSTR9Tools.AssignDetailstoJson(DataSource, jGSTR9);
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Could not prepare data for upload. " + ex.Message };
            }
            // Indented formatting with the shared APITools settings produces the same text that is
            // validated and, when logging is on, written to disk.
            string payload = JsonConvert.SerializeObject(jGSTR9, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettings);
            ProgressPanel.progressText = "Validation Json with Schema...";
            JSonValidatorResponse jResp = Shared.ValidateJson("GSTR9", payload);
            // Errors from an earlier validation are cleared first, so only this payload's errors
            // can be shown.
            if (null != SchemaErrorList)
                SchemaErrorList.Clear();
            if (!(jResp.Valid))
            {
                if (LogUploadDownloadJson)
                {
                    // The GSTR9_Json folder under the application base directory is created on
                    // first use, so the write below cannot fail on a missing folder.
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR9_Json"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR9_Json");
                    // The file name joins GSTIN, filing period and a timestamp with a 12-hour
                    // clock (hh), so two saves in the same second overwrite each other.
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "GSTR9_Json\\" + GSTIN + "_" + FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", payload);
                }

                // When the validator gives an error list, the validation tab is shown, selected
                // and bound to it; otherwise only the failure response is returned.
                if (jResp.ErrorList != null)
                {
                    ValidationTab = System.Windows.Visibility.Visible;
                    SchemaErrorList = jResp.ErrorList;
                    selectedTabIndex = 18;
                    ErrorList.ItemsSource = SchemaErrorList;

                }
                return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error." };
            }
            // A valid payload hides any validation tab left from an earlier failed attempt.
            ValidationTab = System.Windows.Visibility.Hidden;
            return await GSTR9API.SaveGstr9Async(GstSession, FilingPeriod, jGSTR9, LogUploadDownloadJson);
        }
        public async Task<TxnRespWithObj<Gstr9>> GetGstr9FullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, bool blnAuto)
        {
            // The response starts as a failure, and the catch block only logs, so an exception
            // returns IsSuccess false with an empty TxnOutcome.
            TxnRespWithObj<Gstr9> allTxnResp = new TxnRespWithObj<Gstr9>() { IsSuccess = false, TxnOutcome = "" };
            try
            {
                Gstr9 dsGetGstr9 = new Gstr9(); //To hold all data
                dsGetGstr9.FilingPeriod = ReturnPeriod;
                dsGetGstr9.GSTIN = GSTIN;
                dsGetGstr9.ClientId = TaxPayerID;
                // ViewMode is "Saved Data" even when auto-calculated details are fetched.
                dsGetGstr9.ViewMode = "Saved Data";
                ProgressPanel.progressText = "Requesting  Data...";
                TxnRespWithObj<GSTR9Json> txnResp;
                // blnAuto chooses the CALRCDS action for auto-calculated details; otherwise the
                // RECORDS action returns saved details.
                if (!blnAuto)
                {
                    txnResp = await GSTR9API.GetGstr9DataScheduleAsync(ApiSession, "RECORDS", "Get Details attributes", GSTIN, ReturnPeriod, LogUploadDownloadJson);
                }
                else
                {
                    txnResp = await GSTR9API.GetGstr9DataScheduleAsync(ApiSession, "CALRCDS", "Get Autocalculated Details", GSTIN, ReturnPeriod, LogUploadDownloadJson);
                }
                if (txnResp.IsSuccess == true)
                {
                    GSTR9Tools.ExtractDetailsFromJson(txnResp.RespObj, dsGetGstr9);
                    allTxnResp.IsSuccess = true;
                    allTxnResp.RespObj = dsGetGstr9;
                    allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                }
                else
                {
                    // On a failed call, the API's own outcome text is passed through and RespObj
                    // stays unset.
                    allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            return allTxnResp;
        }

        /// <summary>
        /// Any validated row edit in a schedule grid sets IsFormDataChanged, even if the values are
        /// unchanged.
        /// </summary>
        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }

    }
}
