// GSTR1Upload's UplaodDataAsync, which the upload handler (.7) calls once per payload and which no
// piece holds; written as GSTR1AUpload's (.9) is, with the GSTR-1 builders of GSTR1Tools.
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.API;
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
        /// record count; each schedule is attempted only while that count is at most
        /// MaxPayloadRecords, so a large return is sent in several payloads by calling this method
        /// repeatedly. PayloadGenerationCompleteFlag is set when this payload holds the rest.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            Gstr1Json jGSTR1 = new Gstr1Json();
            bool TransactionFound = false;
            // The split HSN layout (and its schema) is used on the same terms as GenerateGstr1Json uses it.
            bool splitHsn = Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction ||
                (GstSession?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true &&
                    (FY == "2023-2024" && Month != "04" && Month != "05" && Month != "06" || Convert.ToInt16(FY.Substring(0, 4)) > 2023));
            try
            {
                jGSTR1.gstin = GSTIN;
                jGSTR1.fp = _DataSource.FilingPeriod;
                jGSTR1.gt = _DataSource.GrossTurnOver ?? 0;
                jGSTR1.cur_gt = _DataSource.CurrentGrossTurnOver ?? 0;

                async Task Build(string schedule, string title, Func<int> builder)
                {
                    if (lstUploadSchedules.Contains(schedule) && CurrentProcessRecords <= MaxPayloadRecords)
                    {
                        ProgressPanel.progressText = "Checking and Generating Json for " + title + "...";
                        await Task.Delay(100);
                        if (await Task.Run(builder) > 0)
                        {
                            TransactionFound = true;
                        }
                    }
                }

                await Build("B2B", "B2B", () => GSTR1Tools.AssignB2BtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("B2BA", "B2BA", () => GSTR1Tools.AssignB2BAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("B2CL", "B2CL", () => GSTR1Tools.AssignB2CLtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("B2CLA", "B2CLA", () => GSTR1Tools.AssignB2CLAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("B2CS", "B2CS", () => GSTR1Tools.AssignB2CStoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("B2CSA", "B2CSA", () => GSTR1Tools.AssignB2CSAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("NIL", "NIL", () => GSTR1Tools.AssignNiltoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("EXP", "EXP", () => GSTR1Tools.AssignExptoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("EXPA", "EXPA", () => GSTR1Tools.AssignExpatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("AT", "AT", () => GSTR1Tools.AssignATtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("ATA", "ATA", () => GSTR1Tools.AssignATAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("TXPD", "TXPD", () => GSTR1Tools.AssignTaxPaidtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("TXPDA", "TXPDA", () => GSTR1Tools.AssignTaxPaidAmedmenttoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("HSN", "HSN", () => GSTR1Tools.AssignHsnSactoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords, splitHsn));
                await Build("CDNR", "CDNR", () => GSTR1Tools.AssignCdnrtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("CDNRA", "CDNRA", () => GSTR1Tools.AssignCdnratoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("CDNUR", "CDNUR", () => GSTR1Tools.AssignCdnUrtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("CDNURA", "CDNURA", () => GSTR1Tools.AssignCdnUrAtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                await Build("DOC_ISSUE", "DOC_ISSUE", () => GSTR1Tools.AsignDocIssuedToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                // The e-commerce schedules are built only in the corporate version with the
                // e-commerce schedule shown, as in GenerateGstr1Json.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    await Build("SUPECO", "SUPECO - Section 52 Details", () => GSTR1Tools.AssignSupecoSec52ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    await Build("SUPECO", "SUPECO - Section 9(5) Details", () => GSTR1Tools.AssignSupecoSec9Of5ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    await Build("SUPECOA", "SUPECOA - Section 52 Details", () => GSTR1Tools.AssignSupecoASec52ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    await Build("SUPECOA", "SUPECOA - Section 9(5) Details", () => GSTR1Tools.AssignSupecoASec9Of5ToJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    await Build("ECOM", "ECOM-B2B", () => GSTR1Tools.AssignEcomB2BtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    await Build("ECOM", "ECOM-B2C", () => GSTR1Tools.AssignEcomB2CtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    await Build("ECOM", "ECOM-URP2B", () => GSTR1Tools.AssignEcomURP2BtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    await Build("ECOM", "ECOM-URP2C", () => GSTR1Tools.AssignEcomURP2CtoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    await Build("ECOMA", "ECOMA-B2BA", () => GSTR1Tools.AssignEcomaB2BatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    await Build("ECOMA", "ECOMA-B2CA", () => GSTR1Tools.AssignEcomaB2CatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    await Build("ECOMA", "ECOMA-URP2BA", () => GSTR1Tools.AssignEcomaURP2BatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                    await Build("ECOMA", "ECOMA-URP2CA", () => GSTR1Tools.AssignEcomaURP2CatoJson(_DataSource, jGSTR1, ref CurrentProcessRecords, MaxPayloadRecords));
                }
            }
            catch (Exception e1)
            {
                Logger.Error(e1);
            }
            if (!TransactionFound)
            {
                if (MessageBox.Show("No Transaction found for upload in selected schedules. Do you want to upload with Nil i.e. No Transaction?" + Environment.NewLine + "Note: Records with Software Upload Flag  blank will be uploaded. Records already marked as uploaded will not be consider for upload. ", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "No Transaction found for upload in selected schedule." };
                }
            }

            ProgressPanel.progressText = "Communicating with server...";
            string payload = JsonConvert.SerializeObject(jGSTR1, Formatting.Indented, APITools.jsonSettings);
            JSonValidatorResponse jsonValidateresponse = Shared.ValidateJson(splitHsn ? "GSTR1-4.1" : "GSTR1", payload);
            if (SchemaErrorList != null)
            {
                SchemaErrorList.Clear();
            }
            if (LogUploadDownloadJson)
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_1_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_1_Json");
                }
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "GSTR_1_Json\\" + GSTIN + "_" + FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", payload);
            }
            if (!jsonValidateresponse.Valid)
            {
                if (jsonValidateresponse.ErrorList != null)
                {
                    SchemaErrorList = jsonValidateresponse.ErrorList;
                    ErrorList.ItemsSource = SchemaErrorList;
                }
                selectedTabIndex = 17;
                await Task.Delay(200);
                return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error." };
            }
            if (CurrentProcessRecords < MaxPayloadRecords)
            {
                PayloadGenerationCompleteFlag = true;
            }
            return await GSTR1API.SaveGstr1Async(GstSession, FilingPeriod, jGSTR1, LogUploadDownloadJson);
        }
    }
}
