/*
 * Handles the CMP-08 part of the upload control: building the return JSON, requesting an EVC OTP
 * and polling for a forwarded one, loading the cash balance, freezing the return and keeping Table
 * 3 totals and tab weights up to date. Generating JSON and freezing both save through
 * SaveCMP08Data, with the Begin/Completed events around each save. The OTP path is a chain:
 * btnGetEVCOTP_Click starts timOTP, OTPTimerTick counts SecondsElapsed down and dispatches
 * CheckForOTPonCloud, and that method stops the timer or clears OTPFetchInProgress to allow the
 * next poll. Most handlers set InProgress and ProgressPanel.apiLastAction to show progress.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;
using System.Threading;
using Syncfusion.Windows.Tools.Controls;
using System.Windows.Documents;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for CMP08.xaml
    /// </summary>
    public partial class CMP08Upload : ApiUCBase
    {
        #region Generate CMP08 Json File
        /// <summary>
        /// Asks for confirmation, then saves the current entries before building the file, so the
        /// JSON matches what is stored. InProgress is cleared after the try block on every path,
        /// including a No answer and a logged exception.
        /// </summary>
        private async void btnGenerateJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MessageBoxResult result = MessageBox.Show("Do you want to Generate Json file for CMP08 for the selected schedule? Note: File will be generate only for those records for which Software Upload Flag is Blank.", "Generate CMP08 Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    SaveDataBegin?.Invoke(sender, e);

                    //Save data first
                    await SaveCMP08Data();
                    SaveDataCompleted?.Invoke(sender, e);

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // GenerateCMP08Json reads only _DataSource, so this snapshot must be taken
                    // before the call. A later change to DataSource does not reach a generation
                    // that is already running.
                    _DataSource = DataSource;
                    await this.GenerateCMP08Json();
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Asks for a target path, fills a CMP08Json from _DataSource, serializes it, writes it,
        /// and then validates the same string against the CMP08 schema. Any exception is logged
        /// through Logger.DBError and ends the method, so neither success message appears.
        /// </summary>
        public async Task GenerateCMP08Json()
        {
            #region CMP08 Json..Week 3
            try
            {
                //Ask for File Location
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "CMP08 JSon Files (*.json)|*.json";
                SaveDialog.FilterIndex = 1;
                // The suggested name is "<GSTIN>_<FilingPeriod>". The filter adds the .json
                // extension when the user keeps it.
                SaveDialog.FileName = _DataSource.GSTIN + "_" + _DataSource.FilingPeriod;

                // Cancelling returns before any JSON is built or written. Only the cancel message
                // is recorded.
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }

                CMP08Json jCMP08 = new CMP08Json();
                StringBuilder strError = new StringBuilder();

                jCMP08.gstin = _DataSource.GSTIN;
                jCMP08.ret_period = _DataSource.FilingPeriod;
                jCMP08.isnil = _DataSource.IsNil;
                // AssignDetailstoJson runs on a thread-pool task, which keeps the UI responsive
                // while it copies the schedule details into jCMP08. The header fields are set
                // first on the UI thread.
                await Task.Run(() => CMP08Tool.AssignDetailstoJson(_DataSource, jCMP08));

                // The string written to disk is the same one passed to ValidateJson below, so what
                // the user uploads is exactly what was checked.
                string strJson = JsonConvert.SerializeObject(jCMP08, Formatting.Indented, APITools.jsonSettings);
                Int32 FileCount = 1;

                // Makes sure a CMP08_Json folder exists under the application base directory. The
                // file itself goes to the path picked in the dialog.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "CMP08_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "CMP08_Json");
                }
                // File.WriteAllText overwrites any existing file at that path.
                File.WriteAllText(SaveDialog.FileName, strJson);
                if (FileCount != 0 && strError.ToString() == "")
                {
                    ProgressPanel.apiLastAction = "CMP-O8 Json Generated Successfully";
                }
                else
                {
                    ProgressPanel.apiLastAction = "CMP-08 Json Generated Successfully except for schedule " + strError.ToString();
                }

                // Validation runs after the write, so a file that fails the schema is still on
                // disk. The message below tells the user to look at the Schema Validation Error
                // tab.
                JSonValidatorResponse rv = Shared.ValidateJson("CMP08", strJson);

                // Errors from an earlier generation are cleared, so a valid file leaves the error
                // tab empty.
                if (SchemaErrorList != null)
                {
                    SchemaErrorList.Clear();
                }

                if (!rv.Valid)
                {
                    MessageBox.Show("File Generated Successfully. But it is not valid as per Json Schema of CMP-08. Please Check all details are given properly. Check Schema Validation Error Tab");
                    if (rv.ErrorList != null)
                    {
                        // The grid is rebound to the new list only when the validator returned
                        // one.
                        SchemaErrorList = rv.ErrorList;
                        ErrorList.ItemsSource = SchemaErrorList;
                    }
                }
                else
                {
                    MessageBox.Show("File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            #endregion CMP08 Json..Week 3
        }
        #endregion Generate CMP08 Json File

        #region Request Auth
        /// <summary>
        /// Requests an EVC OTP for form code "R08" with SignID. Only the licensed version may do
        /// this. If the call throws, the error is logged, InProgress is cleared and the method
        /// returns; otherwise the response decides the outcome.
        /// </summary>
        private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            if (LicenseVersion == false)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            TxnRespWithRefAck _TxnResp;
            try
            {
                _TxnResp = await AuthAPI.GetEVCOTPAsync(GstSession, GSTIN, "R08", SignID);
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                InProgress = false;
                return;
            }

            if (_TxnResp.IsSuccess)
            {
                ProgressPanel.apiLastAction = "EVC OTP Send Succesfully on Registered Mobile of Authorize Person";
                // The session is kept in _Session because OTPTimerTick and CheckForOTPonCloud read
                // it long after this handler has returned. With 15 here, polls fire when the
                // countdown reaches a multiple of 15.
                _Session = GstSession;
                _Session.TryFetchOTPEverySeconds = 15;
                // Automatic polling only starts when the session allows auto OTP auth and
                // forwarding to email. Otherwise the user must enter the OTP some other way.
                if (_Session.EnableAutoOTPAuth && _Session.IsOTPEmailForwarded)
                {
                    // The lookup key passed to GetEmailFwdOTPAsync is the session TxnID minus its
                    // first ten characters.
                    EvcOTPTxnID = GstSession.TxnID.Substring(10);
                    // The handler is detached before it is attached and the countdown restarts, so a
                    // repeated request leaves one subscription and a full five-minute window. The
                    // fetch flag and the OTP of an earlier request are cleared, so the polls fetch
                    // the new OTP.
                    timOTP.Elapsed -= new ElapsedEventHandler(OTPTimerTick);
                    SecondsElapsed = 300;
                    OTPFetchInProgress = false;
                    EVCOTP = "";
                    timOTP.Elapsed += new ElapsedEventHandler(OTPTimerTick);
                    timOTP.Start();
                }
            }
            else
            {
                // A response without success only reports "Failed"; no timer is started.
                ProgressPanel.apiLastAction = "Failed";
            }
            InProgress = false;
        }

        /// <summary>
        /// Each tick takes one off SecondsElapsed and stores the remainder in tSpan. Starting from
        /// 300, polls fire at 285, 270, …, 15 and 0, which is up to 20 polls. A tick is skipped
        /// while an earlier fetch is still in flight.
        /// </summary>
        private void OTPTimerTick(object sender, EventArgs e)
        {
            SecondsElapsed--;

            // The timer stops when the count reaches exactly zero. That final tick still falls
            // through to the poll check, since 0 % 15 is 0.
            if (SecondsElapsed == 0)
            {
                ProgressPanel.apiLastAction = "Timer completed of 5 min. fpr Fetching forwarded OTP.";
                timOTP.Stop();
            }

            tSpan = System.TimeSpan.FromSeconds(SecondsElapsed);
            // The positive check keeps the modulo from dividing by zero when polling is turned off
            // with 0.
            if (_Session.TryFetchOTPEverySeconds > 0 && !OTPFetchInProgress && SecondsElapsed % _Session.TryFetchOTPEverySeconds == 0)
            {
                // The flag is set before dispatching, so ticks that arrive before
                // CheckForOTPonCloud finishes do not start a second query.
                OTPFetchInProgress = true;
                //call asynchronously on UI thread...no need for async or await
                Dispatcher.BeginInvoke(new Action(() => { CheckForOTPonCloud(); }));
            }
        }

        /// <summary>
        /// Runs on the dispatcher thread. A reply of exactly six characters is taken as the OTP.
        /// Any other reply is shown as an attempt message, and OTPFetchInProgress is cleared so the
        /// next multiple-of-15 tick can try again.
        /// </summary>
        private async void CheckForOTPonCloud()
        {
            ProgressPanel.progressText = String.Format("Querying for Forwarded OTP for TxnID {0}...", EvcOTPTxnID);
            ProgressPanel.inProgress = true;
            InProgress = true;
            // The attempt number is included in every failure message shown to the user.
            FetchOTPAttempt++;
            String strOTPRetResp;
            // A failed call counts as an empty reply, so the busy flags below are still cleared.
            try
            {
                strOTPRetResp = await GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                strOTPRetResp = null;
            }
            // Because && binds tighter than ||, this means: the reply has six characters, or
            // EVCOTP already has six. For example, a 4-character reply with an empty EVCOTP goes
            // to the else branch.
            if (!string.IsNullOrEmpty(strOTPRetResp) && strOTPRetResp.Length == 6 || (!string.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6))
            {
                // On success OTPFetchInProgress stays true, so no further poll is dispatched even
                // if a tick is still pending. EVCOTP is overwritten only by a six-character reply.
                ProgressPanel.apiLastAction = "OTP Fetched Successfully";
                timOTP.Stop();
                if (!string.IsNullOrEmpty(strOTPRetResp) && strOTPRetResp.Length == 6)
                {
                    EVCOTP = strOTPRetResp;
                }
            }
            else
            {
                OTPFetchInProgress = false;
                if (!string.IsNullOrEmpty(strOTPRetResp))
                {
                    try
                    {
                        // The reply is first read as an error payload to show its code and
                        // message. If it is not that JSON, or it deserializes to null and
                        // rejson.error throws, the raw reply text is shown instead.
                        RespErrPl rejson = JsonConvert.DeserializeObject<RespErrPl>(strOTPRetResp);
                        ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + FetchOTPAttempt + System.Environment.NewLine + rejson.error.error_cd + ":" + rejson.error.message;
                    }
                    catch (Exception)
                    {
                        ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + FetchOTPAttempt + System.Environment.NewLine + strOTPRetResp;
                    }
                }
                else
                {
                    // Covers both an empty reply and an exception from GetEmailFwdOTPAsync, which
                    // was turned into null above.
                    ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server";
                }
            }

            // Clears the busy indicators on every path of this fetch, whether it succeeded or
            // failed.
            ProgressPanel.inProgress = false;
            InProgress = false;
        }
        #endregion Request Auth

        #region GetITCBalance
        /// <summary>
        /// Only the licensed version can do this. It fetches the cash balance for FilingPeriod,
        /// raises GetITCCashBalanceCompleted on success, and copies the result field by field into
        /// the existing ItcCashBalDetails object, which is updated in place rather than replaced.
        /// </summary>
        private async void btnGetBalance_Click(object sender, RoutedEventArgs e)
        {
            if (LicenseVersion == false)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                ProgressPanel.apiLastAction = "";
                InProgress = true;

                TxnRespWithObj<CMP08.ItcCashBalanceDetails> _TxnResp = await GetItcCashBalanceDataAsync(GstSession, FilingPeriod);
                // The outcome text is shown whether or not the call succeeded. On failure it is
                // the ledger API's own message.
                ProgressPanel.apiLastAction = _TxnResp.TxnOutcome;
                if (_TxnResp.IsSuccess)
                {
                    GetITCCashBalanceCompleted?.Invoke(this, _TxnResp);
                    ProgressPanel.apiLastAction = _TxnResp.TxnOutcome;
                    // Cmp08Id in the copy comes from CMP08ID, which GetItcCashBalanceDataAsync
                    // stamped on the record.
                    if (_TxnResp.RespObj!=null)
                    {
                        ItcCashBalDetails.BalanceAsOnDate = _TxnResp.RespObj.BalanceAsOnDate;
                        ItcCashBalDetails.Cash_CessFee = _TxnResp.RespObj.Cash_CessFee;
                        ItcCashBalDetails.Cash_CessInterest = _TxnResp.RespObj.Cash_CessInterest;
                        ItcCashBalDetails.Cash_CessOther = _TxnResp.RespObj.Cash_CessOther;
                        ItcCashBalDetails.Cash_CessPenality = _TxnResp.RespObj.Cash_CessPenality;
                        ItcCashBalDetails.Cash_CessTax = _TxnResp.RespObj.Cash_CessTax;
                        ItcCashBalDetails.Cash_CessTotalBalance = _TxnResp.RespObj.Cash_CessTotalBalance;
                        ItcCashBalDetails.Cash_CgstFee = _TxnResp.RespObj.Cash_CgstFee;
                        ItcCashBalDetails.Cash_CgstInterest = _TxnResp.RespObj.Cash_CgstInterest;
                        ItcCashBalDetails.Cash_CgstOther = _TxnResp.RespObj.Cash_CgstOther;
                        ItcCashBalDetails.Cash_CgstPenality = _TxnResp.RespObj.Cash_CgstPenality;
                        ItcCashBalDetails.Cash_CgstTax = _TxnResp.RespObj.Cash_CgstTax;
                        ItcCashBalDetails.Cash_CgstTotalBalance = _TxnResp.RespObj.Cash_CgstTotalBalance;
                        ItcCashBalDetails.Cash_IgstFee = _TxnResp.RespObj.Cash_IgstFee;
                        ItcCashBalDetails.Cash_IgstInterest = _TxnResp.RespObj.Cash_IgstInterest;
                        ItcCashBalDetails.Cash_IgstOther = _TxnResp.RespObj.Cash_IgstOther;
                        ItcCashBalDetails.Cash_IgstPenality = _TxnResp.RespObj.Cash_IgstPenality;
                        ItcCashBalDetails.Cash_IgstTax = _TxnResp.RespObj.Cash_IgstTax;
                        ItcCashBalDetails.Cash_IgstTotalBalance = _TxnResp.RespObj.Cash_IgstTotalBalance;
                        ItcCashBalDetails.Cash_SgstFee = _TxnResp.RespObj.Cash_SgstFee;
                        ItcCashBalDetails.Cash_SgstInterest = _TxnResp.RespObj.Cash_SgstInterest;
                        ItcCashBalDetails.Cash_SgstOther = _TxnResp.RespObj.Cash_SgstOther;
                        ItcCashBalDetails.Cash_SgstPenality = _TxnResp.RespObj.Cash_SgstPenality;
                        ItcCashBalDetails.Cash_SgstTax = _TxnResp.RespObj.Cash_SgstTax;
                        ItcCashBalDetails.Cash_SgstTotalBalance = _TxnResp.RespObj.Cash_SgstTotalBalance;
                        ItcCashBalDetails.GSTIN = _TxnResp.RespObj.GSTIN;
                        ItcCashBalDetails.Cmp08Id = _TxnResp.RespObj.Cmp08Id;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Requests the cash balance for the filing period and maps it into a new balance record
        /// tagged with this form's Cmp08Id; on failure RespObj stays null and the API's outcome
        /// text is passed through.
        /// </summary>
        public async Task<TxnRespWithObj<CMP08.ItcCashBalanceDetails>> GetItcCashBalanceDataAsync(APISession ApiSession, string ReturnPeriod)
        {
            TxnRespWithObj<CMP08.ItcCashBalanceDetails> ITCCashBalanceData = new TxnRespWithObj<CMP08.ItcCashBalanceDetails> { IsSuccess = true, TxnOutcome = "" };
            CMP08.ItcCashBalanceDetails dataITCCashBalance = new CMP08.ItcCashBalanceDetails();
            dataITCCashBalance.Cmp08Id = CMP08ID;

            ProgressPanel.progressText = "Requesting Cash Balance Details Data...";
            // Exceptions from the ledger call are not caught here. They reach btnGetBalance_Click,
            // which logs them through Logger.DBError.
            var txnResp = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, ReturnPeriod);
            if (txnResp.IsSuccess)
            {
                // Copies the ledger response into the record created above. The Cmp08Id set
                // earlier is why each downloaded balance belongs to this form.
                CMP08Tool.ExtractCashItcBalanceDetail(txnResp.RespObj, dataITCCashBalance);
                ITCCashBalanceData.TxnOutcome = "Get / Download Cash Balance Details Data.";
                ITCCashBalanceData.RespObj = dataITCCashBalance;
            }
            else
            {
                ITCCashBalanceData.IsSuccess = false;
                ITCCashBalanceData.TxnOutcome = txnResp.TxnOutcome;
            }
            return ITCCashBalanceData;
        }
        #endregion GetITCBalance
        
        #region Submit CMP08
        /// <summary>
        /// The guards run in order: all return-status rows checked (CheckedFlag 1), FY licence
        /// available, status not "Return Filed", and the user's confirmation. Each early return
        /// comes before InProgress is set, so skipping the final reset leaves nothing busy.
        /// </summary>
        private async void btnFreezeCMP08_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When DataSourceReturnStatus is null, the comparison is null > 0, which is false,
                // so the freeze goes ahead.
                if (DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1).Count() > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then freeze.");
                    return;
                }

                if (Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion) == false)
                { return; }

                // This is a substring test, so any status text that contains "Return Filed" blocks
                // the freeze.
                if (ReturnStatus?.Contains("Return Filed") == true)
                {
                    MessageBox.Show("You can not Freeze the Return because your Return Status is " + ReturnStatus);
                    return;
                }

                MessageBoxResult result = MessageBox.Show("Do you want to Freeze return? once submitted, no modification will be allowed.", "Freeze Return", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;

                    TxnRespWithTransAndRefID txnResp = await FreezeCMP08Async(GstSession, FilingPeriod);

                    // A portal warning is shown as soon as it arrives, even when the freeze itself
                    // failed.
                    if (!(String.IsNullOrEmpty(txnResp.WarningMsg)))
                    {
                        MessageBox.Show(txnResp.WarningMsg, "GalreRen GST API - Warning from Portal", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }

                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                    // On success the return status is set to Submitted and a status row for this
                    // filing is added. The status data is saved first and the CMP08 data second,
                    // each with its own Begin/Completed events.
                    if (txnResp.IsSuccess)
                    {
                        SubmitCMP08Completed?.Invoke(this, txnResp);
                        ReturnStatus = "Submitted";
                        ReturnStatusModel rs = new ReturnStatusModel();
                        rs.ClientId = this.TaxPayerID;
                        rs.GSTIN = this.GSTIN;
                        rs.TransID = txnResp.TransactionID;
                        rs.FilingPeriod = this.FilingPeriod;
                        rs.FormName = "CMP08";
                        rs.RefID = txnResp.ReferenceID;
                        rs.TransID = GstSession.TxnID;
                        DataSourceReturnStatus?.Add(rs);
                        selectedTabIndex = 0;
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        //Save status of cmp08
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveCMP08Data();
                        SaveDataCompleted?.Invoke(sender, e);
                        // The outcome is shown again because the saves above may have written
                        // their own text to the progress panel.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Builds the submit request from GSTIN and DataSource.FilingPeriod and passes it to
        /// ProceedToFileGSTRAsync with form "CMP08", GstSession and LogUploadDownloadJson. Being
        /// virtual lets a subclass replace the freeze call.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> FreezeCMP08Async(APISession ApiSesssion, string ReturnPeriod)
        {
            SubmitGSTR req = new SubmitGSTR();
            req.gstin = GSTIN;
            req.ret_period = DataSource.FilingPeriod;
            ProgressPanel.progressText = "Communicating with server...";
            return await SharedAPI.ProceedToFileGSTRAsync<SubmitGSTR>(GstSession, "CMP08", FilingPeriod, req, LogUploadDownloadJson);
        }

        #endregion Submit CMP08

        #region TotalCalculation
        /// <summary>
        /// Does nothing while the form is loading or load events are suppressed. Otherwise it
        /// refreshes the tab weights and then the Table 3 totals.
        /// </summary>
        private void CallAllTotalEvent()
        {
            if (blnPreventLoadDataEvent == true || blnFormLoad == true)
            { return; }

            MarkSchedulesWithData();
            CalculateTotalForTable3();
        }

        /// <summary>
        /// First resets all four tabs to regular weight, then bolds each tab whose data is present,
        /// so a tab that has been cleared turns regular again. Errors are logged and leave whatever
        /// weights were already set.
        /// </summary>
        private void MarkSchedulesWithData()
        {
            try
            {
                TabTable3.FontWeight = FontWeights.Regular;
                Tabtable4.FontWeight = FontWeights.Regular;
                TabTaxPayment.FontWeight = FontWeights.Regular;
                TabTaxPaidDetails.FontWeight = FontWeights.Regular;

                // Table 3 stays regular only when all twelve listed amounts are zero or null. A
                // null Table3 object counts as all zeros.
                if ((Table3_AmountLiableToPayDetails?.OutSupplyTaxableValue ?? 0) == 0 && (Table3_AmountLiableToPayDetails?.OutSupplyCgst ?? 0) == 0 && (Table3_AmountLiableToPayDetails?.OutSupplySgst ?? 0) == 0
                    && (Table3_AmountLiableToPayDetails?.InSupplyTaxableValue ?? 0) == 0 && (Table3_AmountLiableToPayDetails?.InSupplyIgst ?? 0) == 0 && (Table3_AmountLiableToPayDetails?.InSupplyCgst ?? 0) == 0
                    && (Table3_AmountLiableToPayDetails?.InSupplySgst ?? 0) == 0 && (Table3_AmountLiableToPayDetails?.InSupplyCess ?? 0) == 0 && (Table3_AmountLiableToPayDetails?.InterestIgst ?? 0) == 0
                    && (Table3_AmountLiableToPayDetails?.InterestCgst ?? 0) == 0 && (Table3_AmountLiableToPayDetails?.InterestSgst ?? 0) == 0 && (Table3_AmountLiableToPayDetails?.InterestCess ?? 0) == 0)
                { }
                else
                { TabTable3.FontWeight = FontWeights.Bold; }

                // Table 4 is bold when any of its twenty reverse-charge, other reverse-charge,
                // interest or negative-liability amounts is non-zero.
                if ((Table4_TaxPayableAndPaidDetails?.ReverseChargeIgst ?? 0) != 0 || (Table4_TaxPayableAndPaidDetails?.ReverseChargeCgst ?? 0) != 0 || (Table4_TaxPayableAndPaidDetails?.ReverseChargeSgst ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.ReverseChargeCess ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.OtherReverseChargeIgst ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.OtherReverseChargeCgst ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.OtherReverseChargeSgst ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.OtherReverseChargeCess ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.InterestIgst ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.InterestCgst ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.InterestSgst ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.InterestCess ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.NegativeLiabilitiesReverseChargeIgst ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.NegativeLiabilitiesReverseChargeCgst ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.NegativeLiabilitiesReverseChargeSgst ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.NegativeLiabilitiesReverseChargeCess ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.NegativeLiabilitiesOtherReverseChargeIgst ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.NegativeLiabilitiesOtherReverseChargeCgst ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.NegativeLiabilitiesOtherReverseChargeSgst ?? 0) != 0
                    || (Table4_TaxPayableAndPaidDetails?.NegativeLiabilitiesOtherReverseChargeCess ?? 0) != 0)
                {
                    Tabtable4.FontWeight = FontWeights.Bold;
                }

                // A null DataSource or a null list counts as zero rows, which leaves the tab
                // regular.
                if ((DataSource?.TaxPayableAndOffsetDetails?.Count() ?? 0) > 0)
                {
                    TabTaxPayment.FontWeight = FontWeights.Bold;
                }

                if ((DataSource?.TaxPaidDetails?.Count() ?? 0) > 0)
                {
                    TabTaxPaidDetails.FontWeight = FontWeights.Bold;
                }

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// The signature matches a TextChanged handler, so it can be attached to text boxes and
        /// also called with no arguments. It checks blnFormLoad itself because those events bypass
        /// CallAllTotalEvent.
        /// </summary>
        private void CalculateTotalForTable3(object sender = null, TextChangedEventArgs e = null)
        {
            if (blnFormLoad == true)
            {
                return;
            }
            try
            {
                if (Table3_AmountLiableToPayDetails != null)
                {
                    // Each part is rounded to two decimals, with halves going away from zero,
                    // before summing. For example, outward 100.125 becomes 100.13, and adding
                    // inward 50 gives a total of 150.13.
                    Table3_AmountLiableToPayDetails.TotalTaxPayableTaxableValue = Math.Round(Table3_AmountLiableToPayDetails?.OutSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table3_AmountLiableToPayDetails?.InSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table3_AmountLiableToPayDetails?.OutServiceTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table3_AmountLiableToPayDetails?.OutEcomTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);
                    // The IGST and cess totals come only from the inward supply amounts. The CGST
                    // and SGST totals add the outward, inward and outward-service amounts.
                    Table3_AmountLiableToPayDetails.TotalTaxPayableIgst = Math.Round(Table3_AmountLiableToPayDetails?.InSupplyIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table3_AmountLiableToPayDetails.TotalTaxPayableCgst = Math.Round(Table3_AmountLiableToPayDetails?.OutSupplyCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table3_AmountLiableToPayDetails?.InSupplyCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table3_AmountLiableToPayDetails?.OutServiceSupplyCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table3_AmountLiableToPayDetails.TotalTaxPayableSgst = Math.Round(Table3_AmountLiableToPayDetails?.OutSupplySgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table3_AmountLiableToPayDetails?.InSupplySgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table3_AmountLiableToPayDetails?.OutServiceSupplySgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table3_AmountLiableToPayDetails.TotalTaxPayableCess = Math.Round(Table3_AmountLiableToPayDetails?.InSupplyCess ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex)
            {
                // A failed calculation is reported on the progress panel's database status line
                // and is not logged.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }

        }
        #endregion TotalCalculation
    }
}
