/*
 * Holds the GSTR-9C control's file and portal actions: importing a JSON file into a new database
 * record, generating an upload JSON and checking it against a schema, requesting an EVC OTP and
 * polling for a forwarded copy of it, freezing the return, and recalculating the derived totals of
 * tables 5 and 7. The import raises blnFormLoad while data loads so that the total handlers skip,
 * then clears it and calls CallAllTotalEvent to recompute. The JSON generator reads _DataSource,
 * not DataSource, so its caller sets _DataSource first. The OTP button, the timer tick and the
 * cloud fetch share SecondsElapsed, OTPFetchInProgress, EVCOTP and EvcOTPTxnID.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.Data;
using Syncfusion.DocToPDFConverter;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.ScrollAxis;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo.API;
using EvviTo.Controls.GSTR;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUploadNew.xaml
    /// </summary>
    public partial class GSTR9CUploadNew : ApiUCBase
    {
        #region Import Json
        /// <summary>
        /// Replaces the current GSTR-9C record with one built from a chosen JSON file, but only
        /// after the license, return-status, GSTIN, filing-period and user-confirmation checks all
        /// pass.
        /// </summary>
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The import is refused for a session flagged as an earlier license holder when
                // this copy is not the licensed version, and for any return whose status text
                // contains "Return Filed".
                if (GstSession?.AlreadyLicenseUser == true && LicenseVersion == false)
                {
                    MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Northwind Tax Solutions - 0000-0000000");
                    return;
                }
                if (ReturnStatus?.Contains("Return Filed") == true)
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + (ReturnStatus ?? ""));
                    return;
                }
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Filter = "Json File(*.json) | *.json";
                openFileDialog.Title = "Select GSTR-9C Json File For Import";
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }

                // A file that is not valid JSON throws here, and the catch below logs the error,
                // so the current data is left as it was.
                GSTR9CJson json = JsonConvert.DeserializeObject<GSTR9CJson>(System.IO.File.ReadAllText(openFileDialog.FileName), APITools.jsonSettings);
                // A null result or a missing section compares as empty text, so it fails the GSTIN
                // match and nothing is imported.
                if ((json?.gstr9cdata?.audited_data?.gstin ?? "") != GSTIN)
                {
                    MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                else if ((json?.gstr9cdata?.audited_data?.fp ?? "") != FilingPeriod)
                {
                    MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }
                else
                {
                    if (MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                    {
                        return;
                    }

                    // The new record carries the same client, filing period and view mode that the
                    // lookup below uses to find the old record, so it takes that record's place.
                    Gstr9C dsGetGstr9C = new Gstr9C();
                    dsGetGstr9C.FilingPeriod = FilingPeriod;
                    dsGetGstr9C.GSTIN = GSTIN;
                    dsGetGstr9C.ViewMode = ViewMode;
                    dsGetGstr9C.ClientId = TaxPayerID;

                    if (json != null)
                    {
                        // While blnFormLoad is true, the total handlers return without
                        // calculating, so values filled in from the file are not overwritten part
                        // way through.
                        blnFormLoad = true;
                        GSTR9CTools.ExtractDetailsFromJson(json, dsGetGstr9C);

                        // Delete current GSTR-9C data

                        var Gstr9Data = await DatabaseContext.dbGstr9c.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();
                        if (Gstr9Data != null)
                        {
                            // Remove only marks the tracked record for deletion in the context;
                            // the database row goes away only when the context saves.
                            DatabaseContext.dbGstr9c.Remove(Gstr9Data);
                        }


                        LoadDatasourceDependentObject(dsGetGstr9C);
                        this.DataSource = dsGetGstr9C;
                        // Marking the entry Added makes the next save insert this record as a new
                        // row instead of updating an existing one.
                        DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;
                        // SaveDataBegin and SaveDataCompleted wrap the save so that listeners can
                        // react before and after it.
                        SaveDataBegin?.Invoke(this, null);
                        await SaveGSTR9CData();

                        SaveDataCompleted?.Invoke(this, null);
                        // A failed save leaves the record Added, and then no success is reported.
                        // Otherwise Gstr9CID takes the id the database gave out on insert, so
                        // rows added later belong to the new record.
                        if (DatabaseContext.Entry(DataSource).State != System.Data.Entity.EntityState.Added)
                        {
                            Gstr9CID = DataSource.Gstr9CId;
                            MessageBox.Show("Imported Successfully");
                        }

                    }
                }
            }
            catch (Exception x)
            {
                Logger.DBError(x, ProgressPanel);
            }
            // The early returns above exit before blnFormLoad is set, and this line runs after
            // both a finished import and a caught exception, so the flag does not stay true.
            blnFormLoad = false;
            // With blnFormLoad now false, CallAllTotalEvent marks the schedules and recomputes the
            // totals for whatever data is now loaded.
            await CallAllTotalEvent();
        }
        #endregion
        #region Json Generation
        /// <summary>
        /// Saves the current data and then writes the upload JSON, after a license check, a license
        /// check for the financial year, a licensed-version check and a Yes from the user.
        /// </summary>
        private async void btnGenerateJson_Click(object sender, RoutedEventArgs e)
        {
            if (GstSession?.AlreadyLicenseUser == true && LicenseVersion == false)
            {
                MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Northwind Tax Solutions - 0000-0000000");
                return;
            }
            // Shared.CheckFYLicenseAvailable checks LicenseYear against FY; on failure the same
            // renewal message is shown.
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
            {

                MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Northwind Tax Solutions - 0000-0000000");
                return;
            }


            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {

                if (MessageBox.Show("Do you want to Generate Json file for GSTR-9C for the selected schedule? Note: File will be generate only for those records for which Software Upload Flag is Blank.", "Generate GSTR-9C Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {

                    // Current edits are saved before any JSON is built, so the generated file
                    // follows the saved state.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR9CData();
                    SaveDataCompleted?.Invoke(sender, e);
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // GenerateGstr9CJson works from _DataSource only, so it has to be assigned
                    // before that call.
                    this._DataSource = DataSource;
                    // Now Generate Json
                    await GenerateGstr9CJson();

                }
            }
            catch (Exception x)
            {
                Logger.DBError(x,ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Asks for a target path, fills a GSTR9CJson from _DataSource on a pool thread, writes it
        /// as indented text, then validates that same text against the "GSTR9CNew" schema and shows
        /// any errors in the error grid.
        /// </summary>
        public async Task GenerateGstr9CJson()
        {
            try
            {
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "GSTR-9C JSon Files (*.json)|*.json";
                SaveDialog.FilterIndex = 1;
                SaveDialog.RestoreDirectory = true;
                // The suggested file name is the GSTIN, then an underscore, then the filing
                // period.
                SaveDialog.FileName = _DataSource.GSTIN + "_" + _DataSource.FilingPeriod;
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;

                }
                GSTR9CJson jGSTR9C = new GSTR9CJson();
                System.Text.StringBuilder strError = new System.Text.StringBuilder();

                ProgressPanel.progressText = "Checking and Generating for GSTR-3B...";
                // AssignDetailstoJson runs on a pool thread to keep the UI responsive; the await
                // resumes on the UI thread, where the dialog and grid work below continues.
                await Task.Run(() =>
                {
                    GSTR9CTools.AssignDetailstoJson(_DataSource, jGSTR9C, false);
                });


                {
                    // Uses the shared settings that carry a double converter, so numbers are
                    // written in the form that converter gives.
                    string data = JsonConvert.SerializeObject(jGSTR9C, Formatting.Indented, APITools.jsonSettingsWithDoubleConverter);

                    int strErr = 1;
                    if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9C_Json"))
                    {
                        System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9C_Json");
                    }
                    // File.WriteAllText replaces any existing file at the chosen path.
                    System.IO.File.WriteAllText(SaveDialog.FileName, data);
                    if (strErr != 0 && strError.ToString() == "")
                    {
                        ProgressPanel.apiLastAction = "GSTR-9C Json Generated Successfully";

                    }
                    else
                    {
                        ProgressPanel.apiLastAction = "GSTR-9C Json Generated Successfully except for schedule " + strError.ToString();

                    }
                    // The validator receives exactly the text that was written to disk.
                    JSonValidatorResponse JsRes = Shared.ValidateJson("GSTR9CNew", data);
                    // Errors from an earlier run are cleared before the new result is shown.
                    if (SchemaErrorList != null)
                    {
                        SchemaErrorList.Clear();
                    }
                    // An invalid file stays on disk; the user is told of it and sent to the error
                    // list instead.
                    if (!JsRes.Valid)
                    {
                        MessageBox.Show("File Generated Successfully. But it is not valid as per Json Schema of GSTR-9C. Please Check all details are given properly. Check Schema Validation Error Tab");
                        if (JsRes.ErrorList != null)
                        {
                            SchemaErrorList = JsRes.ErrorList;
                            // Index 12 is the schema-error tab.
                            this.selectedTabIndex = 12;
                            this.ErrorList.ItemsSource = SchemaErrorList;
                        }
                        else
                        {
                            MessageBox.Show("File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Logger.DBError(x,ProgressPanel);
            }

        }
        #endregion
        #region Get EVC OTP
        /// <summary>
        /// Asks the portal to send an EVC OTP for "R9C" under SignID; if the session has auto OTP
        /// auth and email forwarding on, it also starts a countdown whose ticks poll for the
        /// forwarded OTP.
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
            // InProgress stays true for the length of this call and is cleared at the end whatever
            // the outcome.
            TxnRespWithRefAck Response = await AuthAPI.GetEVCOTPAsync(GstSession, GSTIN, "R9C", SignID);
            if (Response.IsSuccess) // PAN Authorized 
            {

                 ProgressPanel.apiLastAction = "EVC OTP Send Succesfully on Registered Mobile of Authorize Person";
                _Session = GstSession;
                // With 15 here, a fetch is started on each tick where the remaining seconds are a
                // multiple of 15.
                _Session.TryFetchOTPEverySeconds = 15;
                if (_Session.EnableAutoOTPAuth && _Session.IsOTPEmailForwarded)
                {
                    // The polling ID is the session TxnID from its eleventh character on;
                    // CheckForOTPonCloud sends it to the OTP server and shows it in the progress
                    // text.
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
        /// Each Elapsed event lowers the count by one from 300; at zero the timer stops. With
        /// 15-second polling, fetches fall at 285, 270 and so on down to 0, which is 20 chances if
        /// no fetch is still running when one falls due.
        /// </summary>
        private void OTPTimerTick(object sender, EventArgs e)
        {
            SecondsElapsed--;
            if (SecondsElapsed == 0)
            {
                ProgressPanel.apiLastAction = "Timer completed of 5 min. for Fetching forwarded OTP.";
                timOTP.Stop();
            }
            tSpan = TimeSpan.FromSeconds(SecondsElapsed);
            // The check that the interval is above zero prevents a modulo by zero, and
            // OTPFetchInProgress keeps a second fetch from starting while one is still waiting for
            // its reply.
            if (_Session.TryFetchOTPEverySeconds > 0 && !OTPFetchInProgress && (SecondsElapsed % _Session.TryFetchOTPEverySeconds) == 0)
            {
                OTPFetchInProgress = true;
                // The fetch is queued on the control's Dispatcher, so it runs on the UI thread
                // whatever thread raised the tick.
                Dispatcher.BeginInvoke(new Action(() => CheckForOTPonCloud()));
            }

        }

        /// <summary>
        /// Makes one request to the OTP server for the forwarded OTP, stores a six-character reply
        /// in EVCOTP and stops the timer, or else reports the failure and lets a later tick try
        /// again.
        /// </summary>
        private async void CheckForOTPonCloud()
        {
            ProgressPanel.progressText = $"Querying for Forwarded OTP for TxnID {EvcOTPTxnID}...";
            ProgressPanel.inProgress = true;
            InProgress = true;
            // FetchOTPAttempt only grows; a new OTP request does not reset it, so the count shown
            // covers every request in the session.
            FetchOTPAttempt++;
            string otpResp;
            // A failed call counts as an empty reply, so the busy flags below are still cleared.
            try
            {
                otpResp = await GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                otpResp = null;
            }
            // An OTP already held in EVCOTP also counts as success, and in that case it is
            // kept unless otpResp is itself an OTP. OTPFetchInProgress stays true on success, so the timer
            // starts no more fetches.
            if (!string.IsNullOrEmpty(otpResp) && otpResp.Length == 6 || (!string.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6)) // Directly OTP Received from API
            {
                if (!string.IsNullOrEmpty(otpResp) && otpResp.Length == 6)
                    EVCOTP = otpResp;
                ProgressPanel.apiLastAction = "OTP Fetched Successfully";
                timOTP.Stop();
            }
            else
            {
                // Clearing the flag lets the next tick that falls on a multiple of the interval
                // start another fetch.
                OTPFetchInProgress = false;
                if (!string.IsNullOrEmpty(otpResp))
                {
                    RespErrPl err = null;
                    try
                    {
                        // A non-OTP reply is read as an error object; if parsing fails, the error
                        // is logged and err stays null, so the message shows only the attempt
                        // number and a lone colon.
                        err = JsonConvert.DeserializeObject<RespErrPl>(otpResp);
                    }
                    catch (JsonException ex)
                    {
                        Logger.Error(ex);
                    }
                    // The third failed try, for example, shows "Fetch OTP from eMail attempt: 3"
                    // and then, on the next line, the error code, a colon and the message.
                    ProgressPanel.apiLastAction = $"Fetch OTP from eMail attempt: {FetchOTPAttempt.ToString()}{Environment.NewLine}{err?.error?.error_cd}:{err?.error?.message}";
                }
                else
                {
                    ProgressPanel.apiLastAction = $"Failed to Get OTP Response from OTP Server";
                }
            }
            ProgressPanel.inProgress = false;
            InProgress = false;
        }
        #endregion
        #region Freeze GSTR9C
        /// <summary>
        /// Freezes the return on the portal after the license, pending-status, year-license,
        /// return-status and confirmation checks pass, and on success saves "Submitted" as the
        /// return status and then saves the GSTR-9C data.
        /// </summary>
        private async void btnFreezeGSTR9C_Click(object sender, RoutedEventArgs e)
        {

            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                // Any status row whose CheckedFlag is not 1 blocks the freeze. When the list is
                // null, the comparison is with null and yields false, so the freeze goes ahead.
                if (this.DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1).Count() > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then freeze.");
                    return;
                }

                // Unlike the other checks, this one returns without showing a message.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {

                    return;
                }

                if (ReturnStatus?.Contains("Return Filed") == true)
                {
                    MessageBox.Show("You can not Freeze the Return because your Return Status is " + (ReturnStatus ?? ""));
                    return;
                }
                if (MessageBox.Show("Do you want to Freeze return? once submitted, no modification will be allowed.", "Freeze Return", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    TxnRespWithTransAndRefID txnResp = await FreezeGSTR9CAsync(GstSession, FilingPeriod);

                    // Whatever the outcome of the call, its text is shown before the success
                    // branch is reached.
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        // SubmitGSTR9CCompleted is raised before ReturnStatus changes, so its
                        // handlers still see the status as it was before.
                        SubmitGSTR9CCompleted?.Invoke(this, txnResp);
                        this.ReturnStatus = "Submitted";
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();

                        SaveReturnStatusDataCompleted?.Invoke(this, null);
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR9CData();

                        SaveDataCompleted?.Invoke(sender, e);
                        // The outcome is set again so that it is the last message left after the
                        // two saves.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception x)
            {
                Logger.APIError(x, ProgressPanel);
            }
            InProgress = false;
        }
        /// <summary>
        /// Builds the submit payload from GSTIN and DataSource's filing period and passes it to
        /// SharedAPI as a "GSTR9C" filing. It is virtual, so a derived control can supply its own
        /// submission.
        /// </summary>
        public async virtual Task<TxnRespWithTransAndRefID> FreezeGSTR9CAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            SubmitGSTR s = new SubmitGSTR();
            {
                s.gstin = GSTIN;
                s.ret_period = DataSource.FilingPeriod;
            }
            ProgressPanel.progressText = "Communicating with server...";
            // LogUploadDownloadJson goes along to the shared call with the payload.
            return await SharedAPI.ProceedToFileGSTRAsync<SubmitGSTR>(GstSession, "GSTR9C", FilingPeriod, s, LogUploadDownloadJson);
        }
        #endregion
        #region Total Calculation

        /// <summary>
        /// Recomputes every table total after marking which schedules hold data, unless
        /// blnPreventLoadDataEvent or blnFormLoad is set after a 100 ms wait.
        /// </summary>
        private async Task CallAllTotalEvent()
        {
            await Task.Delay(100);
            if (blnPreventLoadDataEvent || blnFormLoad)
                return;
            // MarkSchedulesWithData finishes before any total is recalculated.
            await MarkSchedulesWithData();
            // The await completes once the queued action has run, but each CalculateTotal handler
            // is async void, so it returns at its own 10 ms delay and finishes its work later.
            await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {

                // Table 5 writes its adjusted turnover into Table 7's
                // AnnualTurnoverAfterAdjustments, which the Table 7 calculation then reads.
                CalculateTotalForTable5(null, null);
                CalculateTotalForTable7(null, null);
                CalculateTotalForTable9(null, null);
                CalculateTotalForTable12(null, null);
                CalculateTotalForTable14(null, null);

            }));

        }
        /// <summary>
        /// Recalculates Table 5's adjusted annual turnover and the unreconciled difference from the
        /// turnover declared in GSTR-9; TextChanged events and CallAllTotalEvent both trigger it,
        /// and after a 10 ms wait it does nothing while blnFormLoad is true.
        /// </summary>
        private async void CalculateTotalForTable5(object sender, TextChangedEventArgs e)
        {

            await Task.Delay(10);
            if (blnFormLoad)
                return;
            try
            {
                if (Table5_ReconciliationOfGrossTurnover != null)
                {
                    // Each term is rounded to two places, with halves away from zero, and then
                    // added or subtracted; a null field counts as 0. For example, Turnover 100,
                    // DeemedSupply 10 and CreditNotesIssuedAfterEndOfFY 5, with all else empty,
                    // give 105.
                    Table5_ReconciliationOfGrossTurnover.AnnualTurnoverAfterAdjustment = Math.Round(Table5_ReconciliationOfGrossTurnover?.Turnover ?? 0, 2, MidpointRounding.AwayFromZero)
                   + Math.Round(Table5_ReconciliationOfGrossTurnover?.UnbilledRevAtBegFY ?? 0, 2, MidpointRounding.AwayFromZero)
                   + Math.Round(Table5_ReconciliationOfGrossTurnover?.UnadjustedAdvancesAtEndFY ?? 0, 2, MidpointRounding.AwayFromZero)
                   + Math.Round(Table5_ReconciliationOfGrossTurnover?.DeemedSupply ?? 0, 2, MidpointRounding.AwayFromZero)
                   - Math.Round(Table5_ReconciliationOfGrossTurnover?.CreditNotesIssuedAfterEndOfFY ?? 0, 2, MidpointRounding.AwayFromZero)
                   + Math.Round(Table5_ReconciliationOfGrossTurnover?.TradeDiscountsAccounted ?? 0, 2, MidpointRounding.AwayFromZero)
                   - Math.Round(Table5_ReconciliationOfGrossTurnover?.TurnoverAprToJun2017 ?? 0, 2, MidpointRounding.AwayFromZero)
                   - Math.Round(Table5_ReconciliationOfGrossTurnover?.UnbilledRevAtEndFY ?? 0, 2, MidpointRounding.AwayFromZero)
                   - Math.Round(Table5_ReconciliationOfGrossTurnover?.UnadjustedAdvancesAtBegFY ?? 0, 2, MidpointRounding.AwayFromZero)
                   + Math.Round(Table5_ReconciliationOfGrossTurnover?.CreditNotesAccounted ?? 0, 2, MidpointRounding.AwayFromZero)
                   - Math.Round(Table5_ReconciliationOfGrossTurnover?.AdjustmentOnSupplySezToDtaUnit ?? 0, 2, MidpointRounding.AwayFromZero)
                   - Math.Round(Table5_ReconciliationOfGrossTurnover?.TurnoverForCompositionSchemePeriod ?? 0, 2, MidpointRounding.AwayFromZero)
                   + Math.Round(Table5_ReconciliationOfGrossTurnover?.AdjustmentInTurnoverSec15 ?? 0, 2, MidpointRounding.AwayFromZero)
                   + Math.Round(Table5_ReconciliationOfGrossTurnover?.AdjustmentInTurnoverDueToForeignExchangeFluctuation ?? 0, 2, MidpointRounding.AwayFromZero)
                   + Math.Round(Table5_ReconciliationOfGrossTurnover?.AdjustmentInTurnoverDueToOtherReason ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The declared turnover minus the adjusted turnover, both rounded to two
                    // places: with 120 declared and 105 adjusted, the result is 15.
                    Table5_ReconciliationOfGrossTurnover.UnReconciledTurnover = Math.Round(Table5_ReconciliationOfGrossTurnover?.AnnualTurnoverDeclaredInGstr9 ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table5_ReconciliationOfGrossTurnover?.AnnualTurnoverAfterAdjustment ?? 0, 2, MidpointRounding.AwayFromZero); ;

                    if (Table7_ReconciliationOfTaxableTurnover != null)
                    {
                        // The adjusted turnover is copied into Table 7 as its starting figure, so
                        // each Table 5 change flows into Table 7's next calculation.
                        Table7_ReconciliationOfTaxableTurnover.AnnualTurnoverAfterAdjustments = Table5_ReconciliationOfGrossTurnover.AnnualTurnoverAfterAdjustment;
                    }
                }
            }
            catch (Exception x)
            {
                // Errors here are shown in dbLastAction only and are not passed to Logger for
                // logging.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(x);

            }

        }

        /// <summary>
        /// Recalculates Table 7's taxable turnover from the adjusted turnover by subtracting
        /// exempt, zero-rated and reverse-charge supplies, then finds the gap from the figure
        /// declared in GSTR-9. It has the same 10 ms wait and blnFormLoad check as Table 5.
        /// </summary>
        private async void CalculateTotalForTable7(object sender, TextChangedEventArgs e)
        {
            await Task.Delay(10);
            if (blnFormLoad)
                return;
            try
            {
                if (Table7_ReconciliationOfTaxableTurnover != null)
                {
                    // The first four characters of FY are read as a year: an FY starting with 2024
                    // also subtracts Rev_Sup_Ecom, while one starting with 2023 does not. Text
                    // that is not numeric throws, and the catch puts the message in dbLastAction.
                    if(!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0,4)) >= 2024)
                    {
                        Table7_ReconciliationOfTaxableTurnover.TaxableTurnoverAsPerAdjustment = Math.Round(Table7_ReconciliationOfTaxableTurnover?.AnnualTurnoverAfterAdjustments ?? 0, 2, MidpointRounding.AwayFromZero)

                        - Math.Round(Table7_ReconciliationOfTaxableTurnover?.OtherTurnoverExemptedNilRatedNonGstNoSupply ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table7_ReconciliationOfTaxableTurnover?.ZeroRatedSuppliesWithoutPaymentOfTax ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table7_ReconciliationOfTaxableTurnover?.ReverseChargeSupply ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table7_ReconciliationOfTaxableTurnover?.Rev_Sup_Ecom ?? 0, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        Table7_ReconciliationOfTaxableTurnover.TaxableTurnoverAsPerAdjustment = Math.Round(Table7_ReconciliationOfTaxableTurnover?.AnnualTurnoverAfterAdjustments ?? 0, 2, MidpointRounding.AwayFromZero)

                        - Math.Round(Table7_ReconciliationOfTaxableTurnover?.OtherTurnoverExemptedNilRatedNonGstNoSupply ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table7_ReconciliationOfTaxableTurnover?.ZeroRatedSuppliesWithoutPaymentOfTax ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table7_ReconciliationOfTaxableTurnover?.ReverseChargeSupply ?? 0, 2, MidpointRounding.AwayFromZero);
                    }

                    // Declared minus computed taxable turnover, each rounded to two places: with
                    // 90 declared and 80 computed, the result is 10.
                    Table7_ReconciliationOfTaxableTurnover.UnreconciledTaxableTurnover =
                       Math.Round(Table7_ReconciliationOfTaxableTurnover?.TaxableTurnoverDeclaredInGstr9 ?? 0, 2, MidpointRounding.AwayFromZero)
                       - Math.Round(Table7_ReconciliationOfTaxableTurnover?.TaxableTurnoverAsPerAdjustment ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception x)
            {
                ProgressPanel.dbLastAction = Logger.ErrorMsg(x);

            }

        }


        #endregion


    }

}
