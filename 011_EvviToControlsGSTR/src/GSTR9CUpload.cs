/*
 * Backs a WPF control for the GSTR-9C form: it holds signatory, credential, licence and
 * return-status properties, saves the form and its status rows to two local database contexts, and
 * exchanges the form with the GST server. Upload saves the local form first, maps DataSource to
 * JSON, validates it against the "GSTR9C" schema and only then sends it; on success it adds a
 * status row and saves both stores again. Download fetches the summary, replaces the stored
 * "Download Data" row for the client and period, and installs the result as DataSource. Auto fill
 * copies server GSTR-9 records into DataSource without saving. Each long step toggles InProgress
 * and reports through ProgressPanel.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9C Upload Control.
    /// </summary>
    public partial class GSTR9CUpload : ApiUCBase
    {
        #region Regular Properties

        /// <summary>
        /// Fills SignID, AuthDesignation and AuthCityDistrict from the AuthSignatory entry whose
        /// Name equals the selected item's name. An index of -1 means nothing is selected, so the
        /// earlier values are kept. If no entry matches, all three become null through
        /// FirstOrDefault.
        /// </summary>
        private void PANFromName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboSignName.SelectedIndex == -1)
            {
                return;
            }

            // The three lookups run the same filter in the same order, so with duplicate names all
            // three fields come from the first matching entry.
            SignID = AuthSignatory.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.PAN).FirstOrDefault();
            AuthDesignation = AuthSignatory.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.Designation).FirstOrDefault();
            AuthCityDistrict = AuthSignatory.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.CityDistrict).FirstOrDefault();
        }
        #endregion

        #region Dependency Properties

        public string AuthPersonPAN
        {
            get => (string)GetValue(AuthPersonPANProperty);
            set => SetValue(AuthPersonPANProperty, value);
        }

        /// <summary>
        /// Copies the PAN into SignID only for the DSC and EVC sign types. For any other SignType
        /// the change leaves SignID as it was. SignID is also written by the name selection
        /// handler, and the later write wins.
        /// </summary>
        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9CUpload owner = (GSTR9CUpload)d;
            if (owner.SignType == "DSC" || owner.SignType == "EVC")
            {
                owner.SignID = owner.AuthPersonPAN;
            }
        }

        public string AuthPersonAadhaar
        {
            get => (string)GetValue(AuthPersonAadhaarProperty);
            set => SetValue(AuthPersonAadhaarProperty, value);
        }

        /// <summary>
        /// Copies the Aadhaar value into SignID only when SignType is exactly "ESign"; the
        /// comparison is case-sensitive.
        /// </summary>
        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9CUpload owner = (GSTR9CUpload)d;
            if (owner.SignType == "ESign")
            {
                owner.SignID = owner.AuthPersonAadhaar;
            }
        }

        public string GSTPortalUserName
        {
            get => (string)GetValue(GSTPortalUserNameProperty);
            set => SetValue(GSTPortalUserNameProperty, value);
        }

        public string GSTPortalPassword
        {
            get => (string)GetValue(GSTPortalPasswordProperty);
            set => SetValue(GSTPortalPasswordProperty, value);
        }

        public int selectedTabIndex
        {
            get => (int)GetValue(selectedTabIndexProperty);
            set => SetValue(selectedTabIndexProperty, value);
        }

        public Visibility ValidationTab
        {
            get => (Visibility)GetValue(ValidationTabProperty);
            set => SetValue(ValidationTabProperty, value);
        }

        public string ReturnStatus
        {
            get => (string)GetValue(ReturnStatusProperty);
            set => SetValue(ReturnStatusProperty, value);
        }

        /// <summary>
        /// Disables every schedule when the status text contains "Return Filed", anywhere in the
        /// string. Any other status, including a null one, enables them again. For example, the
        /// "Data Uploaded" status set after an upload enables them.
        /// </summary>
        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9CUpload owner = d as GSTR9CUpload;
            if (owner?.ReturnStatus?.Contains("Return Filed") ?? false)
            {
                owner.IsEnableAllSchedule = false;
            }
            else
            {
                owner.IsEnableAllSchedule = true;
            }
        }

        public bool LicenseVersion
        {
            get => (bool)GetValue(LicenseVersionProperty);
            set => SetValue(LicenseVersionProperty, value);
        }

        public string LicenseYear
        {
            get => (string)GetValue(LicenseYearProperty);
            set => SetValue(LicenseYearProperty, value);
        }

        /// <summary>
        /// Recomputes LicenseVersion from the new licence year, the control's FY and the current
        /// LicenseVersion value, which is passed in as well.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9CUpload owner = d as GSTR9CUpload;
            owner.LicenseVersion = Shared.CheckFYLicenseAvailable(owner.LicenseYear, owner.FY, owner.LicenseVersion);

        }

        /// <summary>
        /// Cleared after the return status rows have been committed; a failed status save leaves it
        /// unchanged.
        /// </summary>
        public bool IsFormDataChanged
        {
            get => (bool)GetValue(IsFormDataChangedProperty);
            set => SetValue(IsFormDataChangedProperty, value);
        }

        #endregion

        #region Events
        /// <summary>
        /// Hosts subscribe to these events. The Begin and Completed pairs below are raised around
        /// each local save, and the Completed event is raised even when the save inside logged an
        /// error.
        /// </summary>
        public event EventHandler SendWhatsApp;
        public event EventHandler SaveDataBegin;
        public event EventHandler SaveDataCompleted;
        public event EventHandler LoadDataBegin;
        public event EventHandler LoadDataCompleted;
        public event EventHandler FYChanged;
        public event EventHandler CheckReturnStatusCompleted;
        public event EventHandler SaveReturnStatusDataBegin;
        public event EventHandler SaveReturnStatusDataCompleted;
        public event EventHandler LoadReturnStatusDataBegin;
        public event EventHandler LoadReturnStatusDataCompleted;
        public event EventHandler ViewModeChanged;
        /// <summary>
        /// Carries the downloaded form after its ViewMode has been set to "Download Data" and
        /// before it replaces DataSource.
        /// </summary>
        public event EventHandler<TxnRespWithObj<Gstr9C>> DownloadDataCompleted;
        public event EventHandler LoadReturnAckNo;
        /// <summary>
        /// Raised only for a successful upload, before the status row is added and saved.
        /// </summary>
        public event EventHandler<TxnRespWithTransAndRefID> UploadDataCompleted;
        public event EventHandler<TxnRespWithRefAck> FileGstr9CCompleted;
        public event EventHandler<TxnRespWithTransAndRefID> SubmitGSTR9CCompleted;
        #endregion

        #region UserControl Events

        /// <summary>
        /// Save Return Status Data to Local Database.
        /// </summary>
        /// <returns></returns>
        public async Task SaveReturnStatusData()
        {
            // Declared outside the try block so that the transaction can be disposed after the
            // catch. If Commit was never reached, that disposal rolls back the delete and all the
            // rows added.
            DbContextTransaction tx = null;
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                tx = DatabaseReturnStatusContext.Database.BeginTransaction();
                // A set savingFilingPeriod takes precedence over FilingPeriod, so status rows can
                // be saved for a period other than the one on screen.
                string period = savingFilingPeriod ?? FilingPeriod;
                // Only GSTR9C rows for this client and period are selected; status rows for other
                // forms or periods are kept. The collection built here is never null, so the
                // delete and its save always run. With no matching rows they do nothing.
                var currentData = new ObservableCollection<ReturnStatusModel>(DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == period && s.FormName == "GSTR9C").ToList());
                if (currentData != null)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(currentData);
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }

                // Each in-memory status row is inserted again after the stored rows were deleted.
                // If DataSourceReturnStatus is null, the loop throws, the error is logged and
                // nothing is committed.
                foreach (var items in DataSourceReturnStatus)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.Add(items);

                    // Error details are added to their own set so that they are inserted with
                    // their parent row.
                    if (items.ReturnStatusErrorDetails != null)
                    {
                        foreach (var subitems in items.ReturnStatusErrorDetails)
                        {
                            DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(subitems);
                        }
                    }
                    // Changes are saved once per status row inside the transaction, so a failure
                    // part way through undoes the earlier rows and the delete above.
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }

                // With an empty DataSourceReturnStatus, committing here leaves the period with no
                // GSTR9C status rows.
                await DatabaseReturnStatusContext.SaveChangesAsync();
                tx.Commit();
                IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "GSTR9C Saved Return Status Data to Database.";
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception ex)
            {
                // The error is logged but not rethrown, so callers go on to their next step and
                // IsFormDataChanged stays true.
                Logger.DBError(ex, ProgressPanel);
            }
            tx?.Dispose();
            InProgress = false;
        }


        /// <summary>
        /// Save Data to Local Database.
        /// </summary>
        /// <returns></returns>
        public async Task SaveGSTR9CData()
        {
            // Saves whatever changes DatabaseContext is tracking, including edits to DataSource
            // and entities marked Added or Removed, with no explicit transaction.
            try
            {
                Logger.Debug("Entered SaveGSTR9CData");
                ProgressPanel.progressText = "Saving...";
                InProgress = true;

                // Yields for 100 ms before the save, giving the progress panel a chance to show
                // the new text.
                await Task.Delay(100);
                // Blank rows are removed before the save. btnSave_Click calls AddBlankRows after
                // both saves to put them back for editing.
                RemoveBlankRows();
                await DatabaseContext.SaveChangesAsync();

                ProgressPanel.dbLastAction = "Local: GSTR9C Saved to Database.";
                // The progress text is cleared only on success; after an error it still reads
                // "Saving...".
                ProgressPanel.progressText = "";

                Logger.Debug("Exited SaveGSTR9CData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Saves the status rows first and the form second, and wraps each save in its Begin and
        /// Completed events. Both saves handle their own errors, so this catch only sees exceptions
        /// from event handlers or AddBlankRows, which would otherwise escape an async void handler.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveReturnStatusDataBegin?.Invoke(sender, e);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(sender, e);
                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR9CData();
                SaveDataCompleted?.Invoke(sender, e);
                AddBlankRows(this);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion

        #region UI events

        /// <summary>
        /// Gives the API session the control's filing period once the control is loaded, and clears
        /// the form-load flag.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                GstSession.ReturnPeriod = FilingPeriod;
            }
            blnFormLoad = false;
        }

        /// <summary>
        /// UploadGstr-9C Click Event
        /// This function work when click on Upload GSTR-9C Button on UI
        /// 
        /// Call functions
        ///  Shared.CheckFYLicenseAvailable()
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnUpLoad_Click(object sender, RoutedEventArgs e)
        {
            // Two gates apply: the general licence flag, with a message, then the check for this
            // FY, which returns without a message of its own.
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {
                    return;
                }

                // Only a filed return blocks upload; unlike auto fill, a "Submitted" status does
                // not.
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    MessageBox.Show("You can not upload data now because your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                if (MessageBox.Show("Do you want to upload the data?", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The local save runs first so that the database holds the same DataSource
                    // that UplaodDataAsync is about to map and send.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR9CData();
                    SaveDataCompleted?.Invoke(sender, e);

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // On failure only the outcome text is shown; no status row is written.
                    TxnRespWithTransAndRefID txnResp = await UplaodDataAsync(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    await Task.Delay(50);

                    if (txnResp.IsSuccess)
                    {
                        UploadDataCompleted?.Invoke(this, txnResp);

                        // Setting the status runs ReturnStatusCallBack, which enables all
                        // schedules.
                        ReturnStatus = "Data Uploaded";
                        ReturnStatusModel model = new ReturnStatusModel();
                        model.ClientId = TaxPayerID;
                        model.GSTIN = GSTIN;
                        model.TransID = txnResp.TransactionID;
                        model.FilingPeriod = FilingPeriod;
                        model.FormName = "GSTR9C";
                        model.RefID = txnResp.ReferenceID;
                        // TransID is written twice; the session's TxnID set here is the value that
                        // is saved.
                        model.TransID = GstSession.TxnID;
                        // The new status row is only added to the in-memory collection, when there
                        // is one. SaveReturnStatusData below writes it to the database along with
                        // the rows already in DataSourceReturnStatus. With no collection the row
                        // is dropped, the status save fails and leaves the stored rows unchanged,
                        // and only the data save takes effect.
                        DataSourceReturnStatus?.Add(model);

                        // Switches back to the first tab, away from the schema error tab that a
                        // failed validation may have selected.
                        selectedTabIndex = 0;

                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR9CData();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Also reached when the user answers No. The early returns above leave before
            // InProgress was ever set.
            InProgress = false;
        }

        /// <summary>
        /// Downloads the GSTR-9C summary from the GST server and stores it in the local database.
        /// This method calls
        /// <name>GetGstr9CSummaryDataAsync</name>
        /// and finally
        /// <name>SaveGSTR9CData</name>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnDownLoad_Click(object sender, RoutedEventArgs e)
        {
            // Same two licence gates as upload. Download is not blocked by the return status.
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {
                    return;
                }
                ProgressPanel.apiLastAction = "";
                InProgress = true;//'Progress bar' is shown to the user when the btnDownload button event is triggered
                // A failed request leaves RespObj null, so only the outcome text is shown.
                TxnRespWithObj<Gstr9C> txnResp = await GetGstr9CSummaryDataAsync(GstSession, GSTIN, FilingPeriod);
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                if (txnResp.IsSuccess)
                {
                    txnResp.RespObj.ViewMode = "Download Data";
                    DownloadDataCompleted?.Invoke(this, txnResp);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.RespObj != null)
                    {
                        // Only the first stored row for this client and period with ViewMode
                        // "Download Data" is removed. The removal waits in the context until
                        // SaveGSTR9CData runs, so the old row and its replacement are saved
                        // together.
                        var DownlodadedData = DatabaseContext.dbGstr9c.Where(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == "Download Data").FirstOrDefault();
                        if (DownlodadedData != null)
                        {
                            DatabaseContext.dbGstr9c.Remove(DownlodadedData);
                        }
                        // Held true while the downloaded form replaces DataSource, and reset at
                        // the end of the method on every path.
                        blnFormLoad = true;
                        #region For checking null and if so assigning to something indicative or empty

                        // Each missing child list is replaced with an empty collection, so
                        // DataSource and LoadDatasourceDependentObject get empty lists instead of
                        // nulls.
                        if (txnResp.RespObj.CertPartB1Qualifications == null)
                        {
                            txnResp.RespObj.CertPartB1Qualifications = new ObservableCollection<Gstr9C.QualificationPartB1>();
                        }
                        if (txnResp.RespObj.CertPartB2Qualifications == null)
                        {
                            txnResp.RespObj.CertPartB2Qualifications = new ObservableCollection<Gstr9C.QualificationPartB2>();
                        }
                        if (txnResp.RespObj.Table6_ReasonsForReconciled == null)
                        {
                            txnResp.RespObj.Table6_ReasonsForReconciled = new ObservableCollection<Gstr9C.Table6ReasonsForReconcile>();
                        }
                        if (txnResp.RespObj.Table8_ReasonsForReconciled == null)
                        {
                            txnResp.RespObj.Table8_ReasonsForReconciled = new ObservableCollection<Gstr9C.Table8ReasonsForReconcile>();
                        }
                        if (txnResp.RespObj.Table10_ReasonsForReconciled == null)
                        {
                            txnResp.RespObj.Table10_ReasonsForReconciled = new ObservableCollection<Gstr9C.Table10ReasonsForReconcile>();
                        }
                        if (txnResp.RespObj.Table13_ReasonsForReconciled == null)
                        {
                            txnResp.RespObj.Table13_ReasonsForReconciled = new ObservableCollection<Gstr9C.Table13ReasonsForReconcile>();
                        }
                        if (txnResp.RespObj.Table15_ReasonsForReconciled == null)
                        {
                            txnResp.RespObj.Table15_ReasonsForReconciled = new ObservableCollection<Gstr9C.Table15ReasonsForReconcile>();
                        }
                        if (txnResp.RespObj.DocumentUploadDetails == null)
                        {
                            txnResp.RespObj.DocumentUploadDetails = new ObservableCollection<Gstr9C.DocumentUpload>();
                        }

                        #endregion

                        DataSource = txnResp.RespObj;
                        // An IsAuditor value of "N" shows certification part B2. Any other value,
                        // including null, shows part B1.
                        if ((DataSource?.IsAuditor ?? "") == "N")
                        {
                            docPartB2.Visibility = Visibility.Visible;
                            docPartB1.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            docPartB2.Visibility = Visibility.Collapsed;
                            docPartB1.Visibility = Visibility.Visible;
                        }


                        // Marking the new form Added makes the next save insert it as a new row
                        // alongside the delete of the old one.
                        DatabaseContext.Entry(DataSource).State = System.Data.Entity.EntityState.Added;

                        SaveDataBegin?.Invoke(this, null);
                        await SaveGSTR9CData();
                        SaveDataCompleted?.Invoke(this, null);

                        LoadDatasourceDependentObject(txnResp.RespObj);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged here. The flag reset, totals recalculation and progress
                // reset below still run.
                Logger.Error(ex);
            }
            blnFormLoad = false;
            CallAllTotalEvent();
            InProgress = false;
        }

        /// <summary>
        /// AutoFillGSTR-9C Click Event
        /// This function work when click on Auto Fill GSTR-9C Button on UI
        /// 
        /// Call Functions
        ///  await GetGstr9RecordsForGstr9CAsync(GstSession, GSTIN, FilingPeriod);
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnAutoFillGSTR9C_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            // Auto fill is blocked once the status contains either "Return Filed" or "Submitted".
            if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
            {
                MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                return;
            }

            try
            {
                // Only a No answer stops here; the dialog offers only Yes and No.
                if (MessageBox.Show("Continue with GSTR-9 Records for GSTR-9C Data from GST Server?",
                                  "Auto Fill GSTR-9 Records for GSTR-9C", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }
                ProgressPanel.apiLastAction = "";
                InProgress = true;
                // The server records are merged into the current DataSource but not saved; the
                // user must save them afterwards.
                TxnResp txnAutofilResp = await GetGstr9RecordsForGstr9CAsync(GstSession, GSTIN, FilingPeriod);
                ProgressPanel.apiLastAction = txnAutofilResp.TxnOutcome;
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
            // Totals are recalculated on every path, including a failed request, so the totals
            // reflect whatever DataSource now holds.
            blnFormLoad = false;
            CallAllTotalEvent();
        }
        #endregion

        #region API Methods

        /// <summary>
        /// Maps DataSource into the upload JSON, serializes it with the double-format settings and
        /// validates the text against the "GSTR9C" schema. Only valid data reaches SaveGstr9CAsync.
        /// A schema failure returns an error response that names the validation tab.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            GSTR9CJson GSTR9CJsonObj = new GSTR9CJson();

            try
            {
                // If mapping the form into the JSON object throws, the error is logged and the
                // partly filled object is not validated or sent.
                GSTR9CTools.AssignDetailstoJson(DataSource, GSTR9CJsonObj, false);
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - " + ex.Message };
            }
            DoubleFormatConverter dc = new DoubleFormatConverter();
            // This serialized text is used only for schema validation and the optional log file;
            // the API call below is given the JSON object itself.
            string jsonString = JsonConvert.SerializeObject(GSTR9CJsonObj, Formatting.Indented, APITools.jsonSettingsWithDoubleConverter);

            ProgressPanel.progressText = "Validation Json with Schema...";
            var jsonValidator = Shared.ValidateJson("GSTR9C", jsonString);
            // Errors from an earlier attempt are cleared before the new result is known, so a
            // valid upload leaves the list empty.
            if (SchemaErrorList != null)
            { SchemaErrorList.Clear(); }
            if (!jsonValidator.Valid)
            {
                if (LogUploadDownloadJson)
                {
                    if (!Directory.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "GSTR9C_Json"))
                    {
                        Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory + "GSTR9C_Json");
                    }
                    // Invalid JSON is kept for inspection under the application folder, named
                    // GSTIN_period_ddMMyyyy_hhmmss.json, with a 12-hour clock in the time part.
                    File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + "GSTR9C_Json\\" + GSTIN + "_" + FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", jsonString);
                }
                // When the validator gives no error list, the tab is not shown, but the upload is
                // still refused.
                if (jsonValidator.ErrorList != null)
                {
                    ValidationTab = Visibility.Visible;
                    SchemaErrorList = jsonValidator.ErrorList;
                    // Tab index 13 is taken here as the schema error tab that ValidationTab makes
                    // visible.
                    selectedTabIndex = 13;
                    ErrorList.ItemsSource = SchemaErrorList;
                }

                return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error." };
            }
            else
            {
                // Hidden rather than Collapsed, so the validation tab's space is kept when it is
                // not shown.
                ValidationTab = Visibility.Hidden;
            }
            ProgressPanel.progressText = "Communicating with server...";
            return await GSTR9CAPI.SaveGstr9CAsync(GstSession, FilingPeriod, GSTR9CJsonObj, LogUploadDownloadJson);
        }

        /// <summary>
        /// Requests the GSTR-9 records with action "RECDS" and writes them into the current
        /// DataSource. The result starts as failed with empty outcome text. A server failure passes
        /// on the server's outcome text, while an exception keeps the empty text and is logged.
        /// </summary>
        public async Task<TxnResp> GetGstr9RecordsForGstr9CAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            TxnResp txnAutofilResp = new TxnResp { IsSuccess = false, TxnOutcome = "" };
            try
            {
                ProgressPanel.progressText = "Requesting  Data...";
                var txnGetGstr9RecordsResp = await GSTR9CAPI.GetGstr9RecordsForGstr9CAsync(ApiSession, "RECDS", "Get 9 Records for 9C", GSTIN, ReturnPeriod, LogUploadDownloadJson);
                if (txnGetGstr9RecordsResp.IsSuccess)
                {
                    // This mapping is the only change; nothing here marks entities or saves the
                    // context.
                    GSTR9CTools.ExtractGstr9ToGstr9CJsonData(txnGetGstr9RecordsResp.RespObj, DataSource);

                    txnAutofilResp.IsSuccess = true;
                    txnAutofilResp.TxnOutcome = "Get 9 Records for 9C Successful.";
                }
                else
                {
                    txnAutofilResp.TxnOutcome = txnGetGstr9RecordsResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            return txnAutofilResp;
        }

        /// <summary>
        /// Builds a new Gstr9C keyed by period, GSTIN, client and the current ViewMode, then fills
        /// it from the "RETSUM" summary. RespObj is set only on success, so callers must check
        /// IsSuccess before using it. An exception is logged and returns the failed response with
        /// empty outcome text.
        /// </summary>
        public async Task<TxnRespWithObj<Gstr9C>> GetGstr9CSummaryDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            TxnRespWithObj<Gstr9C> allTxnResp = new TxnRespWithObj<Gstr9C> { IsSuccess = false, TxnOutcome = "" };
            try
            {
                Gstr9C dsGetGstr9C = new Gstr9C();
                dsGetGstr9C.FilingPeriod = ReturnPeriod;
                dsGetGstr9C.GSTIN = GSTIN;
                dsGetGstr9C.ClientId = TaxPayerID;
                // The current ViewMode is copied here, but btnDownLoad_Click overwrites it with
                // "Download Data" before storing the form.
                dsGetGstr9C.ViewMode = ViewMode;
                ProgressPanel.progressText = "Requesting  Data...";
                var txnGetGstr9CResp = await GSTR9CAPI.GetGstr9CDataScheduleAsync(ApiSession, "RETSUM", "Get Summary for GSTR-9C", GSTIN, ReturnPeriod, LogUploadDownloadJson);
                if (txnGetGstr9CResp.IsSuccess)
                {
                    GSTR9CTools.ExtractDetailsFromJson(txnGetGstr9CResp.RespObj, dsGetGstr9C);
                    allTxnResp.IsSuccess = true;
                    allTxnResp.RespObj = dsGetGstr9C;
                    allTxnResp.TxnOutcome = "Get Summary for GSTR-9C Successful.";
                }
                else
                {
                    allTxnResp.TxnOutcome = txnGetGstr9CResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            return allTxnResp;
        }
        #endregion
    }
}
