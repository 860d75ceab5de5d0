/*
 * Builds GSTR-3B data for the portal, reads the return summary back into the form model, and works
 * out net tax payable. UplaodDataAsync fills a GSTR3BJson with either the detail schedules or the
 * tax payment/offset data, depending on its flag. Detail payloads are checked against the schema
 * before the save API is called, while offset payloads go straight to the offset API.
 * GetGstr3BFullDataAsync makes one summary request, splits the reply into sections of a new GSTR3B
 * and records the call in DsAPICallingLog. CalculateNetPayable nets each tax head, runs the chosen
 * set-off routine and then refreshes balances through GetBalancePayable.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using System.IO;
using EvviTo.Core;
using EvviTo.API;
using EvviTo.JsonModels;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.Common;
using Syncfusion.XlsIO;
using Newtonsoft.Json.Linq;
using System.Data;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// The ApiSesssion and ReturnPeriod arguments are not read here. The model is filled from
        /// DataSource and sent with the control's GstSession and FilingPeriod. The result is a
        /// failure object rather than an exception when filling or schema validation fails.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string ReturnPeriod, bool blnOffSet)
        {
            GSTR3BJson jGSTR3B = new GSTR3BJson();
            try
            {
                // Only the detail path sets gstin and ret_period on the model. The offset path
                // fills nothing but the tax payment and offset section.
                if (blnOffSet == false)
                {
                    jGSTR3B.gstin = GSTIN;
                    jGSTR3B.ret_period = FilingPeriod;
                    GSTR3BTools.AssignDetailstoJson(DataSource, jGSTR3B);
                    GSTR3BTools.AssignInterUnregisteredDetailstoJson(DataSource, jGSTR3B);
                }

                if (blnOffSet == true)
                {
                    GSTR3BTools.AssignTaxPaymentorOffsettoJson(DataSource, jGSTR3B);
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                // A failure while filling the model ends the upload before serialisation, so no
                // API call is made and the exception text goes into TxnOutcome.
                return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - " + ex.Message };
            }
            // This runs only when the model was filled without an exception.
            string payload = Newtonsoft.Json.JsonConvert.SerializeObject(jGSTR3B, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettings);

            ProgressPanel.progressText = "Validation Json with Schema...";
            // Errors left from an earlier run are cleared first, so the grid never shows stale
            // schema errors next to a new result.
            if (SchemaErrorList != null)
            {
                SchemaErrorList.Clear();
            }
            // Offset data skips schema validation entirely, and the validation tab is hidden
            // before the offset API is called.
            if (blnOffSet == true)
            {
                ValidationTab = Visibility.Hidden;
                ProgressPanel.progressText = "Communicating with server...";
                TxnRespWithTransAndRefID tUpload = await GSTR3BAPI.OffsetLiabilityGstr3BAsync(GstSession, FilingPeriod, jGSTR3B, LogUploadDownloadJson);
                return tUpload;
            }
            else
            {
                // The indented text built above is used only for validation and the optional log
                // file. The save call receives the jGSTR3B object itself.
                JSonValidatorResponse jResp = Shared.ValidateJson("GSTR3B", payload);
                if (jResp.Valid == false)
                {

                    // An invalid payload is written to disk only when LogUploadDownloadJson is on.
                    // The file goes in a GSTR3B_Json folder under the application base directory,
                    // named by GSTIN, filing period and a timestamp.
                    if (LogUploadDownloadJson)
                    {
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"GSTR3B_Json"))
                        {
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"GSTR3B_Json");
                        }
                        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"GSTR3B_Json\" + GSTIN + "_" + FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", payload);
                    }

                    // The error grid is bound only when the validator returns a list. The method
                    // returns failure either way.
                    if (jResp.ErrorList != null)
                    {
                        ValidationTab = Visibility.Visible;
                        SchemaErrorList = jResp.ErrorList;
                        ErrorList.ItemsSource = SchemaErrorList;
                    }                       
                    return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error." };
                }
                else
                {
                    ValidationTab = Visibility.Hidden;

                    ProgressPanel.progressText = "Communicating with server...";
                    TxnRespWithTransAndRefID tUpload = await GSTR3BAPI.SaveGstr3BAsync(GstSession, FilingPeriod, jGSTR3B, LogUploadDownloadJson);
                    return tUpload;
                }
            }
        }

        /// <summary>
        /// The result starts as a failure with an empty outcome. An exception is only logged, so
        /// the caller then gets IsSuccess false with no message. All four sections come from the
        /// single RETSUM response, extracted into the same dsGetGstr3B.
        /// </summary>
        public async Task<TxnRespWithObj<GSTR3B>> GetGstr3BFullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            TxnRespWithObj<GSTR3B> allTxnResp = new TxnRespWithObj<GSTR3B>() { IsSuccess = false, TxnOutcome = "" };
            try
            {
                GSTR3B dsGetGstr3B = new GSTR3B();
                dsGetGstr3B.FilingPeriod = ReturnPeriod;
                dsGetGstr3B.GSTIN = GSTIN;
                dsGetGstr3B.ClientId = TaxPayerID;
                dsGetGstr3B.ViewMode = "DownLoad Data";

                #region "Out supply Details"

                ProgressPanel.progressText = "Requesting OUt Supply Details Data...";
                TxnRespWithObj<GSTR3BJson> txnResp = await GSTR3BAPI.GetGstr3BDataScheduleAsync(ApiSession, "RETSUM", " Get GSTR3B Details", GSTIN, ReturnPeriod, "", LogUploadDownloadJson);
                // Logging is wrapped on its own so that a failure to record the call cannot stop
                // extraction of a good response.
                try
                {
                    LogAPICallingLog(txnResp, "GSTR-3B Data");
                }
                catch { }

                if (txnResp.IsSuccess)
                {
                    GSTR3BTools.ExtractOutSupFromJSon(txnResp.RespObj, dsGetGstr3B);
                    GSTR3BTools.ExtractInterUnregisteredDetailFromJSon(txnResp.RespObj, dsGetGstr3B);
                    GSTR3BTools.ExtractFormLiabilityFromJSon(txnResp.RespObj, dsGetGstr3B);
                    GSTR3BTools.ExtractLiabilityBreakupFromJSon(txnResp.RespObj, dsGetGstr3B);
                    #region "Copy to Control"  

                    allTxnResp.IsSuccess = true;
                    allTxnResp.RespObj = dsGetGstr3B;
                    allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";

                    #endregion
                }
                else
                {
                    // On failure the portal's outcome text is passed through and RespObj stays
                    // null.
                    allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                }
                #endregion

            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            return allTxnResp;
        }

        /// <summary>
        /// Adds one row to DsAPICallingLog describing a call's outcome, with a category and a
        /// suggested action. Any exception is swallowed, so logging never breaks the caller.
        /// </summary>
        private void LogAPICallingLog(TxnRespWithObj<GSTR3BJson> txnResp, string ScheduleName)
        {
            try
            {
                APICallingLog aPICallingLog = new APICallingLog();
                aPICallingLog.IsSuccess = Convert.ToByte(txnResp.IsSuccess);
                aPICallingLog.RetPeriod = FilingPeriod;
                aPICallingLog.ScheduleName = ScheduleName;
                aPICallingLog.ErrorCode = txnResp.ErrorCode;
                aPICallingLog.RestResponseStatusCode = Convert.ToInt16(txnResp.RestResponseStatusCode).ToString();
                aPICallingLog.Response = txnResp.TxnOutcome;
                if (!string.IsNullOrEmpty(txnResp.ErrorCode))
                {
                    // Codes containing GSP or GEN5, or equal to exactly 504, count as GSP-GSTN
                    // errors that are worth retrying. For example, "GEN5001" matches, but "5040"
                    // does not. A failed call with an empty ErrorCode leaves ResponseCategory
                    // unset.
                    if (txnResp.ErrorCode.Contains("GSP") || txnResp.ErrorCode.Contains("GEN5") || txnResp.ErrorCode == "504")
                    {
                        aPICallingLog.ResponseCategory = "GSP-GSTN-Error";
                        aPICallingLog.ActionRequired = string.Format("Try to download Schedule {0} again or try after some time.", ScheduleName);
                    }
                    else
                    {
                        aPICallingLog.ResponseCategory = "Other-Error";
                        aPICallingLog.ActionRequired = "Check the error and take appropriate action.";
                    }
                }
                // This check runs after the error check, so a successful call is marked Success
                // even if it also carried an error code.
                if (txnResp.IsSuccess)
                {
                    aPICallingLog.ResponseCategory = "Success";
                    aPICallingLog.ActionRequired = "No Action Required";
                }
                DsAPICallingLog.Add(aPICallingLog);
            }
            catch
            {
            }
        }

        void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            // Any edited grid row marks the form as changed.
            IsFormDataChanged = true;
        }

        public void GetBalanceTaxPayable(object sender, EventArgs e)
        {
            // Month "00" stands for all months, and balances can only be worked out for one month.
            if(Month=="00")
            {
                MessageBox.Show("Select the Return Month other than All");
                return;
            }
            GetBalancePayable();
        }

        private void CalculateNetPayable(object sender, EventArgs e)
        {
            // This uses the same single-month rule as GetBalanceTaxPayable.
            if (Month == "00")
            {
                MessageBox.Show("Select the Return Month other than All");
                return;
            }
            try
            {
                // Rows are matched by the upper-cased prefix of their description, with null rows
                // and descriptions treated as empty. "OTHER THAN REVERSE CHARGE" does not start
                // with "REVERSE CHARGE", so the two lookups cannot pick the same row. A missing
                // row gives null, and its netting is skipped.
                GSTR3B.Form3BOffsetLiabilityPanelModel forward = DataSource.OffsetLiability.Where(x => (x?.Description?.ToUpper() ?? "").StartsWith("OTHER THAN REVERSE CHARGE")).FirstOrDefault();
                GSTR3B.Form3BOffsetLiabilityPanelModel reverse = DataSource.OffsetLiability.Where(x => (x?.Description?.ToUpper() ?? "").StartsWith("REVERSE CHARGE")).FirstOrDefault();

                if (forward != null)
                {
                    // Net payable is the payable minus the previous period's negative liability,
                    // floored at zero. For example, 1000 minus 300 gives 700, while 1000 minus
                    // 1200 gives -200, which becomes 0. Null values count as 0.
                    forward.IgstNetPayable = (forward?.IgstPayable ?? 0) - (forward?.IgstAdjNegativeLiabilityOfPrevPeriod ?? 0);
                    if (forward.IgstNetPayable < 0) { forward.IgstNetPayable = 0; }
                    forward.CgstNetPayable = (forward?.CgstPayable ?? 0) - (forward?.CgstAdjNegativeLiabilityOfPrevPeriod ?? 0);
                    if (forward.CgstNetPayable < 0) { forward.CgstNetPayable = 0; }
                    forward.SgstNetPayable = (forward?.SgstPayable ?? 0) - (forward?.SgstAdjNegativeLiabilityOfPrevPeriod ?? 0);
                    if (forward.SgstNetPayable < 0) { forward.SgstNetPayable = 0; }
                    forward.CessNetPayable = (forward?.CessPayable ?? 0) - (forward?.CessAdjNegativeLiabilityOfPrevPeriod ?? 0);
                    if (forward.CessNetPayable < 0) { forward.CessNetPayable = 0; }
                }
                if (reverse != null)
                {
                    // The reverse charge row is netted with the same formula and zero floor, head
                    // by head.
                    reverse.IgstNetPayable = (reverse?.IgstPayable ?? 0) - (reverse?.IgstAdjNegativeLiabilityOfPrevPeriod ?? 0);
                    if (reverse.IgstNetPayable < 0) { reverse.IgstNetPayable = 0; }
                    reverse.CgstNetPayable = (reverse?.CgstPayable ?? 0) - (reverse?.CgstAdjNegativeLiabilityOfPrevPeriod ?? 0);
                    if (reverse.CgstNetPayable < 0) { reverse.CgstNetPayable = 0; }
                    reverse.SgstNetPayable = (reverse?.SgstPayable ?? 0) - (reverse?.SgstAdjNegativeLiabilityOfPrevPeriod ?? 0);
                    if (reverse.SgstNetPayable < 0) { reverse.SgstNetPayable = 0; }
                    reverse.CessNetPayable = (reverse?.CessPayable ?? 0) - (reverse?.CessAdjNegativeLiabilityOfPrevPeriod ?? 0);
                    if (reverse.CessNetPayable < 0) { reverse.CessNetPayable = 0; }
                }

                // The set-off routines run after netting, so they see the net payable values just
                // computed.
                if (ApplyNewITCRule)
                {
                    if (radCgstFirst?.IsChecked ?? false)
                    {
                        AutoSetOffWithNewITCRuleCgstFirst();
                    }
                    else if (radSgstFirst?.IsChecked ?? false)
                    {
                        AutoSetOffWithNewITCRuleSgstFirst();
                    }
                    else if (radEqualProportion?.IsChecked ?? false)
                    {
                        AutoSetOffWithNewITCRuleEqualProportion();
                    }
                    else
                    {
                        // When no order button is checked, or a button is null, the optimised
                        // set-off is used.
                        AutoSetOffWithNewITCRuleOptimize();
                    }
                }
                else
                {
                    AutoSetOffWithOldITCRule();
                }
                // Balances are refreshed only after set-off, so they reflect the amounts just
                // applied.
                GetBalancePayable();
            }
            catch(Exception ex)
            {
                // Errors are logged only, and the user is shown no message.
                Logger.Error(ex);
            }
        }
    }
}
