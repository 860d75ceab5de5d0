/*
 * Builds a GSTR-2 JSON payload from the selected schedules, checks it against a schema and posts
 * it through GSTR2API. The payload is filled from DataSource for each schedule named in
 * lstUploadSchedules, and the code tracks whether any schedule produced entries. If none did, the
 * user is asked whether to go on. The serialized JSON is passed to Shared.ValidateJson: on failure
 * the schema errors are shown in ErrorList, and the JSON is saved to a file when
 * LogUploadDownloadJson is set. Only a payload that passes reaches SaveGstr2Async, whose response
 * is returned unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        public virtual async Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            // Each Assign call fills this object in place; gstin and fp are set first, so even a
            // payload with no schedules carries them.
            EvviTo.JsonModels.Gstr2Json g2json = new JsonModels.Gstr2Json();
            // Set to true once any selected schedule yields at least one entry; schedules not in
            // the list are never assigned or counted.
            bool HasData = false;

            try
            {
                g2json.gstin = DataSource.GSTIN;
                g2json.fp = DataSource.FilingPeriod;

                if (lstUploadSchedules.Contains("B2B"))
                {
                    GSTR2Tools.AssignB2BtoJson(DataSource, g2json);
                    if (g2json.b2b.Count() > 0)
                        HasData = true;
                }

                if (lstUploadSchedules.Contains("B2BA"))
                {
                    GSTR2Tools.AssignB2BAtoJson(DataSource, g2json);
                    if (g2json.b2ba.Count() > 0)
                        HasData = true;
                }

                if (lstUploadSchedules.Contains("CDN"))
                {
                    GSTR2Tools.AssignCDNtoJson(DataSource, g2json);

                    if (g2json.cdn.Count() > 0)
                        HasData = true;
                }

                if (lstUploadSchedules.Contains("CDNA"))
                {
                    GSTR2Tools.AssignCDNAtoJson(DataSource, g2json);

                    if (g2json.cdna.Count() > 0)
                        HasData = true;
                }

                ProgressPanel.progressText = "Communicating with server...";
            }
            catch (Exception ex)
            {
                // Any exception while building the payload ends the upload here, before any server
                // call, with the message in TxnOutcome and empty IDs.
                return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - " + ex.Message };
            }

            if (HasData == false)
            {
                // Answering Yes goes on to validation and upload with no schedule entries.
                if (System.Windows.MessageBox.Show("Data Not Present in any selected schedule. Make sure TaxPayer Action is selected in case of Auto Fill Data Mode and Software Upload Flag is blank in other mode. Do you want to continue?", "Upload GSTR-2", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.No)
                {
                    return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - No record Present for Upload in Selected Schedule. Check TaxPayer Action." };
                }
            }

            ProgressPanel.progressText = "Communicating with server...";

            var jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(g2json, Formatting.Indented, APITools.jsonSettings);

            var jsonRsp = Shared.ValidateJson("GSTR2", jsonData);

            // Errors from an earlier attempt are cleared whether or not this validation passes.
            if (SchemaErrorList != null)
            {
                SchemaErrorList.Clear();
            }

            if (jsonRsp.Valid == false)
            {
                if (LogUploadDownloadJson == true)
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR2_Json"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR2_Json");

                    // The name is GSTIN_FilingPeriod_ followed by day, month and year, then hour,
                    // minute and second; hh gives 12-hour hours.
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "GSTR2_Json\\" + GSTIN + "_" + FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jsonData);
                }
                if (jsonRsp.ErrorList != null)
                {
                    SchemaErrorList = jsonRsp.ErrorList;
                    // The validator's error list becomes the source of the on-screen error grid.
                    ErrorList.ItemsSource = SchemaErrorList;
                }

                return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error." };
            }

            // Sends the payload with GstSession and the instance's FilingPeriod.
            var apiresp = await GSTR2API.SaveGstr2Async(GstSession, FilingPeriod, g2json, LogUploadDownloadJson);

            return apiresp;
        }
    }
}
