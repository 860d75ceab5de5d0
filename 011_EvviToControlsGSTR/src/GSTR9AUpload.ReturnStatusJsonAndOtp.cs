/*
 * Files a GSTR-9A return, tracks its filing status, moves its data to and from JSON files, and
 * obtains the EVC OTP used to sign the filing. Filing fetches the saved schedule payload from the
 * server, adds offset-liability and nil-return entries taken from DataSource, then submits it with
 * the EVCOTP field. That field is filled when the OTP timer, started after an OTP request, polls
 * for a forwarded OTP and receives six characters. Status checking walks the stored status records
 * in DataSourceReturnStatus, queries each one, marks per-table errors on the tabs, and saves the
 * results. Import replaces the stored Gstr9A record with one built from a chosen file, and
 * generation writes DataSource to a file and checks it against the schema.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Controls.Primitives;
using EvviTo.JsonModels;
using System.Resources;
using System.Windows.Markup;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9AUpload.xaml
    /// </summary>
    public partial class GSTR9AUpload : ApiUCBase
    {
        /// <summary>
        /// Returns the filing response, or a failure built from the fetch result when the payload
        /// fetch fails. The payload is edited as raw text rather than re-serialized, so the
        /// submitted body keeps the server's own JSON and only gains keys.
        /// </summary>
        public async Task<TxnRespWithRefAck> FileGSTR9ADetailsWithPayloadAsync(APISession ApiSession, string ReturnPeriod)
        {
            string payload = "", tables = "";

            ProgressPanel.progressText = "Communicating with server...";
            var txnResp = await GSTR9AAPI.GetGstr9ADataSchedulePayloadAsync(ApiSession, "RECORDS", " Get GSTR9A Details", GSTIN, ReturnPeriod, LogUploadDownloadJson);
            if (txnResp.IsSuccess)
            {

                payload = txnResp.ResponsePayload;
                var gstr9A = JsonConvert.DeserializeObject<GSTR9AJson>(payload);

                // The offset block is added only when at least one offset row has a positive
                // amount in one of these twelve CGST or SGST fields; a null list or all-zero rows
                // skip it.
                if (DataSource.TaxPayableAndOffsetLiabilityDetails != null && DataSource?.TaxPayableAndOffsetLiabilityDetails?.Where(x => x.CgstFeesPayable > 0 || x.CgstInterestPayable > 0 || x.CgstOtherPayable > 0 || x.CgstPenaltyPayable > 0 || x.CgstTaxPayable > 0 || x.CgstTotalPayable > 0 || x.SgstFeesPayable > 0 || x.SgstInterestPayable > 0 || x.SgstOtherPayable > 0 || x.SgstPenaltyPayable > 0 || x.SgstTaxPayable > 0 || x.SgstTotalPayable > 0).Count() > 0)
                {
                    // Fills gstr9A.offset from DataSource; that object is serialized next and
                    // spliced into the payload text.
                    GSTR9ATools.AssignOffsetLiability(DataSource, gstr9A);

                    tables = JsonConvert.SerializeObject(gstr9A.offset, APITools.jsonSettings);

                    // Drops the last character, which must be the closing brace of the payload
                    // object, and appends the new key before a new brace. For example,
                    // {"gstin":"X"} becomes {"gstin":"X","offset":{...}}.
                    payload = payload.Substring(0, payload.Length - 1) + ",\"offset\":" + tables + "}";

                    // When the server payload has no isnil value, DataSource.IsNil is spliced in;
                    // a null DataSource or IsNil gives an empty string here, not "N".
                    if (string.IsNullOrEmpty(gstr9A.isnil))
                        payload = payload.Substring(0, payload.Length - 1) + ",\"isnil\":\"" + DataSource?.IsNil + "\"}";

                    // Setting isnil on the object after splicing stops the check below from
                    // appending a second isnil key, so this step must stay between the two.
                    if (string.IsNullOrEmpty(gstr9A.isnil))
                        gstr9A.isnil = DataSource?.IsNil ?? "N";
                }

                // Reached with isnil still empty only when no offset block was added; then the nil
                // flag is appended, defaulting to "N".
                if (string.IsNullOrEmpty(gstr9A.isnil))
                {
                    payload = payload.Substring(0, payload.Length - 1) + ",\"isnil\":\"" + (DataSource?.IsNil ?? "N") + "\"}";
                }

                ProgressPanel.progressText = "Communicating with server...";
                // EVCOTP holds whatever the OTP polling stored, so an EVC filing expects that
                // polling to have succeeded first.
                return await GSTR9AAPI.FileGstr9AWithPayloadAsync(ApiSession, ReturnPeriod, payload, SignType, SignID, LogUploadDownloadJson, EVCOTP);
            }
            else
                return new TxnRespWithRefAck()
                {
                    IsSuccess = txnResp.IsSuccess,
                    RefOrAckNo = "",
                    TxnOutcome = txnResp.TxnOutcome,
                };
        }
        /// <summary>
        /// Records already marked with CheckedFlag 1 are skipped, so repeated clicks query only
        /// records that are not yet final. Records are queried one after another, and the last
        /// outcome stays in apiLastAction. After the loop, the results are saved between the begin
        /// and completed events. An exception stops the remaining records, skips the save, and is
        /// only logged; InProgress is reset in either case.
        /// </summary>
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            try
            {
                if (DataSourceReturnStatus != null)
                {
                    foreach (var RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                    {
                        var txnResp = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                        if (txnResp.IsSuccess)
                        {
                            if (txnResp.RespObj != null)
                            {
                                // StatusCode here is the text built by GetReturnStatusDataAsync, a
                                // code or "code-name", so a code starting with "P" marks the
                                // record as done whether or not a name was added.
                                if (txnResp.RespObj.StatusCode.ToString().StartsWith("P"))
                                {
                                    RetStatus.CheckedFlag = 1;
                                }

                                // The fields are copied only when a result object came back; a
                                // failed call leaves the old values and only resets the flag
                                // below.
                                RetStatus.StatusCode = txnResp?.RespObj?.StatusCode ?? "";
                                RetStatus.Remark = txnResp?.RespObj?.Remark ?? "";
                                RetStatus.AcknowledgementNo = txnResp?.RespObj?.AcknowledgementNo ?? "";
                                RetStatus.ReturnStatusErrorDetails = txnResp.RespObj.ReturnStatusErrorDetails;

                            }

                        }
                        else
                        {
                            // A failed query clears the flag, so the record is queried again on
                            // the next click.
                            RetStatus.CheckedFlag = 0;
                        }
                    }
                }
                CheckReturnStatusCompleted?.Invoke(this, null);
                SaveReturnStatusDataBegin?.Invoke(null, null);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(null, null);
            }
            catch (Exception exp)
            {
                Logger.Error(exp);
            }
            InProgress = false;
        }

        /// <summary>
        /// Builds a fresh ReturnStatusModel from the record's identifiers and fills its status from
        /// one status call for form "GSTR9A" and the record's RefID. The result starts as a
        /// success, then takes the call's success flag and outcome, so the returned IsSuccess
        /// mirrors the API call.
        /// </summary>
        public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod,ReturnStatusModel RetStatus)
        {
            var dbTxnResp = new TxnRespWithObj<ReturnStatusModel>()
            {
                IsSuccess = true,
                TxnOutcome = ""
            };

            try
            {
                ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";

                ReturnStatusModel ResStatusModel = new ReturnStatusModel();
                ResStatusModel.ClientId = TaxPayerID;
                ResStatusModel.GSTIN = RetStatus.GSTIN;
                ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
                ResStatusModel.FormName = RetStatus.FormName;
                ResStatusModel.RefID = RetStatus.RefID;
                // TransID comes from the current session's transaction, not from the record being
                // checked.
                ResStatusModel.TransID = GstSession.TxnID;

                var respReturnStatus = await SharedAPI.GetReturnStatusAsync<Gstr9AReturnStatusJson>(ApiSession, "GSTR9A", GSTIN, ReturnPeriod, RetStatus.RefID, LogUploadDownloadJson);
                var txnResp = respReturnStatus;

                string ststusCode = txnResp?.RespObj?.status_cd ?? "";
                string ststusCodeName;

                // Looks the raw code up in the shared status list. A code found there becomes
                // "code-name", an unknown code stays as it is, and a missing response gives an
                // empty string.
                ststusCodeName = SharedLists.StatusCodeList.Where(x => x.Code == ststusCode).Select(x => x.Name).FirstOrDefault();

                if (ststusCodeName != null)
                {
                    ststusCode = ststusCode + "-" + ststusCodeName;
                }

                ResStatusModel.StatusCode = ststusCode;
                ResStatusModel.Remark = txnResp?.TxnOutcome ?? "";

                dbTxnResp.IsSuccess = txnResp.IsSuccess;
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = txnResp.TxnOutcome;

                // Only responses that carry an error report change the table errors and tab
                // colours; a clean response leaves earlier markings in place.
                if (txnResp.RespObj != null && txnResp.RespObj.error_report != null)
                {
                    MarkErrorInDataSource(txnResp.RespObj);
                }
            }
            catch (Exception exp)
            {
                Logger.APIError(exp, ProgressPanel);
                // An exception after the result object was assigned keeps the result already
                // built; before that, the call is reported as failed with the exception message.
                if (dbTxnResp.RespObj == null)
                {
                    dbTxnResp.IsSuccess = false;
                    dbTxnResp.TxnOutcome = exp.Message;
                }
            }

            return dbTxnResp;
        }

        /// <summary>
        /// Copies each reported table error onto its table object and colours that table's tab red,
        /// or black when the tab has no reported error. The tables are grouped as 6, 7 and 8 on
        /// TabPointII, 9 on TabPointIII, 10 and 14 on TabPointIV, and 15 and 16 on TabPointV.
        /// Within a group only the first table with an error is marked; if table6 and table8 are
        /// both reported, only table6 receives a code. Error properties of tables without a
        /// reported error are not cleared here.
        /// </summary>
        private void MarkErrorInDataSource(Gstr9AReturnStatusJson ReturnStatus)
        {
            try
            {
                if (ReturnStatus == null)
                {
                    return;
                }

                var _ReturnStatus = ReturnStatus?.error_report;

                if (_ReturnStatus?.table6 != null)
                {
                    Table6_DetailsOfTaxableOutwordSupplies.ErrorCode = _ReturnStatus?.table6.error_cd;
                    Table6_DetailsOfTaxableOutwordSupplies.ErrorMessage = _ReturnStatus?.table6.error_msg;

                    TabPointII.Foreground = Brushes.Red;
                }
                else if (_ReturnStatus?.table7 != null)
                {
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.ErrorCode = _ReturnStatus?.table7.error_cd;
                    Table7_DetailsOfInwardSuppliesTaxWithReverseCharge.ErrorMessage = _ReturnStatus?.table7.error_msg;

                    TabPointII.Foreground = Brushes.Red;
                }
                else if (_ReturnStatus?.table8 != null)
                {
                    Table8_DetailsOfInwardSupplies.ErrorCode = _ReturnStatus?.table8.error_cd;
                    Table8_DetailsOfInwardSupplies.ErrorMessage = _ReturnStatus?.table8.error_msg;

                    TabPointII.Foreground = Brushes.Red;
                }
                else
                {
                    TabPointII.Foreground = Brushes.Black;
                }

                if (_ReturnStatus?.table9 != null)
                {
                    Table9_DetailsOfTaxesPaid.ErrorCode = _ReturnStatus?.table9.error_cd;
                    Table9_DetailsOfTaxesPaid.ErrorMessage = _ReturnStatus?.table9.error_msg;

                    TabPointIII.Foreground = Brushes.Red;
                }
                else
                {
                    TabPointIII.Foreground = Brushes.Black;
                }

                if (_ReturnStatus?.table10 != null)
                {
                    Table10_PrevYearTranDeclaredInCurrentFY.ErrorCode = _ReturnStatus?.table10.error_cd;
                    Table10_PrevYearTranDeclaredInCurrentFY.ErrorMessage = _ReturnStatus?.table10.error_msg;

                    TabPointIV.Foreground = Brushes.Red;
                }
                else if (_ReturnStatus?.table14 != null)
                {
                    Table14_DifferentialTaxPaid.ErrorCode = _ReturnStatus?.table14.error_cd;
                    Table14_DifferentialTaxPaid.ErrorMessage = _ReturnStatus?.table14.error_msg;

                    TabPointIV.Foreground = Brushes.Red;
                }
                else
                {
                    TabPointIV.Foreground = Brushes.Black;
                }

                if (_ReturnStatus?.table15 != null)
                {
                    Table15_OtherInfoDemandsAndRefunds.ErrorCode = _ReturnStatus?.table15.error_cd;
                    Table15_OtherInfoDemandsAndRefunds.ErrorMessage = _ReturnStatus?.table15.error_msg;

                    TabPointV.Foreground = Brushes.Red;
                }
                else if (_ReturnStatus?.table16 != null)
                {
                    Table16_DetailsOfCreditReversedOrAvailed.ErrorCode = _ReturnStatus?.table16.error_cd;
                    Table16_DetailsOfCreditReversedOrAvailed.ErrorMessage = _ReturnStatus?.table16.error_msg;

                    TabPointV.Foreground = Brushes.Red;
                }
                else
                {
                    TabPointV.Foreground = Brushes.Black;
                }
            }
            catch (Exception exp)
            {
                Logger.Error(exp);
            }
        }

        public async void LoadReturnStatusData()
        {
            try
            {
                // Returns before InProgress is raised, so an early exit leaves the busy state
                // untouched.
                if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode)) return;

                Logger.Debug("Entered LoadReturnStatusData");
                // Builds a label from the current culture's abbreviated name for month 3 and four
                // characters of FilingPeriod starting at index 2. For example, "032024" gives
                // "Mar-2024" in an English culture. A FilingPeriod shorter than six characters
                // throws here and ends in the catch.
                string month = DateTimeFormatInfo.CurrentInfo.GetAbbreviatedMonthName(3) + "-" + FilingPeriod.Substring(2, 4);

                ProgressPanel.progressText = "Loading .. " + month;
                InProgress = true;
                DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;

                // The collection is replaced with an empty one before the query, so a failed load
                // leaves no stale records bound.
                DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();
                // Only rows for this taxpayer, this filing period and form "GSTR9A" are loaded.
                var dbData = await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR9A").ToListAsync();

                ObservableCollection<ReturnStatusModel> rets = new ObservableCollection<ReturnStatusModel>(dbData);
                if (rets != null)
                    DataSourceReturnStatus = rets;
                ProgressPanel.progressText = "";

                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception exp)
            {
                Logger.DBError(exp, ProgressPanel);
            }
            InProgress = false;
        }

        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Import is refused once the stored return status contains "Return Filed".
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                    return;
                }

                OpenFileDialog openfileDialog = new OpenFileDialog();
                openfileDialog.Filter = "Json File(*.json) | *.json";
                openfileDialog.Title = "Select GSTR-9A Json File For Import";
                openfileDialog.RestoreDirectory = true;

                if (openfileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }

                string jsonData = System.IO.File.ReadAllText(openfileDialog.FileName);

                GSTR9AJson gstr9AJson = JsonConvert.DeserializeObject<GSTR9AJson>(jsonData, APITools.jsonSettings);

                // The file's gstin and fp must equal the open taxpayer and period exactly; a file
                // that deserializes to null compares as empty and is rejected unless these values
                // are empty too.
                if ((gstr9AJson?.gstin ?? "") != GSTIN)
                {
                    MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                if ((gstr9AJson?.fp ?? "") != FilingPeriod)
                {
                    MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }


                // The dialog defaults to No, so dismissing it cancels the import before anything
                // is changed.
                if (MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                    return;

                // The new record carries only the key fields set here plus what
                // ExtractDetailsFromJson fills in from the file.
                Gstr9A dsGetGstr9A = new Gstr9A();
                dsGetGstr9A.FilingPeriod = FilingPeriod;
                dsGetGstr9A.GSTIN = GSTIN;
                dsGetGstr9A.ViewMode = ViewMode;
                dsGetGstr9A.ClientId = TaxPayerID;

                if (gstr9AJson != null)
                {
                    // blnFormLoad stays true while the data is replaced and is reset after the try
                    // block. An early return inside the try skips that reset and the totals
                    // refresh.
                    blnFormLoad = true;

                    GSTR9ATools.ExtractDetailsFromJson(gstr9AJson, dsGetGstr9A);

                    // The old record is marked for removal and the new one marked Added, so the
                    // single save below deletes and inserts in one step.
                    Gstr9A GetOldData = await DatabaseContext.dbGstr9a.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
                    if (GetOldData != null)
                        DatabaseContext.dbGstr9a.Remove(GetOldData);


                    // Dependent objects are loaded for the new record before it becomes
                    // DataSource.
                    LoadDatasourceDependentObject(dsGetGstr9A);

                    DataSource = dsGetGstr9A;

                    DatabaseContext.Entry(DataSource).State = EntityState.Added;

                    SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR9AData();
                    SaveDataCompleted?.Invoke(this, null);

                    // A failed save leaves the record Added, and then no success is reported.
                    // Otherwise the key given by the save is kept for rows pasted or added later.
                    if (DatabaseContext.Entry(DataSource).State != EntityState.Added)
                    {
                        Gstr9AID = DataSource.Gstr9AId;
                        MessageBox.Show("Imported Successfully");
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.DBError(exp, ProgressPanel);
            }
            blnFormLoad = false;
            CallAllTotalEvent();
        }
        /// <summary>
        /// Needs the licensed version and a Yes answer. The current data is saved first, and
        /// DataSource is copied into _DataSource, which GenerateGstr9AJson reads.
        /// </summary>
        private async void btnGenerateJson_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }

            try
            {
                if (MessageBox.Show("Do you want to Generate Json file for GSTR-9A for the selected schedule? Note: File will be generate only for those records for which Software Upload Flag is Blank.", "Generate GSTR-9A Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR9AData();
                    SaveDataCompleted?.Invoke(sender, e);
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    _DataSource = DataSource;
                    await GenerateGstr9AJson();
                }
            }
            catch (Exception exp)
            {
                Logger.DBError(exp, ProgressPanel);
            }
            InProgress = false;
        }
        /// <summary>
        /// Reads _DataSource, so a caller must set it first, as btnGenerateJson_Click does.
        /// Cancelling the save dialog only sets apiLastAction and writes nothing.
        /// </summary>
        public async Task GenerateGstr9AJson()
        {
            try
            {
                SaveFileDialog SaveDialog = new SaveFileDialog();
                SaveDialog.Filter = "GSTR-9A JSon Files (*.json)|*.json";
                SaveDialog.FilterIndex = 1;
                SaveDialog.RestoreDirectory = true;
                // The suggested file name is the GSTIN and filing period joined by an underscore.
                SaveDialog.FileName = _DataSource.GSTIN + "_" + _DataSource.FilingPeriod;

                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }

                GSTR9AJson jGSTR9A = new GSTR9AJson();
                StringBuilder strError = new StringBuilder();

                jGSTR9A.gstin = _DataSource.GSTIN;
                jGSTR9A.fp = _DataSource.FilingPeriod;

                ProgressPanel.progressText = "Checking and Generating for GSTR-3B...";

                // The mapping from the data model to the JSON object runs on a pool thread while
                // the UI stays responsive; the false argument is passed through unchanged.
                await Task.Run(() =>
                {
                    GSTR9ATools.AssignDetailstoJson(_DataSource, jGSTR9A, false);
                });

                var strJsonData = JsonConvert.SerializeObject(jGSTR9A, Formatting.Indented, APITools.jsonSettings);

                int read = 1;

                // This folder is created under the application directory, while the file itself
                // goes to the path chosen in the dialog.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9A_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9A_Json");
                }

                File.WriteAllText(SaveDialog.FileName, strJsonData);


                if (read != 0 && strError.ToString() == "")
                {
                    ProgressPanel.apiLastAction = "GSTR-9A Json Generated Successfully";
                }
                else
                {
                    ProgressPanel.apiLastAction = "GSTR-9A Json Generated Successfully except for schedule " + strError.ToString();
                }

                // Validation runs after the file is written, so an invalid file stays on disk;
                // earlier schema errors are cleared before new ones are shown.
                var readJson = Shared.ValidateJson("GSTR9A", strJsonData);
                if (SchemaErrorList != null) SchemaErrorList.Clear();

                // An invalid file shows a warning, and its error list, when present, is bound to
                // the ErrorList grid.
                if (!readJson.Valid)
                {
                    MessageBox.Show("File Generated Successfully. But it is not valid as per Json Schema of GSTR-9A. Please Check all details are given properly. Check Schema Validation Error Tab");
                    if (readJson.ErrorList != null)
                    {
                        SchemaErrorList = readJson.ErrorList;
                        ErrorList.ItemsSource = SchemaErrorList;
                    }
                    else
                    {
                        MessageBox.Show("File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.DBError(exp, ProgressPanel);
            }
        }
        /// <summary>
        /// Needs the licensed version. Requests an EVC OTP for return type "R9A" and the selected
        /// signatory. An exception from the request is logged and ends the handler with InProgress
        /// reset.
        /// </summary>
        private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }

            ProgressPanel.apiLastAction = "";
            InProgress = true;
            TxnRespWithRefAck txnResp;
            try
            {
                txnResp = await AuthAPI.GetEVCOTPAsync(GstSession, GSTIN, "R9A", SignID);
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                InProgress = false;
                return;
            }
            if (txnResp.IsSuccess)
            {
                ProgressPanel.apiLastAction = "EVC OTP Send Succesfully on Registered Mobile of Authorize Person";

                // _Session is the session object the timer and polling read; polling is set to
                // every 15 timer ticks.
                _Session = GstSession;
                _Session.TryFetchOTPEverySeconds = 15;
                // Automatic fetching starts only when the session allows automatic OTP handling
                // and OTP mail forwarding; otherwise the OTP has to reach EVCOTP some other way.
                if (_Session.EnableAutoOTPAuth && _Session.IsOTPEmailForwarded)
                {
                    // The polling transaction ID is the session TxnID from its eleventh character
                    // on, so TxnID needs more than ten characters here.
                    EvcOTPTxnID = GstSession.TxnID.Substring(10);
                    // The handler is detached before it is attached and the countdown restarts, so a
                    // repeated request leaves one subscription and a full five-minute window. The
                    // fetch flag and the OTP of an earlier request are cleared, so the polls fetch
                    // the new OTP.
                    timOTP.Elapsed -= OTPTimerTick;
                    SecondsElapsed = 300;
                    OTPFetchInProgress = false;
                    EVCOTP = "";
                    timOTP.Elapsed += OTPTimerTick;
                    timOTP.Start();

                }
            }
            else
            {
                ProgressPanel.apiLastAction = "Failed";
            }
            InProgress = false;
        }
        /// <summary>
        /// Each timer event counts SecondsElapsed down by one and stops the timer at zero. Starting
        /// from 300 with polls every 15, a lookup is attempted at 285, 270 and so on down to 0,
        /// which is 20 attempts if none succeed and none overlap.
        /// </summary>
        private void OTPTimerTick(object sender, EventArgs e)
        {
            SecondsElapsed--;
            if (SecondsElapsed == 0)
            {
                ProgressPanel.apiLastAction = "Timer completed of 5 min. for Fetching forwarded OTP.";
                timOTP.Stop();
            }
            // tSpan mirrors the remaining count as a time span.
            tSpan = TimeSpan.FromSeconds(SecondsElapsed);

            // OTPFetchInProgress prevents overlapping lookups; it is cleared when a lookup fails
            // or a new OTP is requested, so after success no more lookups start.
            if (_Session.TryFetchOTPEverySeconds > 0 && !OTPFetchInProgress && SecondsElapsed % _Session.TryFetchOTPEverySeconds == 0)
            {
                OTPFetchInProgress = true;

                // The lookup is queued on the control's dispatcher thread, where it updates
                // ProgressPanel and the control's fields.
                this.Dispatcher.BeginInvoke(
                                            new Action(() =>
                                            {
                                                CheckForOTPonCloud();
                                            }));
            }
        }
        /// <summary>
        /// Counts the attempt, asks the forwarding service for the OTP of EvcOTPTxnID, and either
        /// stores the OTP and stops the timer or clears the fetch flag so a later tick retries.
        /// </summary>
        private async void CheckForOTPonCloud()
        {
            ProgressPanel.progressText = string.Format("Querying for Forwarded OTP for TxnID {0}...", EvcOTPTxnID);
            ProgressPanel.inProgress = true;
            InProgress = true;
            FetchOTPAttempt++;

            string emailOTP = null;
            try
            {
                emailOTP = await GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
            }
            catch (Exception ex)
            {
                // A call that throws is handled like an empty reply, so the next poll tries again.
                Logger.Error(ex);
            }


            // Success means a six-character reply, or an OTP already held. In the second case
            // the held OTP is kept unless the reply is itself an OTP.
            if (!string.IsNullOrEmpty(emailOTP) && emailOTP.Length == 6 || (!string.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6))
            {
                ProgressPanel.apiLastAction = "OTP Fetched Successfully";
                timOTP.Stop();
                // Only a six-character reply overwrites EVCOTP; when success came from an OTP
                // already held, that value is kept.
                if (!string.IsNullOrEmpty(emailOTP) && emailOTP.Length == 6)
                    EVCOTP = emailOTP;
            }
            else
            {
                // Clearing the flag lets the next matching tick start another lookup.
                OTPFetchInProgress = false;

                if (!string.IsNullOrEmpty(emailOTP))
                {
                    // A reply that is not six characters is parsed as an error object.
                    RespErrPl errResp = null;
                    try
                    {
                        errResp = JsonConvert.DeserializeObject<RespErrPl>(emailOTP);
                    }
                    catch (JsonException ex)
                    {
                        Logger.Error(ex);
                    }
                    // Shows the attempt number with the error code and message; if the reply did
                    // not parse, only the separator appears after the newline.
                    ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + FetchOTPAttempt.ToString() + Environment.NewLine + errResp?.error?.error_cd + ":" + errResp?.error?.message;
                }
                else
                {
                    // A null or empty reply, including one after an exception, ends up here.
                    ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server";
                }
            }

            // Both busy indicators are reset on every path, since all outcomes above fall through
            // to here.
            ProgressPanel.inProgress = false;
            InProgress = false;
        }
    }
}
