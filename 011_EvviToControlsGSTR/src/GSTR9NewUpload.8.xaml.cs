using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;
using static EvviTo.Core.Gstr9;
using MessageBox = System.Windows.MessageBox;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload : ApiUCBase
    {
        #region "Common Section"

        public async void LoadReturnStatusData()
        {
            try
            {
                if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                    return;
                Logger.Debug("Entered LoadReturnStatusData");
                // Builds the label from the abbreviated name of month 3 plus characters 2–5 of
                // FilingPeriod, so FilingPeriod is assumed to be at least six characters with the
                // year at index 2. For example, "032024" gives "Mar-2024" in an English culture. A
                // shorter value throws, and the catch logs the error.
                string strPeriod = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(3) + "-" + FilingPeriod.Substring(2, 4);
                ProgressPanel.progressText = "Loading .. " + strPeriod.ToString();
                InProgress = true;
                DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;
                DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();
                // Only GSTR9 rows for this client and period are loaded. The query is awaited on
                // the UI context, so DataSourceReturnStatus is replaced on the UI thread.
                var dsReturnStatus = await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR9").ToListAsync();
                var ds = new ObservableCollection<ReturnStatusModel>(dsReturnStatus);
                if (ds != null) DataSourceReturnStatus = ds;
                ProgressPanel.progressText = "";
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Sits outside the try so the busy state clears even when the load fails. The early
            // return before the try never sets it in the first place.
            InProgress = false;
        }
        private async void btnImportJson_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (GstSession != null && GstSession.AlreadyLicenseUser && !LicenseVersion)
                {
                    System.Windows.MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Fabrikam Support - 0000-0000000",FY));
                    return;
                }
                if (ReturnStatus != null && ReturnStatus.Contains("Return Filed"))
                {
                    MessageBox.Show("This action not allowed as your Return Status is " + (ReturnStatus ?? ""));
                    return;
                }
                System.Windows.Forms.OpenFileDialog dlgOpenDialog = new System.Windows.Forms.OpenFileDialog { Filter = "Json File(*.json) | *.json", Title = "Select GSTR-9 Json File For Import" };
                if (dlgOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
                // A file that is empty or holds only "null" deserializes to null. The two checks
                // below treat null as a GSTIN or period of "", so such a file is rejected unless
                // that value is also empty.
                GSTR9Json JGstr9 = JsonConvert.DeserializeObject<GSTR9Json>(File.ReadAllText(dlgOpenDialog.FileName), APITools.jsonSettings);
                if ((JGstr9 == null ? "" : JGstr9.gstin) != GSTIN)
                {
                    MessageBox.Show("GSTIN present in Json file not match with TaxPayer GSTIN.");
                    return;
                }
                if ((JGstr9 == null ? "" : JGstr9.fp) != FilingPeriod)
                {
                    MessageBox.Show("Filing Period present in Json file not match with TaxPayer Filing Period.");
                    return;
                }
                if (System.Windows.MessageBox.Show("This will delete the current data and import the data from json file that you want to import. Do you want to continue?", "Import Json File", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                {
                    return;
                }
                Gstr9 dsGetGstr9 = new Gstr9();
                dsGetGstr9.FilingPeriod = FilingPeriod;
                dsGetGstr9.GSTIN = GSTIN;
                dsGetGstr9.ViewMode = ViewMode;
                dsGetGstr9.ClientId = TaxPayerID;
                if (JGstr9 != null)
                {
                    // blnFormLoad is raised while the imported data replaces the current record.
                    // It is lowered again after the catch, so it resets even if the import throws.
                    blnFormLoad = true;
                    GSTR9Tools.ExtractDetailsFromJson(JGstr9, dsGetGstr9);
                    // Only one row, the first match for client, period and view mode, is marked
                    // for removal. The removal and the insert below are both committed by the
                    // single SaveGSTR9Data call.
                    var delEntity = await DatabaseContext.dbGstr9.Where(s => s.ClientId == TaxPayerID
                    && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode).FirstOrDefaultAsync();                  
                    DatabaseContext.dbGstr9.Remove(delEntity);

                    // Dependent objects are attached before the record becomes DataSource and
                    // before it is marked Added. Gstr9ID is read after the assignment so it
                    // reflects the imported record.
                    LoadDatasourceDependentObject(dsGetGstr9);
                    DataSource = dsGetGstr9;

                    Gstr9ID = DataSource.Gstr9Id;
                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                    SaveDataBegin?.Invoke(this, null);
                    await SaveGSTR9Data();
                    SaveDataCompleted?.Invoke(this, null);
                    System.Windows.MessageBox.Show("Imported Successfully");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            blnFormLoad = false;
            // Totals are recalculated on every exit path, including cancel, mismatch and error.
            CallAllTotalEvent();
        }
        private async void btnGenerateJson_Click(object sender, RoutedEventArgs e)
        {
            if (GstSession != null && GstSession.AlreadyLicenseUser && !LicenseVersion)
            {
                System.Windows.MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Fabrikam Support - 0000-0000000", FY));
                return ;
            }
            if(!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
            {
                System.Windows.MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Fabrikam Support - 0000-0000000", FY));
                return;
            }
            if (!LicenseVersion)
            {
                System.Windows.MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                if (MessageBox.Show("Do you want to Generate Json file for GSTR-9 for the selected schedule? Note: File will be generate only for those records for which are allowed in Upload as per schema (Auto Fill data which are not editable will not be written in json).", "Generate GSTR-9 Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR9Data();
                    SaveDataCompleted?.Invoke(sender, e);
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // GenerateGstr9Json reads _DataSource rather than DataSource, so the current
                    // record must be copied here after saving and before generating.
                    _DataSource = DataSource;
                    await GenerateGstr9Json();
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        public async Task GenerateGstr9Json()
        {

            try
            {
                bool IsSuccess = false;
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "GSTR-9 JSon Files (*.json)|*.json";
                SaveDialog.FilterIndex = 1;
                // The suggested file name is GSTIN_FilingPeriod. The dialog's filter supplies the
                // .json extension.
                SaveDialog.FileName = _DataSource.GSTIN + "_" + _DataSource.FilingPeriod;
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }

                GSTR9Json jGSTR9 = new GSTR9Json();
                StringBuilder strError = new StringBuilder();

                jGSTR9.gstin = _DataSource.GSTIN;
                jGSTR9.fp = _DataSource.FilingPeriod;
                ProgressPanel.progressText = "Checking and Generating for GSTR-9...";
                // Mapping to the JSON model runs on a worker thread so the UI stays responsive.
                // _DataSource must not be changed until this await completes.
                await Task.Run(() => GSTR9Tools.AssignDetailstoJson(_DataSource, jGSTR9));

                string payload = Newtonsoft.Json.JsonConvert.SerializeObject(jGSTR9, Newtonsoft.Json.Formatting.Indented, EvviTo.API.APITools.jsonSettings);
                IsSuccess = true;
                // A GSTR_9_Json folder is ensured under the application directory, but the file is
                // written to the path chosen in the save dialog.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9_Json"))
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_9_Json");
                File.WriteAllText(SaveDialog.FileName, payload);
                // strError is never appended to in this method, so the success message is the
                // branch that is reached.
                if (IsSuccess && strError.ToString() == "")
                    ProgressPanel.apiLastAction = "GSTR-9 Json Generated Successfully";
                else
                    ProgressPanel.apiLastAction = "GSTR-9 Json Generated Successfully except for schedule " + strError.ToString();

				// Validation runs on the exact payload that was written. The file stays on disk
				// even when the schema check fails.
				JSonValidatorResponse jResp = Shared.ValidateJson("GSTR9", payload);
                if (SchemaErrorList != null) SchemaErrorList.Clear();
                if (!jResp.Valid)
                {
                    MessageBox.Show("File Generated Successfully. But it is not valid as per Json Schema of GSTR-9. Please Check all details are given properly. Check Schema Validation Error Tab");
                    if (jResp.ErrorList != null)
                    {
                        SchemaErrorList = jResp.ErrorList;
                        ErrorList.ItemsSource = SchemaErrorList;
                        // Switches to the schema-error tab. Index 18 must stay in step with the
                        // tab order in the XAML.
                        selectedTabIndex = 18;
                    }
                }
                else
                {
                    // GenerateJsonCompleted is raised only when the payload passes schema
                    // validation.
                    GenerateJsonCompleted?.Invoke(this, new EventArgs());
                    MessageBox.Show("File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion


        #region "Get EVCOTP Authentication Section"
        private void OTPTimerTick(object sender, EventArgs e)
        {
            // SecondsElapsed counts down. The timer stops when it reaches zero, and the message
            // refers to a five-minute window.
            SecondsElapsed--;
            if (SecondsElapsed == 0)
            {
                ProgressPanel.apiLastAction = "Timer completed of 5 min. for Fetching forwarded OTP.";
                timOTP.Stop();
            }
            tSpan = TimeSpan.FromSeconds(SecondsElapsed);
            // Attempt to fetch OTP every N seconds while iterating through the Main Timer
            if (_Session.TryFetchOTPEverySeconds > 0 && !OTPFetchInProgress && (SecondsElapsed % _Session.TryFetchOTPEverySeconds) == 0)
            {
                OTPFetchInProgress = true;
                // Timer ticks may arrive off the UI thread, so the fetch is marshalled to the
                // Dispatcher before it touches bound properties.
                Dispatcher.BeginInvoke(new Action(() => CheckForOTPonCloud()));
            }
        }
        async void CheckForOTPonCloud()
        {
            ProgressPanel.progressText = String.Format("Querying for Forwarded OTP for TxnID {0}...", EvcOTPTxnID);
            ProgressPanel.inProgress = true;
            InProgress = true;
            FetchOTPAttempt++;
            var OTP = await GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
            // The && binds before the ||, so this succeeds when the fetched OTP has six characters
            // or when EVCOTP already holds six characters. In the second case EVCOTP is then
            // overwritten with the fetched value.
            if (!String.IsNullOrEmpty(OTP) && OTP.Length == 6 || (!String.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6))
            {
                ProgressPanel.apiLastAction = "OTP Fetched Successfully";
                timOTP.Stop();
                EVCOTP = OTP;
            }
            else
            {
                // OTPFetchInProgress is cleared only on failure, which lets the next interval
                // retry. On success it stays set, and the timer is stopped.
                OTPFetchInProgress = false;
                if (!String.IsNullOrEmpty(OTP))
                {
                    // A non-empty reply that is not a six-character OTP is treated as a JSON error
                    // body with error_cd and message.
                    RespErrPl errPL = JsonConvert.DeserializeObject<RespErrPl>(OTP);
                    ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + FetchOTPAttempt.ToString() + Environment.NewLine + errPL.error.error_cd + ":" + errPL.error.message;
                }
                else
                    ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server";
            }
            ProgressPanel.inProgress = false;
            InProgress = false;
        }
        #endregion

       
        #region "Get Cash  Balance Section"

        private async void btnGetBalance_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                System.Windows.MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                ProgressPanel.apiLastAction = "";
                InProgress = true;
                TxnRespWithObj<ItcCashBalanceDetails> txnResp = await GetItcCashBalanceDataAsync(GstSession, FilingPeriod);
                // TxnOutcome is shown even when the call fails, so the user sees the error text
                // returned by the ledger API.
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                if (txnResp.IsSuccess)
                {
                    GetITCCashBalanceCompleted?.Invoke(this, txnResp);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.RespObj != null)
                    {
                        // Values are copied field by field into the existing ItcCashBalDetails
                        // instance rather than replacing it. Any bindings to that instance
                        // therefore keep working.
                        ItcCashBalDetails.BalanceAsOnDate = txnResp.RespObj.BalanceAsOnDate;
                        ItcCashBalDetails.Cash_CessFee = txnResp.RespObj.Cash_CessFee;
                        ItcCashBalDetails.Cash_CessInterest = txnResp.RespObj.Cash_CessInterest;
                        ItcCashBalDetails.Cash_CessOther = txnResp.RespObj.Cash_CessOther;
                        ItcCashBalDetails.Cash_CessPenality = txnResp.RespObj.Cash_CessPenality;
                        ItcCashBalDetails.Cash_CessTax = txnResp.RespObj.Cash_CessTax;
                        ItcCashBalDetails.Cash_CessTotalBalance = txnResp.RespObj.Cash_CessTotalBalance;
                        ItcCashBalDetails.Cash_CgstFee = txnResp.RespObj.Cash_CgstFee;
                        ItcCashBalDetails.Cash_CgstInterest = txnResp.RespObj.Cash_CgstInterest;
                        ItcCashBalDetails.Cash_CgstOther = txnResp.RespObj.Cash_CgstOther;
                        ItcCashBalDetails.Cash_CgstPenality = txnResp.RespObj.Cash_CgstPenality;
                        ItcCashBalDetails.Cash_CgstTax = txnResp.RespObj.Cash_CgstTax;
                        ItcCashBalDetails.Cash_CgstTotalBalance = txnResp.RespObj.Cash_CgstTotalBalance;
                        ItcCashBalDetails.Cash_IgstFee = txnResp.RespObj.Cash_IgstFee;
                        ItcCashBalDetails.Cash_IgstInterest = txnResp.RespObj.Cash_IgstInterest;
                        ItcCashBalDetails.Cash_IgstOther = txnResp.RespObj.Cash_IgstOther;
                        ItcCashBalDetails.Cash_IgstPenality = txnResp.RespObj.Cash_IgstPenality;
                        ItcCashBalDetails.Cash_IgstTax = txnResp.RespObj.Cash_IgstTax;
                        ItcCashBalDetails.Cash_IgstTotalBalance = txnResp.RespObj.Cash_IgstTotalBalance;
                        ItcCashBalDetails.Cash_SgstFee = txnResp.RespObj.Cash_SgstFee;
                        ItcCashBalDetails.Cash_SgstInterest = txnResp.RespObj.Cash_SgstInterest;
                        ItcCashBalDetails.Cash_SgstOther = txnResp.RespObj.Cash_SgstOther;
                        ItcCashBalDetails.Cash_SgstPenality = txnResp.RespObj.Cash_SgstPenality;
                        ItcCashBalDetails.Cash_SgstTax = txnResp.RespObj.Cash_SgstTax;
                        ItcCashBalDetails.Cash_SgstTotalBalance = txnResp.RespObj.Cash_SgstTotalBalance;
                        ItcCashBalDetails.GSTIN = txnResp.RespObj.GSTIN;
                        ItcCashBalDetails.Gstr9Id = txnResp.RespObj.Gstr9Id;
                        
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
        /// Wraps the ledger call with the current record's Gstr9Id and GSTIN. The ReturnPeriod
        /// parameter is not used. The request sends FilingPeriod instead.
        /// </summary>
        public async Task<TxnRespWithObj<ItcCashBalanceDetails>> GetItcCashBalanceDataAsync(APISession ApiSession, string ReturnPeriod)
        {
            TxnRespWithObj<ItcCashBalanceDetails> ITCCashBalanceData = new TxnRespWithObj<ItcCashBalanceDetails> { IsSuccess = true, TxnOutcome = "" };
            ItcCashBalanceDetails dataITCCashBalance = new ItcCashBalanceDetails();
            // Reads DataSource directly, so a record must be loaded before Get Balance is used.
            // Otherwise this throws, and the caller's catch logs the error.
            dataITCCashBalance.Gstr9Id = DataSource.Gstr9Id;
            dataITCCashBalance.GSTIN = DataSource.GSTIN;

            ProgressPanel.progressText = "Requesting Cash  Balance Details Data...";
            var txnResp = await LedgerAPI.GetCashITCBalanceAsync(ApiSession, FilingPeriod);
            if (txnResp.IsSuccess)
            {
                // On success the detail is mapped into a new object that is tagged with this
                // return's Gstr9Id. On failure RespObj stays null and the API's outcome text is
                // passed through.
                GSTR9Tools.ExtractCashItcBalanceDetail(txnResp.RespObj, dataITCCashBalance);
                ITCCashBalanceData.TxnOutcome = "Get / Download Cash  Balance Details Data.";
                ITCCashBalanceData.RespObj = dataITCCashBalance;
            }
            else
            {
                ITCCashBalanceData.IsSuccess = false;
                ITCCashBalanceData.TxnOutcome = txnResp.TxnOutcome;
            }
            return ITCCashBalanceData;
        }

        #endregion
    }
}
