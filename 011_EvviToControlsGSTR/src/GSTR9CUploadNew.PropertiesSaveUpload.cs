using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Controls.Common;
using Newtonsoft;
using Newtonsoft.Json;
using EvviTo.JsonModels;
using System.Data;
using System.Data.Entity;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.Security.Cryptography;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// GSTR-9C upload form: saves, uploads, downloads and auto fills GSTR-9C data.
    /// </summary>
    public partial class GSTR9CUploadNew : ApiUCBase
    {
        /// <summary>
        /// Context holding the master data.
        /// </summary>
        public MasterContext MasterDBContext
        {
            get { return (MasterContext)GetValue(MasterDBContextProperty); }
            set { SetValue(MasterDBContextProperty, value); }
        }

        /// <summary>
        /// Context holding the saved return status records.
        /// </summary>
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty); }
            set { SetValue(DatabaseReturnStatusContextProperty, value); }
        }

        /// <summary>
        /// Replacing the return status context reloads the saved records at once. The Begin and
        /// Completed events surround the load, so handlers can show and hide progress around it.
        /// </summary>
        private static void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var objectReference = (GSTR9CUploadNew)d;
            objectReference.LoadReturnStatusDataBegin?.Invoke(objectReference, new System.EventArgs());
            objectReference.LoadReturnStatusData();
            objectReference.LoadReturnStatusDataCompleted?.Invoke(objectReference, new System.EventArgs());
        }

        public Gstr9C DataSource
        {
            get { return (Gstr9C)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// blnPreventLoadDataEvent is raised only while ViewMode is copied from the new data
        /// source. Handlers that check it can then skip reloading data during this assignment. A
        /// null data source leaves ViewMode unchanged.
        /// </summary>
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var objectReference = (GSTR9CUploadNew)d;
            objectReference.blnPreventLoadDataEvent = true;

            if (e.NewValue != null)
            {
                objectReference.ViewMode = ((Gstr9C)e.NewValue).ViewMode;
            }

            objectReference.blnPreventLoadDataEvent = false;
        }

        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus
        {
            get { return (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); }
            set { SetValue(DataSourceReturnStatusProperty, value); }
        }

        /// Contains the Return Status Error Data
        public ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails
        {
            get { return (ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)GetValue(GstrErrorDetailsProperty); }
            set { SetValue(GstrErrorDetailsProperty, value); }
        }

        /// <summary>
        /// When true, the generated json is written to the GSTR9C_Json folder and the API calls log their json.
        /// </summary>
        public Boolean LogUploadDownloadJson
        {
            get { return (bool)GetValue(LogUploadDownloadJsonProperty); }
            set { SetValue(LogUploadDownloadJsonProperty, value); }
        }

        /// <summary>
        /// Enables (true) or disables (false) controls based on the return status.
        /// </summary>
        public Boolean IsEnableAllSchedule
        {
            get { return (bool)GetValue(IsEnableAllScheduleProperty); }
            set { SetValue(IsEnableAllScheduleProperty, value); }
        }

        /// <summary>
        /// Sign type; selects whether the PAN (DSC, EVC) or the Aadhaar no (ESign) is used as sign id.
        /// </summary>
        public string SignType
        {
            get { return (string)GetValue(SignTypeProperty); }
            set { SetValue(SignTypeProperty, value); }
        }

        /// <summary>
        /// Setting the same sign type again returns early, so an id the user already changed is not
        /// overwritten. Any value other than ESIGN or EVC, including null, is treated like DSC and
        /// uses the PAN.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var objectReference = (GSTR9CUploadNew)d;
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
            {
                return;
            }

            // ToUpper makes this switch ignore case, so "ESign", "esign" and "ESIGN" all select
            // the Aadhaar no.
            switch (objectReference.SignType?.ToUpper())
            {
                case "ESIGN":
                    objectReference.signIDDesc = "Auth. Person Aadhar No.";
                    objectReference.SignID = objectReference.AuthPersonAadhaar;
                    break;
                case "EVC":
                    objectReference.signIDDesc = "Auth. Person PAN";
                    objectReference.SignID = objectReference.AuthPersonPAN;
                    break;
                default:
                    objectReference.signIDDesc = "Auth. Person PAN";
                    objectReference.SignID = objectReference.AuthPersonPAN;
                    break;
            }
        }

        /// <summary>
        /// Authorised signatories; selecting one sets SignID, AuthDesignation and AuthCityDistrict.
        /// </summary>
        public ObservableCollection<ListAuthPersonItem> AuthSignatory
        {
            get { return (ObservableCollection<ListAuthPersonItem>)GetValue(AuthSignatoryProperty); }
            set { SetValue(AuthSignatoryProperty, value); }
        }

        // Values of the selected signatory
        private string SignID
        {
            get { return (string)GetValue(SignIDProperty); }
            set { SetValue(SignIDProperty, value); }
        }

        private string AuthDesignation
        {
            get { return (string)GetValue(AuthDesignationProperty); }
            set { SetValue(AuthDesignationProperty, value); }
        }

        private string AuthCityDistrict
        {
            get { return (string)GetValue(AuthCityDistrictProperty); }
            set { SetValue(AuthCityDistrictProperty, value); }
        }

        // EVC OTP 
        private string EVCOTP
        {
            get { return (string)GetValue(EVCOTPProperty); }
            set { SetValue(EVCOTPProperty, value); }
        }

        /// <summary>
        /// Branch name.
        /// </summary>
        public string BranchName
        {
            get { return (string)GetValue(BranchNameProperty); }
            set { SetValue(BranchNameProperty, value); }
        }

        /// <summary>
        /// Name of the signatory.
        /// </summary>
        public string AuthPersonName
        {
            get { return (string)GetValue(AuthPersonNameProperty); }
            set { SetValue(AuthPersonNameProperty, value); }
        }

        // AuthPersonName value
        private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var objectReference = (GSTR9CUploadNew)d;
            objectReference.cboSignName.SelectedValue = objectReference.SignID;
        }

        /// <summary>
        /// When the authorised signatory name changes, the PAN, designation and city/district are taken from the selected signatory.
        /// </summary>
        /// <param name="sender">Object reference in the form cboSignName.</param>
        /// <param name="e">Arguments of the SelectionChanged event.</param>
        private void PANFromName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when the list is cleared or nothing is chosen. The previous
            // SignID, designation and city/district are then kept.
            if (cboSignName.SelectedIndex == -1)
            {
                return;
            }

            // The first signatory with the same name supplies each value. If two signatories share
            // a name, the later one can never be selected this way.
            SignID = (from x in AuthSignatory
                      where x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name
                      select x.PAN)
                       .FirstOrDefault();

            AuthDesignation = (from x in AuthSignatory
                               where x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name
                               select x.Designation)
                           .FirstOrDefault();

            AuthCityDistrict = (from x in AuthSignatory
                                where x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name
                                select x.CityDistrict)
                           .FirstOrDefault();
        }

        /// <summary>
        /// PAN of the authorised person, used as sign id for DSC and EVC.
        /// </summary>
        public string AuthPersonPAN
        {
            get { return (string)GetValue(AuthPersonPANProperty); }
            set { SetValue(AuthPersonPANProperty, value); }
        }

        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var objectReference = (GSTR9CUploadNew)d;
            // A new PAN replaces SignID only while the sign type is exactly "DSC" or "EVC". This
            // comparison is case sensitive, unlike the switch in SignTypeCallBack.
            if (objectReference.SignType == "DSC" || objectReference.SignType == "EVC")
            {
                objectReference.SignID = objectReference.AuthPersonPAN;
            }
        }

        /// <summary>
        /// Aadhaar no of the authorised person, used as sign id for ESign.
        /// </summary>
        public string AuthPersonAadhaar
        {
            get { return (string)GetValue(AuthPersonAadhaarProperty); }
            set { SetValue(AuthPersonAadhaarProperty, value); }
        }

        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var objectReference = (GSTR9CUploadNew)d;
            // A new Aadhaar no replaces SignID only while the sign type is exactly "ESign".
            if (objectReference.SignType == "ESign")
            {
                objectReference.SignID = objectReference.AuthPersonAadhaar;
            }
        }

        /// <summary>
        /// GST portal user name.
        /// </summary>
        public string GSTPortalUserName
        {
            get { return (string)GetValue(GSTPortalUserNameProperty); }
            set { SetValue(GSTPortalUserNameProperty, value); }
        }

        /// <summary>
        /// GST portal password.
        /// </summary>
        public string GSTPortalPassword
        {
            get { return (string)GetValue(GSTPortalPasswordProperty); }
            set { SetValue(GSTPortalPasswordProperty, value); }
        }

        /// <summary>
        /// Dynamically used to set/bind the tab value.
        /// </summary>
        public int selectedTabIndex
        {
            get { return (int)GetValue(selectedTabIndexProperty); }
            set { SetValue(selectedTabIndexProperty, value); }
        }

        /// <summary>
        /// Visibility of the schema validation tab; shown when the generated json fails the schema validation.
        /// </summary>
        public Visibility ValidationTab
        {
            get { return (Visibility)GetValue(ValidationTabProperty); }
            set { SetValue(ValidationTabProperty, value); }
        }

        /// <summary>
        /// Return status of the filing period.
        /// </summary>
        public string ReturnStatus
        {
            get { return (string)GetValue(ReturnStatusProperty); }
            set { SetValue(ReturnStatusProperty, value); }
        }

        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var objectReference = (GSTR9CUploadNew)d;
            // Any status containing "Return Filed" disables the schedules. Every other status,
            // including null or empty, enables them.
            if (objectReference?.ReturnStatus?.Contains("Return Filed") ?? false)
            {
                objectReference.IsEnableAllSchedule = false;
                return;
            }

            objectReference.IsEnableAllSchedule = true;
        }

        /// <summary>
        /// License Version
        /// </summary>
        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }

        /// <summary>
        /// License Year
        /// </summary>
        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }

        /// <summary>
        /// License Year 
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var objectReference = (GSTR9CUploadNew)d;
            // The licence flag is recomputed for the financial year each time LicenseYear changes.
            // The current flag value is passed in and fed back into the result.
            objectReference.LicenseVersion = Shared.CheckFYLicenseAvailable(objectReference.LicenseYear, objectReference.FY, objectReference.LicenseVersion);
        }


        /// <summary>
        /// Set to 'true' when the form data has changed; reset after saving.
        /// </summary>
        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }

        /// <summary>
        /// When the User Clicks the Whatsapp Button
        /// </summary>
        public event EventHandler SendWhatsApp;

        /// <summary>
        /// Invoked when the form starts to save the data to DB
        /// </summary>
        public event EventHandler SaveDataBegin;
        /// <summary>
        /// Invoked when the form completes saving the data to DB
        /// </summary>
        public event EventHandler SaveDataCompleted;
        /// <summary>
        /// Invoked when the form starts to load the records from DB.
        /// </summary>
        public event EventHandler LoadDataBegin;
        /// <summary>
        /// Invoked when the form completed loading the records from DB 
        /// </summary>
        public event EventHandler LoadDataCompleted;
        /// <summary>
        /// Invoked when the Financial Year changes in the user control
        /// </summary>
        public event EventHandler FYChanged;
        /// <summary>
        /// Invoked when the Check Return Status has been completed
        /// </summary>
        public event EventHandler CheckReturnStatusCompleted;
        /// <summary>
        /// Invoked when the return status starts to be saved
        /// </summary>
        public event EventHandler SaveReturnStatusDataBegin;
        /// <summary>
        /// Invoked when the return status has been saved
        /// </summary>
        public event EventHandler SaveReturnStatusDataCompleted;
        /// <summary>
        /// Event raised when the return status begins its load
        /// </summary>
        public event EventHandler LoadReturnStatusDataBegin;
        /// <summary>
        /// Event raised when the return status load is completed
        /// </summary>
        public event EventHandler LoadReturnStatusDataCompleted;
        /// <summary>
        /// Invoked when the view mode changes
        /// </summary>
        public event EventHandler ViewModeChanged;
        /// <summary>
        /// Download Data Completed
        /// </summary>
        public event EventHandler DownloadDataCompleted;
        /// <summary>
        /// Get ITC Cash Balance Completed
        /// </summary>
        public event EventHandler GetITCCashBalanceCompleted;
        /// <summary>
        /// Load ack no of the return status
        /// </summary>
        public event EventHandler LoadReturnAckNo;
        /// <summary>
        /// Upload Data Completed
        /// </summary>
        public event EventHandler UploadDataCompleted;
        /// <summary>
        /// After the File GSTR-9C API call has been completed
        /// </summary>
        public event EventHandler FileGstr9CCompleted;
        /// <summary>
        /// After the Submit GSTR-9C API call has been completed
        /// </summary>
        public event EventHandler SubmitGSTR9CCompleted;
        /// <summary>
        /// Auto fill has been completed
        /// </summary>
        public event EventHandler AutoFillCompleted;

        /// <summary>
        /// Save the Return Status Data
        /// Replaces the saved return status records and their error details.
        /// </summary>
        public async Task SaveReturnStatusData()
        {
            DbContextTransaction tx = null;
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                tx = DatabaseReturnStatusContext.Database.BeginTransaction();
                // Only the GSTR9C records of this client and filing period are selected. Records
                // of other forms or periods in the same table are left as they are.
                string period = savingFilingPeriod ?? FilingPeriod;
                ObservableCollection<ReturnStatusModel> dbFilledFormDetail = new ObservableCollection<ReturnStatusModel>(DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == period && s.FormName == "GSTR9C").ToList());
                if (dbFilledFormDetail != null)
                {
                    // The saved records are deleted inside the transaction before
                    // DataSourceReturnStatus is written back, so a failure after this point undoes
                    // the delete and the saved return status stays as it was.
                    DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(dbFilledFormDetail);
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }

                // Each return status is added together with its error details and saved on its
                // own. A failure part way through undoes the records already saved and skips the
                // rest, because the catch below ends the loop.
                foreach (ReturnStatusModel returnStatus in DataSourceReturnStatus)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.Add(returnStatus);
                    if (returnStatus.ReturnStatusErrorDetails != null)
                    {
                        foreach (ReturnStatusModel.ReturnStatusErrorDetail ret in returnStatus.ReturnStatusErrorDetails)
                        {
                            DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(ret);
                        } 
                    }

                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }

                // This final commit also persists anything still pending in the context when
                // DataSourceReturnStatus is empty and the loop never ran.
                await DatabaseReturnStatusContext.SaveChangesAsync();
                tx.Commit();
                // IsFormDataChanged is cleared only when every step above succeeds. On an
                // exception the flag keeps its value, so the form still shows unsaved changes.
                IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "GSTR9C Saved Return Status Data to Database.";
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            tx?.Dispose();

            InProgress = false;
        }

        /// <summary>
        /// Saves the return status and the data to database
        /// Save is the manual mode, whereas upload button will auto save the data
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

        /// <summary>
        /// Saves the GSTR-9C Data to database
        /// </summary>
        public async Task SaveGSTR9CData()
        {
            try
            {
                Logger.Debug("Entered SaveGSTR9CData");
                ProgressPanel.progressText = "Saving...";
                InProgress = true;
                // The short delay lets the progress text and busy state show before the save
                // starts.
                await Task.Delay(100);
                // Blank grid rows are removed before committing, so they are not stored.
                // btnSave_Click adds them back afterwards for editing.
                RemoveBlankRows();
                await DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Local: GSTR9C Saved to Database.";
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
        /// Sets the filing period as return period of the session.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            // The session return period follows the filing period of this form, so API calls are
            // made for this period.
            if (GstSession != null)
            {
                GstSession.ReturnPeriod = FilingPeriod;
            }

            blnFormLoad = false;
        }

        /// <summary>
        /// Uploads the GSTR-9C to the Server. 
        /// Before upload this function will save the local copy to the Local DB, from where the upload
        /// work will be performed.
        /// </summary>
        private async void btnUpLoad_Click(object sender, RoutedEventArgs e)
        {
            // Both checks run before any save or API call. With no licence for the FY, nothing is
            // written to the database.
            if (LicenseVersion == false)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }

            try
            {
                // License Checking Condition
                if (Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion) == false)
                {
                    return;
                }

                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    MessageBox.Show("You can not upload data now because your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                // Ask for permission to upload the data to GSTN Server
                if (MessageBox.Show("Do you want to upload the data?", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    SaveDataBegin?.Invoke(sender, e);
                    // The form data is saved before upload, so the upload and the local database
                    // hold the same data.
                    await SaveGSTR9CData();
                    SaveDataCompleted?.Invoke(sender, e);

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;

                    // A failed upload, including failed schema validation, changes no return
                    // status and saves no status record. Only the outcome text is shown.
                    TxnRespWithTransAndRefID txnResp = await UplaodDataAsync(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                    await Task.Delay(50);
                    if (txnResp.IsSuccess)
                    {
                        UploadDataCompleted?.Invoke(this, txnResp);
                        ReturnStatus = "Data Uploaded";

                        // The new status record keeps the reference id from the response and the
                        // transaction id of the session. Check Return Status later needs both to
                        // query the portal.
                        ReturnStatusModel returnStatus = new ReturnStatusModel()
                        {
                            ClientId = TaxPayerID,
                            GSTIN = GSTIN,
                            FilingPeriod = FilingPeriod,
                            FormName = "GSTR9C",
                            RefID = txnResp.ReferenceID,
                            TransID = GstSession.TxnID
                        };

                        DataSourceReturnStatus?.Add(returnStatus);
                        selectedTabIndex = 0;

                        // The new return status is saved before the data and before Check Return
                        // Status runs, so that check already finds the reference id in the
                        // database. This needs a loaded DataSourceReturnStatus: without one the
                        // record is not added, the status save fails and leaves the stored rows
                        // unchanged, and the check does not find the reference id.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR9CData();
                        SaveDataCompleted?.Invoke(sender, e);

                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        btnCheckReturnStatus_Click(sender, e);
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
        /// Downloads the GSTR-9C summary from the server.
        /// Json Data will be Parsed and Saved to Database.
        /// </summary>
        private async void btnDownLoad_Click(object sender, RoutedEventArgs e)
        {
            if (LicenseVersion == false)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }

            try
            {
                // License Checking Condition
                if (Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion) == false)
                {
                    return;
                }

                ProgressPanel.apiLastAction = "";
                InProgress = true;

                TxnRespWithObj<Gstr9C> txnResp = await GetGstr9CSummaryDataAsync(GstSession, GSTIN, FilingPeriod);
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                if (txnResp.IsSuccess)
                {
                    txnResp.RespObj.ViewMode = "Download Data";
                    DownloadDataCompleted?.Invoke(this, txnResp);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.RespObj != null)
                    {

                        // Only the previously downloaded copy, with ViewMode "Download Data", is
                        // replaced. Locally prepared copies of the same client and period stay in
                        // the table.
                        Gstr9C initGstr9C = DatabaseContext.dbGstr9c.Where(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == "Download Data").FirstOrDefault();
                        if (initGstr9C != null)
                        {

                            DatabaseContext.dbGstr9c.Remove(initGstr9C);
                        }

                        // blnFormLoad stays true while the downloaded object is attached and
                        // saved. It is reset after the try block, so it is cleared even when the
                        // download fails.
                        blnFormLoad = true;

                        // Any reconciliation table or document list missing from the server
                        // response is replaced with an empty collection. The grids and later
                        // totals can then bind to a collection that is never null.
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

                        // DataSource is assigned first, which runs DataSourceCallBack and copies
                        // the ViewMode "Download Data" set above. Only then is the entity marked
                        // Added, so SaveGSTR9CData inserts it as a new row and does not update an
                        // existing one.
                        DataSource = txnResp.RespObj;
                        DatabaseContext.Entry(DataSource).State = EntityState.Added;

                        SaveDataBegin?.Invoke(this, null);
                        await SaveGSTR9CData();
                        SaveDataCompleted?.Invoke(this, null);

                        // The dependent objects are loaded after the save, so they are built from
                        // the object now tracked by the context.
                        LoadDatasourceDependentObject(txnResp.RespObj);
                        selectedTabIndex = 11;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            blnFormLoad = false;

            // Totals are recalculated on every path, including failure and the licence returns
            // inside the try, once blnFormLoad is false again.
            await CallAllTotalEvent();
            InProgress = false;
        }

        /// <summary>
        /// Auto fills the GSTR-9C data with the GSTR-9 records from the GST server.
        /// </summary>
        private async void btnAutoFillGSTR9C_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";

            // Auto fill is refused once the return is submitted or filed, because it overwrites
            // the data source with server values.
            if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
            {
                MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                return;
            }

            try
            {
                if (MessageBox.Show($"Continue with GSTR-9 Records for GSTR-9C Data from GST Server?", "Auto Fill GSTR-9 Records for GSTR-9C", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }

                ProgressPanel.apiLastAction = "";
                InProgress = true;
                // The outcome is shown in the progress panel only. No save happens here, so the
                // filled values stay unsaved until the user saves.
                TxnResp txnAutofilResp = await GetGstr9RecordsForGstr9CAsync(GstSession, GSTIN, FilingPeriod);
                ProgressPanel.apiLastAction = txnAutofilResp.TxnOutcome;
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }

            InProgress = false;

            blnFormLoad = false;

            await CallAllTotalEvent();

        }

        #region API Methods

        public virtual async Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            GSTR9CJson jsonObj = new GSTR9CJson();

            try
            {
                // An exception while mapping is logged and the partly filled json is not validated
                // or sent.
                GSTR9CTools.AssignDetailstoJson(DataSource, jsonObj, false);
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - " + ex.Message };
            }

            var json = JsonConvert.SerializeObject(jsonObj, Formatting.Indented, APITools.jsonSettingsWithDoubleConverter);

            ProgressPanel.progressText = "Validation Json with Schema...";

            JSonValidatorResponse response = Shared.ValidateJson("GSTR9CNew", json);
            // Errors from an earlier attempt are cleared before this validation result is shown.
            if (SchemaErrorList != null)
            {
                SchemaErrorList.Clear();
            }

            if (response.Valid != true)
            {
                if (LogUploadDownloadJson)
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR9C_Json"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR9C_Json");
                    }

                    // The file name combines GSTIN, filing period and local time. For example,
                    // 29ABCDE1234F1Z5_032024_15032024_034512.json for 15 March 2024, 3:45:12 PM.
                    // The "hh" format gives a 12-hour clock, so a morning and an afternoon run at
                    // the same clock time write to the same file name.
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "GSTR9C_Json\\" + GSTIN + "_" + FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", json);
                }

                if (response.ErrorList != null)
                {
                    ValidationTab = Visibility.Visible;
                    SchemaErrorList = response.ErrorList;
                    // Tab 12 is the schema validation tab that was just made visible.
                    selectedTabIndex = 12;
                    ErrorList.ItemsSource = SchemaErrorList;
                }

                // A schema failure returns an unsuccessful response with empty ids and makes no
                // server call.
                return new TxnRespWithTransAndRefID()
                {
                    IsSuccess = false,
                    ReferenceID = "",
                    TransactionID = "",
                    TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error."
                };
            }

            ValidationTab = Visibility.Hidden;
            ProgressPanel.progressText = "Communicating with server...";
            // The same jsonObj that passed the schema check is sent, and the json is logged if
            // LogUploadDownloadJson is set.
            return await GSTR9CAPI.SaveGstr9CAsync(GstSession, FilingPeriod, jsonObj,LogUploadDownloadJson);
        }

        /// <summary>
        /// Gets the GSTR-9 records for GSTR-9C from the server and fills them into the data source.
        /// </summary>
        /// <param name="ApiSession"></param>
        /// <param name="GSTIN"></param>
        /// <param name="ReturnPeriod"></param>
        /// <returns>Outcome of the request</returns>
        public async Task<TxnResp> GetGstr9RecordsForGstr9CAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            TxnResp txnAutofilResp = new TxnResp()
            {
                IsSuccess = false,
                TxnOutcome = "",
            };

            try
            {
                ProgressPanel.progressText = "Requesting  Data...";
                // "RECDS" selects the GSTR-9 records request. The data source is changed only when
                // the request succeeds.
                TxnRespWithObj<GSTR9ToGSTR9CJson> txnResp = await GSTR9CAPI.GetGstr9RecordsForGstr9CAsync(ApiSession, "RECDS", "Get 9 Records for 9C", GSTIN, ReturnPeriod,LogUploadDownloadJson);
                if (txnResp.IsSuccess)
                {
                    GSTR9CTools.ExtractGstr9ToGstr9CJsonData(txnResp.RespObj, DataSource);

                    txnAutofilResp.IsSuccess = true;
                    txnAutofilResp.TxnOutcome = "Get 9 Records for 9C Successful.";
                }
                else
                {
                    txnAutofilResp.TxnOutcome = txnResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }

            // The response is unsuccessful with an empty outcome when an exception occurs before
            // the server answers.
            return txnAutofilResp;
        }
        #endregion

    }
}
