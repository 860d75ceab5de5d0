/*
 * Turns the rows in _DataSource for each schedule chosen in lstUploadSchedules into one IMSJson
 * payload, checks the serialized text against a save or reset schema, and submits it through
 * IMSAPI. The schedule builders run one after another off the UI thread and share the
 * CurrentProcessRecords field by ref, so together they stop filling the payload once
 * MaxPayloadRecords is reached. Along the way the method updates the progress text, the schema
 * error grid, the selected tab and an optional JSON log file. PayloadGenerationCompleteFlag is
 * raised just before submission when the record count stayed under the limit.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo.Core;
using System.IO;
using EvviTo.API;
using EvviTo.JsonModels;
using EvviTo.Controls.Common;
using Newtonsoft.Json;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSDashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {
        /// <summary>
        /// Builds one payload from every selected schedule, validates it against the save or reset
        /// schema, and submits it. Returns a failed response without calling the portal when
        /// nothing was collected, a builder throws or validation fails.
        /// </summary>
        private async Task<TxnRespWithTransAndRefID> UploadIMS(string RequestType)
        {
            // Assigned only after every selected builder has finished without throwing, and used
            // both for validation and for the log file.
            string JSON = null;

            // The request type is copied into the payload as given, so the same object carries the
            // save or reset marker that also picks the schema below.
            IMSJson jIms = new IMSJson();
            jIms.rtin = GSTIN;
            jIms.reqtyp = RequestType;
            // Invoice-style schedules add their lists under invdata, which is created here; the
            // import schedules write under boedata, which this method does not create.
            jIms.invdata = new IMSJson.InvoiceData();

            // Becomes true only when a builder leaves its list non-null and non-empty, so a
            // builder that runs but adds nothing does not count.
            bool invoicePresent = false;
            try
            {

                //Process B2B
                if (lstUploadSchedules.Contains("B2B") && CurrentProcessRecords <= MaxPayloadRecords)
                {
                    // Each block needs both the schedule name and room under the limit; with <=, a
                    // block still runs when the count equals the limit exactly, e.g. 500 of 500.
                    ProgressPanel.progressText = "Checking and Generating Json for B2B...";
                    // Awaiting the short delay hands control back to the dispatcher, so the new
                    // progress text can be drawn before the builder starts.
                    await Task.Delay(100);
                    // The builder runs on a pool thread and advances the shared counter by ref;
                    // its returned count is not what decides presence, the list left in jIms is.
                    int iSuccessCount = await Task.Run(() => IMSTool.AssignB2BtoJson(_DataSource, jIms, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (jIms?.invdata?.b2b != null && (jIms?.invdata?.b2b?.Count() ?? 0) > 0)
                    {
                        invoicePresent = true;
                    }
                }

                //Process B2BA
                if (lstUploadSchedules.Contains("B2BA") && CurrentProcessRecords <= MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for B2BA...";
                    await Task.Delay(100);
                    int iSuccessCount = await Task.Run(() => IMSTool.AssignB2BAtoJson(_DataSource, jIms, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (jIms?.invdata?.b2ba != null && (jIms?.invdata?.b2ba?.Count() ?? 0) > 0)
                    {
                        invoicePresent = true;
                    }
                }

                //Process B2B-CDNR
                if (lstUploadSchedules.Contains("B2B-CDNR") && CurrentProcessRecords <= MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for B2B Credit Notes...";
                    await Task.Delay(100);
                    // Credit notes and debit notes share one limit check, so the debit builder
                    // runs even if the credit builder has just used up the remaining room.
                    int iSuccessCount = await Task.Run(() => IMSTool.AssignB2BCNToJson(_DataSource, jIms, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (jIms?.invdata?.b2bcn != null && (jIms?.invdata?.b2bcn?.Count() ?? 0) > 0)
                    {
                        invoicePresent = true;
                    }
                    ProgressPanel.progressText = "Checking and Generating Json for B2B Debit Notes...";
                    await Task.Delay(100);
                    iSuccessCount = await Task.Run(() => IMSTool.AssignB2BDNToJson(_DataSource, jIms, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (jIms?.invdata?.b2bdn != null && (jIms?.invdata?.b2bdn?.Count() ?? 0) > 0)
                    {
                        invoicePresent = true;
                    }
                }


                //Process B2B-CDNRA
                if (lstUploadSchedules.Contains("B2B-CDNRA") && CurrentProcessRecords <= MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for B2B Credit Notes Amendments...";
                    await Task.Delay(100);
                    // Same pairing as above: the counter is not checked again between the credit
                    // and debit amendment builders.
                    int iSuccessCount = await Task.Run(() => IMSTool.AssignB2BCNAToJson(_DataSource, jIms, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (jIms?.invdata?.b2bcna != null && (jIms?.invdata?.b2bcna?.Count() ?? 0) > 0)
                    {
                        invoicePresent = true;
                    }
                    ProgressPanel.progressText = "Checking and Generating Json for B2B Debit Notes Amendments...";
                    await Task.Delay(100);
                    iSuccessCount = await Task.Run(() => IMSTool.AssignB2BDNAToJson(_DataSource, jIms, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (jIms?.invdata?.b2bdna != null && (jIms?.invdata?.b2bdna?.Count() ?? 0) > 0)
                    {
                        invoicePresent = true;
                    }
                }

                //Process ECOM
                if (lstUploadSchedules.Contains("ECOM") && CurrentProcessRecords <= MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for ECOM...";
                    await Task.Delay(100);
                    // The blocks run in a fixed order, B2B through IMPGSEZA, so earlier schedules
                    // get the remaining capacity first.
                    int iSuccessCount = await Task.Run(() => IMSTool.AssignEcomtoJson(_DataSource, jIms, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (jIms?.invdata?.ecom != null && (jIms?.invdata?.ecom?.Count() ?? 0) > 0)
                    {
                        invoicePresent = true;
                    }
                }

                //Process ECOMA
                if (lstUploadSchedules.Contains("ECOMA") && CurrentProcessRecords <= MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for ECOMA...";
                    await Task.Delay(100);
                    int iSuccessCount = await Task.Run(() => IMSTool.AssignEcomatoJson(_DataSource, jIms, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (jIms?.invdata?.ecoma != null && (jIms?.invdata?.ecoma?.Count() ?? 0) > 0)
                    {
                        invoicePresent = true;
                    }
                }

                //Process IMPG
                if (lstUploadSchedules.Contains("IMPG") && CurrentProcessRecords <= MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for IMPG...";
                    await Task.Delay(100);
                    // Import schedules are read from boedata, and the null-conditional checks
                    // treat a boedata that was never created as empty.
                    int iSuccessCount = await Task.Run(() => IMSTool.AssignImpgtoJson(_DataSource, jIms, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (jIms?.boedata?.impg != null && (jIms?.boedata?.impg?.Count() ?? 0) > 0)
                    {
                        invoicePresent = true;
                    }
                }

                //Process IMPGA
                if (lstUploadSchedules.Contains("IMPGA") && CurrentProcessRecords <= MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for IMPGA...";
                    await Task.Delay(100);
                    int iSuccessCount = await Task.Run(() => IMSTool.AssignImpgatoJson(_DataSource, jIms, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (jIms?.boedata?.impga != null && (jIms?.boedata?.impga?.Count() ?? 0) > 0)
                    {
                        invoicePresent = true;
                    }
                }

                //Process IMPGSEZ
                if (lstUploadSchedules.Contains("IMPGSEZ") && CurrentProcessRecords <= MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for IMPGSEZ...";
                    await Task.Delay(100);
                    int iSuccessCount = await Task.Run(() => IMSTool.AssignImpgSeztoJson(_DataSource, jIms, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (jIms?.boedata?.impgsez != null && (jIms?.boedata?.impgsez?.Count() ?? 0) > 0)
                    {
                        invoicePresent = true;
                    }
                }

                //Process IMPGSEZA
                if (lstUploadSchedules.Contains("IMPGSEZA") && CurrentProcessRecords <= MaxPayloadRecords)
                {
                    ProgressPanel.progressText = "Checking and Generating Json for IMPGSEZA...";
                    await Task.Delay(100);
                    // Last builder; after it, the counter holds the total of records placed across
                    // all schedules that ran.
                    int iSuccessCount = await Task.Run(() => IMSTool.AssignImpgSezatoJson(_DataSource, jIms, ref CurrentProcessRecords, MaxPayloadRecords));
                    if (jIms?.boedata?.impgseza != null && (jIms?.boedata?.impgseza?.Count() ?? 0) > 0)
                    {
                        invoicePresent = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // A builder exception is logged and the upload stops, so the schedules added
                // before it are not uploaded on their own.
                Logger.Error(ex);
                return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Could not generate file. " + ex.Message };
            }
            // When nothing was collected, the method returns before serializing, logging or
            // calling the portal.
            if (!invoicePresent)
            {
                // The modal box blocks until the user dismisses it, then the failure result is
                // returned.
                MessageBox.Show($"No Transaction found for upload in selected schedules.?{Environment.NewLine}" + "Note: For Selected Schedules, Records for which Action taken and Action taken is different than Previous Action will be uploaded", "Upload Data", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "No Transaction found for upload in selected schedule." };
            }

            ProgressPanel.progressText = "Communicating with server...";
            // Serialized once with indentation and the shared APITools settings; the portal call
            // below receives the jIms object, not this string.
            JSON = JsonConvert.SerializeObject(jIms, Formatting.Indented, APITools.jsonSettings);
            // The comparison is exact and case-sensitive, so any other value, including "save" or
            // null, takes the reset path and the IMSReset schema.
            if (RequestType== "SAVE")
            {
                JSonValidatorResponse jSonValidatorResponse = Shared.ValidateJson("IMSSave", JSON);
                // The previous error list is emptied before the new result is looked at.
                SchemaErrorList?.Clear();
                if (!jSonValidatorResponse.Valid)
                {
                    // The payload is logged on failure as well, so the rejected JSON can be
                    // inspected.
                    if (LogUploadDownloadJson == true)
                    {
                        //Save Json in file.
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "IMS_Json"))
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "IMS_Json");
                        // The name is the GSTIN plus a ddMMyyyy_hhmmss timestamp with a 12-hour
                        // hour, so two writes for one GSTIN in the same second go to the same file
                        // and the later one overwrites it.
                        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "IMS_Json\\" + GSTIN + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", JSON);
                    }
                    if (jSonValidatorResponse.ErrorList != null)
                    {
                        // The grid is rebound to the validator's list; when the validator returns
                        // no list, the grid keeps the list emptied above.
                        SchemaErrorList = jSonValidatorResponse.ErrorList;
                        ErrorList.ItemsSource = SchemaErrorList;
                    }
                    // The tab is switched only after the grid has its errors.
                    selectedTabIndex = 8;
                    // The short await lets the tab change take effect before the failure result is
                    // returned.
                    await Task.Delay(200);
                    return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error." };
                }
                else
                {
                    if (LogUploadDownloadJson == true)
                    {
                        //Save Json in file.
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "IMS_Json"))
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "IMS_Json");
                        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "IMS_Json\\" + GSTIN + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", JSON);
                    }

                    // Set only when the count ended strictly below the limit: with a limit of 500,
                    // 499 sets it and 500 leaves it as it was. It is never cleared here and is set
                    // before the call, so it stays set even if the call fails.
                    if (CurrentProcessRecords < MaxPayloadRecords)
                    { PayloadGenerationCompleteFlag = true; }
                    // The portal response is returned unchanged; exceptions from this call are not
                    // caught here, because the try block covered only the builders.
                    TxnRespWithTransAndRefID saveGstr1Resp = await IMSAPI.SaveIMSAsync(GstSession, "", jIms, LogUploadDownloadJson);
                    return saveGstr1Resp;
                }
            }
            else
            {
                // The reset path repeats the save path step for step, differing only in the schema
                // name and the API method.
                JSonValidatorResponse jSonValidatorResponse = Shared.ValidateJson("IMSReset", JSON);
                SchemaErrorList?.Clear();
                if (!jSonValidatorResponse.Valid)
                {
                    if (LogUploadDownloadJson == true)
                    {
                        //Save Json in file.
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "IMS_Json"))
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "IMS_Json");
                        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "IMS_Json\\" + GSTIN + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", JSON);
                    }
                    if (jSonValidatorResponse.ErrorList != null)
                    {
                        SchemaErrorList = jSonValidatorResponse.ErrorList;
                        ErrorList.ItemsSource = SchemaErrorList;
                    }
                    selectedTabIndex = 8;
                    await Task.Delay(200);
                    return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error." };
                }
                else
                {
                    if (LogUploadDownloadJson == true)
                    {
                        //Save Json in file.
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "IMS_Json"))
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "IMS_Json");
                        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "IMS_Json\\" + GSTIN + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", JSON);
                    }

                    // Same limit rule as the save path: reaching MaxPayloadRecords exactly leaves
                    // the flag unchanged.
                    if (CurrentProcessRecords < MaxPayloadRecords)
                    { PayloadGenerationCompleteFlag = true; }
                    // Unlike the save call, no extra string argument is passed; the response is
                    // returned as it comes back.
                    TxnRespWithTransAndRefID resetGstr1Resp = await IMSAPI.ResetIMSAsync(GstSession,  jIms, LogUploadDownloadJson);
                    return resetGstr1Resp;
                }
            }
        }
    }
}
