/*
 * Builds, checks and sends the GSTR9 return for a GSTIN and filing period, and reads it back.
 * Upload fills a GSTR9Json from the grid DataSource, serializes it, checks the text against the
 * GSTR9 schema and posts the object through GSTR9API only if that check passes; otherwise it shows
 * the schema errors and can write the JSON to disk. Download asks for saved or auto-calculated
 * schedules and maps the reply into a new Gstr9. Edits to schedule rows mark the form as changed.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Syncfusion.UI.Xaml.Grid;
using Newtonsoft.Json;
using EvviTo.API;
using EvviTo.Core;

using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        #region Upload GSTR9
        /// <summary>
        /// The request values come from the GSTIN, FilingPeriod and GstSession members, not from
        /// the parameters. Every failure comes back as a result with IsSuccess false and an "Error
        /// - " outcome rather than as an exception.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            GSTR9Json saveJsonData = new GSTR9Json();

            // A failure while filling the schedules is logged and aborts the upload; the partly
            // filled object is not validated or sent.
            try
            {
                saveJsonData.gstin = GSTIN;
                saveJsonData.fp = FilingPeriod;

                GSTR9Tools.AssignDetailstoJson(DataSource, saveJsonData);


            }
            catch (Exception ex)
            {
                Logger.APIError(ex, this.ProgressPanel);
                return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - " + ex.Message };
            }
            // The indented text is what gets schema-checked and, on failure, logged.
            // SaveGstr9Async is handed the object itself.
            string strJson = JsonConvert.SerializeObject(saveJsonData,Formatting.Indented, APITools.jsonSettings);

            ProgressPanel.progressText = "Validation Json with Schema...";
            // Schema check runs on the serialized text, so it sees exactly what would be sent.
            var valSchema = Shared.ValidateJson("GSTR9", strJson);
            // Errors from an earlier run are cleared first, so a passing upload leaves no stale
            // list behind.
            if (SchemaErrorList != null)
            {
                SchemaErrorList.Clear();
            }

            if (!valSchema.Valid)
            {
                // A copy is written only when validation fails and JSON logging is on. It goes to
                // GSTR9_Json under the app folder, named like
                // GSTIN_FilingPeriod_ddMMyyyy_hhmmss.json.
                if (LogUploadDownloadJson)
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR9_Json"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR9_Json");
                    }
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"GSTR9_Json\" + GSTIN + "_" + FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strJson);
                }

                // If the validator gives no error list, the tab stays as it was, but the upload
                // still fails.
                if (valSchema.ErrorList != null)
                {
                    ValidationTab = Visibility.Visible;
                    SchemaErrorList = valSchema.ErrorList;
                    selectedTabIndex = 18;

                    ErrorList.ItemsSource = SchemaErrorList;
                }

                var respJSOn = new TxnRespWithTransAndRefID
                {
                    IsSuccess = false,
                    ReferenceID = "",
                    TransactionID = "",
                    TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error."
                };
                return respJSOn;

            }
            // The tab is hidden only once the schema check has passed.
            ValidationTab = Visibility.Hidden;
            var respObject = await GSTR9API.SaveGstr9Async(GstSession, FilingPeriod,
                                                saveJsonData, LogUploadDownloadJson);

            return respObject;
        }

        #endregion Upload GSTR9

        #region Get GSTR9
        /// <summary>
        /// With blnAuto false the request uses "RECORDS" (saved details), and with true it uses
        /// "CALRCDS" (auto-calculated details). ViewMode is set to "Saved Data" in both cases.
        /// </summary>
        public async Task<TxnRespWithObj<Gstr9>>
            GetGstr9FullDataAsync(APISession ApiSession,string GSTIN, string ReturnPeriod, bool blnAuto)
        {

           
            var allTxnResp = new TxnRespWithObj<Gstr9>
            {
                IsSuccess = false,
                TxnOutcome = ""
            };


            try
            {
                Gstr9 dsGetGstr9 = new Gstr9();
                dsGetGstr9.FilingPeriod = ReturnPeriod;
                dsGetGstr9.GSTIN = GSTIN;
                dsGetGstr9.ClientId = TaxPayerID;
                dsGetGstr9.ViewMode = "Saved Data";
                ProgressPanel.progressText = "Requesting  Data...";

                TxnRespWithObj<GSTR9Json> respJson;

                if (!blnAuto)
                {
                    respJson = await GSTR9API.GetGstr9DataScheduleAsync(ApiSession, "RECORDS", "Get Details attributes", GSTIN, ReturnPeriod, LogUploadDownloadJson);
                }
                else
                {
                    respJson = await GSTR9API.GetGstr9DataScheduleAsync(ApiSession, "CALRCDS", "Get Autocalculated Details", GSTIN, ReturnPeriod, LogUploadDownloadJson);
                }


                // On failure the API's outcome is passed through and RespObj is left unset.
                if (respJson.IsSuccess)
                {
                    GSTR9Tools.ExtractDetailsFromJson(respJson.RespObj, dsGetGstr9);

                    allTxnResp.IsSuccess = true;
                    allTxnResp.RespObj = dsGetGstr9;
                    allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                   
                }
                else
                {
                    allTxnResp.TxnOutcome = respJson.TxnOutcome;                    
                }
            }
            catch (Exception ex)
            {
                // An exception is logged, and the method returns IsSuccess false with an empty
                // outcome.
                Logger.APIError(ex, ProgressPanel);
            }

            return allTxnResp;
        }
        #endregion GSTR9

        /// <summary>
        /// Any validated row edit flags unsaved changes, even if the values end up unchanged.
        /// </summary>
        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }
    }
}
