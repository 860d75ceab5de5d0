// GSTR1Upload's UplaodDataAsync, which the upload handler (GSTR1Upload.UploadDropDown.cs) calls once per payload and which no
// piece holds; written as GSTR1AUpload's (GSTR1AUpload.TokenDownloadAndUpload.cs) is, with the GSTR-1 builders of GSTR1Tools.
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Builds one GSTR-1 upload payload from the selected schedules and checks it against the
        /// JSON schema, then sends it. CurrentProcessRecords is carried across calls as a running
        /// record count; each schedule is attempted only while that count is below
        /// MaxPayloadRecords, so a large return is sent in several payloads by calling this method
        /// repeatedly. PayloadGenerationCompleteFlag is set when this payload holds the rest.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            // Every schedule builder below writes its section into this one payload object, and
            // the same object is later serialised, checked and sent.
            Gstr1Json jGSTR1 = new Gstr1Json();
            // Becomes true when any BuildSchedule call reports records or when an hsn section was
            // written; if it stays false, the user is asked whether to file a Nil upload.
            bool TransactionFound = false;
            // The split HSN layout (and its schema) is used on the same terms as GenerateGstr1Json uses it.
            bool splitHsn = Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction ||
                (GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true &&
                    (FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06" || Convert.ToInt16(FY.Substring(0, 4)) > 2023));
            try
            {
                jGSTR1.gstin = GSTIN;
                jGSTR1.fp = _DataSource.FilingPeriod;
                // A missing turnover becomes 0 in the payload rather than being left null.
                jGSTR1.gt = _DataSource.GrossTurnOver ?? 0;
                jGSTR1.cur_gt = _DataSource.CurrentGrossTurnOver ?? 0;

                // A schedule runs only when the user selected it and the running count is still
                // below the cap. BuildSchedule runs the builder off the UI thread and takes
                // CurrentProcessRecords by ref, so what it adds carries into the next Build call
                // and into the next payload. Its true result is what marks this payload as holding
                // transactions.
                async Task Build(string schedule, string title, Action builder)
                {
                    if (lstUploadSchedules.Contains(schedule) && CurrentProcessRecords < MaxPayloadRecords)
                    {
                        ProgressPanel.progressText = "Checking and Generating Json for " + title + "...";
                        // The short wait lets the new progress text appear before the builder
                        // starts its work.
                        await Task.Delay(100);
                        if (await Task.Run(() => BulidPayload.BuildSchedule(ref CurrentProcessRecords, MaxPayloadRecords, builder)))
                        {
                            TransactionFound = true;
                        }
                    }
                }

                // The order of these calls decides what fills the payload first. For example, if
                // the count reaches MaxPayloadRecords during B2B, every later Build in this call
                // is skipped, and those schedules wait for the next call.
                await Build("B2B", "B2B", () => FillB2BRecord(jGSTR1, MaxPayloadRecords));
                await Build("B2BA", "B2BA", () => FillB2BARecord(jGSTR1, MaxPayloadRecords));
                await Build("B2CL", "B2CL", () => FillB2CLRecord(jGSTR1, MaxPayloadRecords));
                await Build("B2CLA", "B2CLA", () => FillB2CLARecord(jGSTR1, MaxPayloadRecords));
                await Build("B2CS", "B2CS", () => FillB2CSRecord(jGSTR1, MaxPayloadRecords));
                await Build("B2CSA", "B2CSA", () => FillB2CSARecord(jGSTR1, MaxPayloadRecords));
                await Build("NIL", "NIL", () => FillNilRecord(jGSTR1, MaxPayloadRecords));
                await Build("EXP", "EXP", () => FillEXPRecord(jGSTR1, MaxPayloadRecords));
                await Build("EXPA", "EXPA", () => FillEXPARecord(jGSTR1, MaxPayloadRecords));
                await Build("AT", "AT", () => FillATRecord(jGSTR1, MaxPayloadRecords));
                await Build("ATA", "ATA", () => FillATARecord(jGSTR1, MaxPayloadRecords));
                await Build("TXPD", "TXPD", () => FillTXPDRecord(jGSTR1, MaxPayloadRecords));
                await Build("TXPDA", "TXPDA", () => FillTXPDARecord(jGSTR1, MaxPayloadRecords));
                // The choice of HSN builder follows splitHsn, so the section matches the schema
                // picked at validation.
                await Build("HSN", "HSN", () => { if (splitHsn) FillHSN_B2B_B2C_Record(jGSTR1, MaxPayloadRecords); else FillHSNRecord(jGSTR1, MaxPayloadRecords); });
                // The HSN builders leave the record count as it is: the hsn section they write tells.
                TransactionFound |= jGSTR1.hsn != null;
                await Build("CDNR", "CDNR", () => FillCDNRRecord(jGSTR1, MaxPayloadRecords));
                await Build("CDNRA", "CDNRA", () => FillCDNRARecord(jGSTR1, MaxPayloadRecords));
                await Build("CDNUR", "CDNUR", () => FillCDNURRecord(jGSTR1, MaxPayloadRecords));
                await Build("CDNURA", "CDNURA", () => FillCDNURARecord(jGSTR1, MaxPayloadRecords));
                await Build("DOC_ISSUE", "DOC_ISSUE", () => FillDoc_IssueRecord(jGSTR1, MaxPayloadRecords));
                // The e-commerce schedules are built only in the corporate version with the
                // e-commerce schedule shown, as in GenerateGstr1Json.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    // Several Build calls share one schedule key, so selecting SUPECO or ECOM runs
                    // all of its section builders. Each of them still checks the cap on its own.
                    await Build("SUPECO", "SUPECO - Section 52 Details", () => FillSupEcoSec52Detail(jGSTR1, MaxPayloadRecords));
                    await Build("SUPECO", "SUPECO - Section 9(5) Details", () => FillSupEcoSec9Of5Detail(jGSTR1, MaxPayloadRecords));
                    await Build("SUPECOA", "SUPECOA - Section 52 Details", () => FillSupEcoASec52Detail(jGSTR1, MaxPayloadRecords));
                    await Build("SUPECOA", "SUPECOA - Section 9(5) Details", () => FillSupEcoASec9Of5Detail(jGSTR1, MaxPayloadRecords));
                    await Build("ECOM", "ECOM-B2B", () => FillEcomB2b(jGSTR1, MaxPayloadRecords));
                    await Build("ECOM", "ECOM-B2C", () => FillEcomB2c(jGSTR1, MaxPayloadRecords));
                    await Build("ECOM", "ECOM-URP2B", () => FillEcomUrpToB(jGSTR1, MaxPayloadRecords));
                    await Build("ECOM", "ECOM-URP2C", () => FillEcomUrpToC(jGSTR1, MaxPayloadRecords));
                    await Build("ECOMA", "ECOMA-B2BA", () => FillEcomB2ba(jGSTR1, MaxPayloadRecords));
                    await Build("ECOMA", "ECOMA-B2CA", () => FillEcomB2ca(jGSTR1, MaxPayloadRecords));
                    await Build("ECOMA", "ECOMA-URP2BA", () => FillEcomUrpToBa(jGSTR1, MaxPayloadRecords));
                    await Build("ECOMA", "ECOMA-URP2CA", () => FillEcomUrpToCA(jGSTR1, MaxPayloadRecords));
                }
            }
            catch (Exception e1)
            {
                // A failure in any builder returns a failure result, so a partial payload is never
                // validated or uploaded.
                Logger.Error(e1);
                return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - " + e1.Message };
            }
            // When nothing was found and the user answers Yes, the upload goes ahead with a
            // payload that holds only gstin, fp, gt and cur_gt.
            if (!TransactionFound)
            {
                if (MessageBox.Show("No Transaction found for upload in selected schedules. Do you want to upload with Nil i.e. No Transaction?" + Environment.NewLine + "Note: Records with Software Upload Flag  blank will be uploaded. Records already marked as uploaded will not be consider for upload. ", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "No Transaction found for upload in selected schedule." };
                }
            }

            ProgressPanel.progressText = "Communicating with server...";
            // This serialised string is what gets validated and written to the log, while
            // SaveGstr1Async receives the object itself.
            string payload = JsonConvert.SerializeObject(jGSTR1, Formatting.Indented, APITools.jsonSettings);
            // The schema name follows the same splitHsn test as the HSN builder, so the split
            // layout is checked against its own schema.
            JSonValidatorResponse jsonValidateresponse = Shared.ValidateJson(splitHsn ? "GSTR1-4.1" : "GSTR1", payload);
            // Errors from an earlier run are cleared on every call, even when this payload turns
            // out valid.
            if (SchemaErrorList != null)
            {
                SchemaErrorList.Clear();
            }
            // When logging is on, the payload is written before the validity check, so payloads
            // that fail the schema are kept as well.
            if (LogUploadDownloadJson)
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_1_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_1_Json");
                }
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "GSTR_1_Json\\" + GSTIN + "_" + FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", payload);
            }
            // An invalid payload is never sent, and PayloadGenerationCompleteFlag is left
            // unchanged, so the caller's loop depends on how it handles a failed result.
            if (!jsonValidateresponse.Valid)
            {
                if (jsonValidateresponse.ErrorList != null)
                {
                    SchemaErrorList = jsonValidateresponse.ErrorList;
                    // The errors are bound straight to the ErrorList grid and also kept in
                    // SchemaErrorList, which the next call clears.
                    ErrorList.ItemsSource = SchemaErrorList;
                }
                selectedTabIndex = 17;
                await Task.Delay(200);
                return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error." };
            }
            // A count still below the cap means no schedule was cut short by it, so this payload
            // is the last one. At or above the cap, the flag stays as it was and the caller builds
            // another payload.
            if (CurrentProcessRecords < MaxPayloadRecords)
            {
                PayloadGenerationCompleteFlag = true;
            }
            // The flag above is already set before sending, so a failed save still ends the
            // payload sequence; the service result is returned unchanged.
            return await GSTR1API.SaveGstr1Async(GstSession, FilingPeriod, jGSTR1, LogUploadDownloadJson);
        }
    }
}
