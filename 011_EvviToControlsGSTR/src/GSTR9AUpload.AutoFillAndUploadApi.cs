/*
 * Moves a GSTR-9A annual return between the server and this control's editable tables. Fetched
 * data arrives as a Gstr9A whose tables are lists; AssignAutoFillDataToDataSource copies the first
 * entry of each list onto the control's table objects. For saving, UplaodDataAsync builds a
 * GSTR9AJson from DataSource, checks it against the "GSTR9A" schema, and sends it to the server
 * only if it passes. GetGstr9AFullDataAsync fetches either the recorded figures or the
 * auto-calculated ones and converts them to a Gstr9A. Validating a row in a schedule grid marks
 * the form as changed.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9AUpload.xaml
    /// </summary>
    public partial class GSTR9AUpload : ApiUCBase
    {
        #region Get data From JSON file and assign it to model
        /// <summary>
        /// Fills the control's Table6 to Table9 objects from a fetched return by copying each
        /// property onto the existing instances, so the target objects are never replaced. Tables
        /// are handled independently and in order.
        /// </summary>
        void AssignAutoFillDataToDataSource(Gstr9A gstr9A)
        {
            try
            {
                // A null or empty incoming table is skipped and keeps its current values. Only the
                // first entry is used; any later entries in the list are ignored.
                if (gstr9A.Table6_DetailsOfTaxableOutwordSupplies != null && gstr9A.Table6_DetailsOfTaxableOutwordSupplies.Count > 0)
                {
                    // FirstOrDefault cannot return null here, because the Count check above
                    // ensures the list has at least one entry.
                    var Table6 = gstr9A.Table6_DetailsOfTaxableOutwordSupplies.FirstOrDefault();

                    Table6_DetailsOfTaxableOutwordSupplies.Cgst1Percent = Table6.Cgst1Percent;
                    Table6_DetailsOfTaxableOutwordSupplies.Cgst2Percent = Table6.Cgst2Percent;
                    Table6_DetailsOfTaxableOutwordSupplies.Cgst5Percent = Table6.Cgst5Percent;
                    // The checksum is copied with the amounts, so it stays paired with the figures
                    // it came with.
                    Table6_DetailsOfTaxableOutwordSupplies.Checksum = Table6.Checksum;
                    Table6_DetailsOfTaxableOutwordSupplies.ExemptedNilCgst = Table6.ExemptedNilCgst;
                    Table6_DetailsOfTaxableOutwordSupplies.ExemptedNilSgst = Table6.ExemptedNilSgst;
                    Table6_DetailsOfTaxableOutwordSupplies.ExemptedNilTurnover = Table6.ExemptedNilTurnover;
                    Table6_DetailsOfTaxableOutwordSupplies.Sgst1Percent = Table6.Sgst1Percent;
                    Table6_DetailsOfTaxableOutwordSupplies.Sgst2Percent = Table6.Sgst2Percent;
                    Table6_DetailsOfTaxableOutwordSupplies.Sgst5Percent = Table6.Sgst5Percent;
                    Table6_DetailsOfTaxableOutwordSupplies.TotalCgst = Table6.TotalCgst;
                    Table6_DetailsOfTaxableOutwordSupplies.TotalSgst = Table6.TotalSgst;
                    Table6_DetailsOfTaxableOutwordSupplies.TotalTurnover = Table6.TotalTurnover;
                    Table6_DetailsOfTaxableOutwordSupplies.Turnover1Percent = Table6.Turnover1Percent;
                    Table6_DetailsOfTaxableOutwordSupplies.Turnover2Percent = Table6.Turnover2Percent;
                    Table6_DetailsOfTaxableOutwordSupplies.Turnover5Percent = Table6.Turnover5Percent;
                }

                // Same first-entry rule as Table6: a missing or empty list leaves the current
                // reverse-charge values unchanged.
                if (gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge != null && gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.Count > 0)
                {
                    var Table7 = gstr9A.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.FirstOrDefault();

                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.B2bCess = Table7.B2bCess;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.B2bCgst = Table7.B2bCgst;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.B2bIgst = Table7.B2bIgst;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.B2bSgst = Table7.B2bSgst;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.B2bTaxableValue = Table7.B2bTaxableValue;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.B2bUrCess = Table7.B2bUrCess;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.B2bUrCgst = Table7.B2bUrCgst;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.B2bUrIgst = Table7.B2bUrIgst;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.B2bUrSgst = Table7.B2bUrSgst;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.B2bUrTaxableValue = Table7.B2bUrTaxableValue;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.Checksum = Table7.Checksum;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.ImpsCess = Table7.ImpsCess;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.ImpsIgst = Table7.ImpsIgst;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.ImpsTaxableValue = Table7.ImpsTaxableValue;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.TotalCess = Table7.TotalCess;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.TotalCgst = Table7.TotalCgst;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.TotalIgst = Table7.TotalIgst;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.TotalSgst = Table7.TotalSgst;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.TotalTaxableValue = Table7.TotalTaxableValue;
                }
                // Same rule for Table8: only the first entry is copied, and a missing list changes
                // nothing.
                if (gstr9A.Table8_DetailsOfInwardSupplies != null && gstr9A.Table8_DetailsOfInwardSupplies.Count > 0)
                {
                    var Table8 = gstr9A.Table8_DetailsOfInwardSupplies.FirstOrDefault();

                    Table8_DetailsOfInwardSupplies.B2bCess = Table8.B2bCess;
                    Table8_DetailsOfInwardSupplies.B2bCgst = Table8.B2bCgst;
                    Table8_DetailsOfInwardSupplies.B2bIgst = Table8.B2bIgst;
                    Table8_DetailsOfInwardSupplies.B2bSgst = Table8.B2bSgst;
                    Table8_DetailsOfInwardSupplies.B2bTaxableValue = Table8.B2bTaxableValue;
                    Table8_DetailsOfInwardSupplies.Checksum = Table8.Checksum;
                    Table8_DetailsOfInwardSupplies.ImpgCess = Table8.ImpgCess;
                    Table8_DetailsOfInwardSupplies.ImpgIgst = Table8.ImpgIgst;
                    Table8_DetailsOfInwardSupplies.ImpgTaxableValue = Table8.ImpgTaxableValue;
                }
                // Same rule for Table9 taxes paid and payable, including interest, late fee and
                // penalty.
                if (gstr9A.Table9_DetailsOfTaxesPaid != null && gstr9A.Table9_DetailsOfTaxesPaid.Count > 0)
                {
                    var Table9 = gstr9A.Table9_DetailsOfTaxesPaid.FirstOrDefault();
                    Table9_DetailsOfTaxesPaid.CessPaid = Table9.CessPaid;
                    Table9_DetailsOfTaxesPaid.CessPayable = Table9.CessPayable;
                    Table9_DetailsOfTaxesPaid.CgstPaid = Table9.CgstPaid;
                    Table9_DetailsOfTaxesPaid.CgstPayable = Table9.CgstPayable;
                    Table9_DetailsOfTaxesPaid.Checksum = Table9.Checksum;
                    Table9_DetailsOfTaxesPaid.IgstPaid = Table9.IgstPaid;
                    Table9_DetailsOfTaxesPaid.IgstPayable = Table9.IgstPayable;
                    Table9_DetailsOfTaxesPaid.InterestPaid = Table9.InterestPaid;
                    Table9_DetailsOfTaxesPaid.InterestPayable = Table9.InterestPayable;
                    Table9_DetailsOfTaxesPaid.LateFeePaid = Table9.LateFeePaid;
                    Table9_DetailsOfTaxesPaid.LateFeePayable = Table9.LateFeePayable;
                    Table9_DetailsOfTaxesPaid.PenaltyPaid = Table9.PenaltyPaid;
                    Table9_DetailsOfTaxesPaid.PenaltyPayable = Table9.PenaltyPayable;
                    Table9_DetailsOfTaxesPaid.SgstPaid = Table9.SgstPaid;
                    Table9_DetailsOfTaxesPaid.SgstPayable = Table9.SgstPayable;
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown. Tables copied before the failure keep
                // their new values, and later tables keep their old ones.
                Logger.APIError(ex, ProgressPanel);
            }
        }
        #endregion

        /// <summary>
        /// Builds the return from DataSource and validates it against the schema. Only a valid
        /// document reaches the server. Each failure comes back as a response with IsSuccess false
        /// and empty reference and transaction IDs, never as an exception.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            // The GSTIN and filing period come from the control's own properties.
            GSTR9AJson gstr9AJson = new GSTR9AJson();
            try
            {
                gstr9AJson.gstin = GSTIN;
                gstr9AJson.fp = FilingPeriod;
                // Copies the edited tables from DataSource into the JSON object that will be sent.
                GSTR9ATools.AssignDetailstoJson(DataSource, gstr9AJson, false);
            }
            catch (Exception ex)
            {
                // If building the return throws, the error is logged and the partly filled object
                // is not validated or sent.
                Logger.APIError(ex, ProgressPanel);
                return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - " + ex.Message };
            }
            // This one serialized string is used both for schema validation and for the optional
            // log file. The object itself, not this string, is what gets sent.
            String strjson = JsonConvert.SerializeObject(gstr9AJson,Formatting.Indented, APITools.jsonSettings);
            ProgressPanel.progressText = $"Validation Json with Schema...";
            var jsonValidatorResponse = Shared.ValidateJson("GSTR9A", strjson);
            // Clears errors left from an earlier attempt before this result is applied.
            SchemaErrorList?.Clear();
            if (!jsonValidatorResponse.Valid)
            {
                // A rejected document is written to disk only when upload and download logging is
                // on.
                if (LogUploadDownloadJson)
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR9A_Json"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR9A_Json");
                    // The file goes into a GSTR9A_Json folder under the application base
                    // directory. Its name joins the GSTIN, the filing period and the current local
                    // time, so repeated failures produce separate files.
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "GSTR9A_Json\\" + GSTIN + "_" + FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strjson);
                }
                // The validation tab and error grid are filled only when the validator supplies an
                // error list. The upload is refused either way.
                if (jsonValidatorResponse.ErrorList != null)
                {
                    ValidationTab = Visibility.Visible;
                    SchemaErrorList = jsonValidatorResponse.ErrorList;
                    ErrorList.ItemsSource = SchemaErrorList;
                }

                return new TxnRespWithTransAndRefID
                {
                    IsSuccess = false,
                    ReferenceID = "",
                    TransactionID = "",
                    TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error."
                };
            }

            // A valid document hides any validation tab shown by an earlier failed attempt.
            ValidationTab = Visibility.Hidden;
            ProgressPanel.progressText = $"Communicating with server...";
            // The server's response is returned unchanged.
            TxnRespWithTransAndRefID txnResp = await GSTR9AAPI.SaveGstr9AAsync(GstSession, FilingPeriod, gstr9AJson, LogUploadDownloadJson);
            return txnResp;
        }

        /// <summary>
        /// Fetches the return as a GSTR9AJson and maps it into a new Gstr9A. When blnAuto is true
        /// it asks for "CALRCDS" (auto-calculated details); otherwise it asks for "RECORDS" (the
        /// saved details).
        /// </summary>
        public async Task<TxnRespWithObj<Gstr9A>> GetGstr9AFullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, bool blnAuto)
        {
            // Starts as a failure with an empty outcome. If an exception is caught below, the
            // caller gets exactly this: no object and an empty message.
            TxnRespWithObj<Gstr9A> allTxnResp = new TxnRespWithObj<Gstr9A>
            {
                IsSuccess = false,
                TxnOutcome = ""
            };
            try
            {
                // The new model holds the filing period, GSTIN, client id and view mode before
                // extraction fills in its tables.
                Gstr9A dsGetGstr9A = new Gstr9A();
                dsGetGstr9A.FilingPeriod = ReturnPeriod;
                dsGetGstr9A.GSTIN = GSTIN;
                dsGetGstr9A.ClientId = TaxPayerID;
                dsGetGstr9A.ViewMode = ViewMode;
                ProgressPanel.progressText = $"Requesting  Data...";

                TxnRespWithObj<GSTR9AJson> txnGSTR9ARecords;
                if (!blnAuto)
                {
                    txnGSTR9ARecords = await GSTR9AAPI.GetGstr9ADataScheduleAsync(ApiSession, "RECORDS", "Get Details attributes", GSTIN, ReturnPeriod, LogUploadDownloadJson);
                }
                else
                {
                    txnGSTR9ARecords = await GSTR9AAPI.GetGstr9ADataScheduleAsync(ApiSession, "CALRCDS", "Get Autocalculated Details", GSTIN, ReturnPeriod, LogUploadDownloadJson);
                }

                if (txnGSTR9ARecords.IsSuccess)
                {
                    // RespObj is read only on success; ExtractDetailsFromJson writes into
                    // dsGetGstr9A.
                    GSTR9ATools.ExtractDetailsFromJson(txnGSTR9ARecords.RespObj, dsGetGstr9A);
                    allTxnResp.IsSuccess = true;
                    allTxnResp.RespObj = dsGetGstr9A;
                    allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                }
                else
                {
                    // On failure the API's own outcome text is passed through and RespObj stays
                    // unset.
                    allTxnResp.TxnOutcome = txnGSTR9ARecords.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged rather than thrown, so callers must check IsSuccess.
                Logger.APIError(ex, ProgressPanel);
            }
            return allTxnResp;
        }
        /// <summary>
        /// Any row that passes validation in a grid wired to this handler sets IsFormDataChanged.
        /// The handler does not compare values, so a row validated without edits still counts as a
        /// change.
        /// </summary>
        private void Schedule_RowValidated(object sender, Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }

    }
}
