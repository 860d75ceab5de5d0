/*
 * Holds the dependency-backed state of the GSTR-9A upload control and the handlers that save it
 * through two database contexts and exchange it with the GST server. Callbacks for period, view
 * mode and context changes first write any unsaved edits, status rows before return data, and then
 * reload both. An instance flag stops a view mode copied from a newly set DataSource from starting
 * that save and reload cycle. The sign type, PAN and Aadhaar callbacks keep SignID in step with
 * the signing method. The upload, download and auto-fill buttons first check the license or the
 * return status, then call the server and save the result locally, raising Begin/Completed events
 * around each save and load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9AUpload.xaml
    /// </summary>
    public partial class GSTR9AUpload : ApiUCBase
    {
        #region "Events"
        /// <summary>
        /// The untyped Begin/Completed pairs below are raised around each local save or load step
        /// by the callbacks and buttons in this class. The generic ones carry the server response
        /// object on success.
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
        public event EventHandler<TxnRespWithObj<Gstr9A>> DownloadDataCompleted;
        public event EventHandler<TxnRespWithObj<Gstr9A.ItcCashBalanceDetails>> GetITCCashBalanceCompleted;
        public event EventHandler LoadReturnAckNo;
        public event EventHandler<TxnRespWithTransAndRefID> UploadDataCompleted;
        public event EventHandler<TxnRespWithRefAck> FileGstr9ACompleted;
        public event EventHandler<TxnRespWithTransAndRefID> SubmitGSTR9ACompleted;
        public event EventHandler<TxnRespWithObj<Gstr9A>> AutoFillCompleted;
        #endregion
        #region "Properties"
        public string ReturnAckNo { get { return (string)GetValue(ReturnAckNoProperty); } set { SetValue(ReturnAckNoProperty, value); } }

        public string ReturnDate { get { return (string)GetValue(ReturnDateProperty); } set { SetValue(ReturnDateProperty, value); } }

        public string FilingPeriod { get { return (string)GetValue(FilingPeriodProperty); } set{ SetValue(FilingPeriodProperty, value); } }

        /// <summary>
        /// Old period key used by SaveReturnStatusData while FilingPeriodCallBack saves. It is
        /// non-null only between the two lines that set and clear it. Every other save falls back
        /// to the current FilingPeriod.
        /// </summary>
        private string savingFilingPeriod;

        /// <summary>
        /// Runs when FilingPeriod changes. Unsaved edits are written first, then the status rows
        /// and the return are reloaded for the period now set. FilingPeriod already holds the new
        /// value, so the status save is given the old period's key explicitly. It is async void,
        /// so callers cannot await it, and exceptions from the save steps are handled inside those
        /// methods.
        /// </summary>
        private static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (GSTR9AUpload)d;
            if (source.IsFormDataChanged)
            {
                source.SaveReturnStatusDataBegin?.Invoke(source, null);
                // If the old value is not a string, this yields null, so the save falls back to
                // the new FilingPeriod.
                source.savingFilingPeriod = e.OldValue as string;
                await source.SaveReturnStatusData();
                // Cleared straight after the save, so later saves from buttons or other callbacks
                // use the current period again.
                source.savingFilingPeriod = null;
                source.SaveReturnStatusDataCompleted?.Invoke(source, null);

                source.SaveDataBegin?.Invoke(source, null);
                await source.SaveGSTR9AData();
                source.SaveDataCompleted?.Invoke(source, null);
            }
            // The reloads run whether or not anything was saved, so a period change always
            // refreshes the status rows and the return.
            source.LoadReturnStatusDataBegin?.Invoke(source, new EventArgs());
            source.LoadReturnStatusData();
            source.LoadReturnStatusDataCompleted?.Invoke(source, new EventArgs());
            source.LoadDataBegin?.Invoke(source, new EventArgs());
            source.LoadGSTR9AData();
            source.LoadDataCompleted?.Invoke(source, new EventArgs());
        }

        public bool HideTaxPayerAction { get { return (bool)GetValue(HideTaxPayerActionProperty); } set { SetValue(HideTaxPayerActionProperty, value); } }

        public string ViewMode { get { return (string)GetValue(ViewModeProperty); } set { SetValue(ViewModeProperty, value); } } 

        /// <summary>
        /// Same save-then-reload cycle as FilingPeriodCallBack, plus recoloring for the view mode.
        /// The period has not changed here, so the status save uses FilingPeriod directly.
        /// </summary>
        private static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (GSTR9AUpload)d;
            // Compares the values as strings, so setting the same mode again causes no recolor and
            // no save. null and null also count as equal.
            if(e.NewValue?.ToString() == e.OldValue?.ToString()) { return; } 
            // Only the exact text "Download Data" gives the yellow look and shows taxpayer
            // actions. Any other value, including null, takes the default style, a fixed brush,
            // and hides them.
            if(source.ViewMode == "Download Data")
            {
                source.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                source.cboViewMode.Background = System.Windows.Media.Brushes.Yellow;
                source.HideTaxPayerAction = false;
            }
            else
            {
                source.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                var bc = new System.Windows.Media.BrushConverter();
                var brush = (System.Windows.Media.Brush)bc.ConvertFromString("#FFBF93F3");
                source.cboViewMode.Background = brush;
                source.HideTaxPayerAction = true;
            }
            // This flag is raised by DataSourceCallBack while it copies the view mode from loaded
            // data. In that case only the colors change, with no save or reload.
            if (!source.blnPreventLoadDataEvent)
            {
                if (source.IsFormDataChanged)
                {
                    source.SaveReturnStatusDataBegin?.Invoke(source, null);
                    await source.SaveReturnStatusData();
                    source.SaveReturnStatusDataCompleted?.Invoke(source, null);

                    source.SaveDataBegin?.Invoke(source, null);
                    await source.SaveGSTR9AData();
                    source.SaveDataCompleted?.Invoke(source, null);
                }
                source.LoadReturnStatusDataBegin?.Invoke(source, new EventArgs());
                source.LoadReturnStatusData();
                source.LoadReturnStatusDataCompleted?.Invoke(source, new EventArgs());
                source.LoadDataBegin?.Invoke(source, new EventArgs());
                source.LoadGSTR9AData();
                source.LoadDataCompleted?.Invoke(source, new EventArgs());
            }
        }

        public GSTR9AContext DatabaseContext { get { return (GSTR9AContext)GetValue(DatabaseContextProperty); } set { SetValue(DatabaseContextProperty, value); } }
        /// <summary>
        /// Reloads only the GSTR-9A return for the new context. Status rows are reloaded by
        /// DatabaseReturnStatusContextCallBack.
        /// </summary>
        private static void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (GSTR9AUpload)d;
            // The flag is set here and not cleared in this method. It stays set, so ViewMode
            // changes skip save and reload, until DataSourceCallBack next clears it.
            source.blnPreventLoadDataEvent = true;
            source.LoadDataBegin?.Invoke(source, new EventArgs());
            source.LoadGSTR9AData();
            source.LoadDataCompleted?.Invoke(source, new EventArgs());
        }

        public ReturnStatusContext DatabaseReturnStatusContext { get { return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty); } set { SetValue(DatabaseReturnStatusContextProperty, value); } }
        private static void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (GSTR9AUpload)d;
            source.LoadReturnStatusDataBegin?.Invoke(source, new EventArgs());
            source.LoadReturnStatusData();
            source.LoadReturnStatusDataCompleted?.Invoke(source, new EventArgs());
        }

        public Gstr9A DataSource { get { return (Gstr9A)GetValue(DataSourceProperty); } set { SetValue(DataSourceProperty, value); } }
        /// <summary>
        /// Copies the view mode stored on the new Gstr9A into ViewMode. The flag is raised around
        /// the copy, so ViewModeCallBack only recolors and does not save or reload again.
        /// </summary>
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (GSTR9AUpload)d;
            source.blnPreventLoadDataEvent = true;
            // When DataSource is set to null, ViewMode keeps its current value, but the flag is
            // still cleared below.
            if((Gstr9A)e.NewValue != null)
            {
                source.ViewMode = ((Gstr9A)e.NewValue).ViewMode;
            }
            // Clearing the flag here also ends any suppression left by DatabaseContextCallBack.
            source.blnPreventLoadDataEvent = false;
        }

        public System.Collections.ObjectModel.ObservableCollection<ReturnStatusModel> DataSourceReturnStatus { get { return (System.Collections.ObjectModel.ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); } set { SetValue(DataSourceReturnStatusProperty, value); } }

        public System.Collections.ObjectModel.ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails { get { return (System.Collections.ObjectModel.ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)GetValue(GstrErrorDetailsProperty); } set { SetValue(GstrErrorDetailsProperty, value); } }

        public bool LogUploadDownloadJson { get { return (bool)GetValue(LogUploadDownloadJsonProperty); } set { SetValue(LogUploadDownloadJsonProperty, value); } }

        public string SignType { get { return (string)GetValue(SignTypeProperty); } set { SetValue(SignTypeProperty, value); } }

        /// <summary>
        /// Picks the label and the identifier used for signing. The sign type is upper-cased first,
        /// so "esign" and "ESign" both select the Aadhaar number. Any type other than ESIGN,
        /// including DSC and null, uses the PAN, the same as EVC.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (GSTR9AUpload)d;
            if (e.NewValue?.ToString() == e.OldValue?.ToString()) { return; }
            switch (source.SignType?.ToUpper())
            {
                case "ESIGN":
                    source.signIDDesc = "Auth. Person Aadhar No.";
                    source.SignID = source.AuthPersonAadhaar;
                    break;
                case "EVC":
                    source.signIDDesc = "Auth. Person PAN";
                    source.SignID = source.AuthPersonPAN;
                    break;
                default:
                    source.signIDDesc = "Auth. Person PAN";
                    source.SignID = source.AuthPersonPAN;
                    break;
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ListCodeItem> AuthSignatory { get { return (System.Collections.ObjectModel.ObservableCollection<ListCodeItem>)GetValue(AuthSignatoryProperty); } set { SetValue(AuthSignatoryProperty, value); } }

        /// <summary>
        /// Identifier passed for signing. It holds the PAN or the Aadhaar number by sign type, or
        /// the Code of the signatory picked in cboSignName.
        /// </summary>
        private string SignID { get { return (string)GetValue(SignIDProperty); } set { SetValue(SignIDProperty, value); } }

        private string EVCOTP { get { return (string)GetValue(EVCOTPProperty); } set { SetValue(EVCOTPProperty, value); } }

        public string BranchName { get { return (string)GetValue(BranchNameProperty); } set { SetValue(BranchNameProperty, value); } }


        public string AuthPersonName { get { return (string)GetValue(AuthPersonNameProperty); } set { SetValue(AuthPersonNameProperty, value); } }

        /// <summary>
        /// Selects the signatory entry whose value equals the current SignID, so the combo follows
        /// the identifier rather than the name just set.
        /// </summary>
        private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (GSTR9AUpload)d;
            source.cboSignName.SelectedValue = source.SignID;
        }

        private void PANFromName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboSignName.SelectedItem == null) return;
            // Takes the Code of the first signatory whose Name matches the selected one. With
            // duplicate names the first match wins, and with no match SignID becomes null.
            SignID = AuthSignatory.Where(x => x.Name == ((ListCodeItem)cboSignName.SelectedItem).Name).Select(x=>x.Code).FirstOrDefault();
        }

        public string AuthPersonPAN { get { return (string)GetValue(AuthPersonPANProperty); } set { SetValue(AuthPersonPANProperty, value); } }
        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (GSTR9AUpload)d;
            // Unlike SignTypeCallBack, this compares case-sensitively. A sign type of "dsc" or
            // "evc" does not pick up the new PAN here.
            if (source.SignType == "DSC" || source.SignType == "EVC") { source.SignID = source.AuthPersonPAN; }
        }

        public string AuthPersonAadhaar { get { return (string)GetValue(AuthPersonAadhaarProperty); } set { SetValue(AuthPersonAadhaarProperty, value); } }
        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (GSTR9AUpload)d;
            // Only the exact text "ESign" takes the new Aadhaar number. "ESIGN" matches in
            // SignTypeCallBack but not here.
            if (source.SignType == "ESign") { source.SignID = source.AuthPersonAadhaar; }
        }

        public string GSTPortalUserName { get { return (string)GetValue(GSTPortalUserNameProperty); } set { SetValue(GSTPortalUserNameProperty, value); } }

        public string GSTPortalPassword { get { return (string)GetValue(GSTPortalPasswordProperty); } set { SetValue(GSTPortalPasswordProperty, value); } }

        /// <summary>
        /// Set by the buttons to switch tabs: to 1 after a successful upload and to 7 after a
        /// download.
        /// </summary>
        public int selectedTabIndex { get { return (int)GetValue(selectedTabIndexProperty); } set { SetValue(selectedTabIndexProperty, value); } }

        public Visibility ValidationTab { get { return (Visibility)GetValue(ValidationTabProperty); } set { SetValue(ValidationTabProperty, value); } }

        public string ReturnStatus { get { return (string)GetValue(ReturnStatusProperty); } set { SetValue(ReturnStatusProperty, value); } }

        /// <summary>
        /// A substring test, so any status containing "Return Filed" locks the five data tabs. A
        /// null status, or "Data Uploaded" after an upload, unlocks them.
        /// </summary>
        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (GSTR9AUpload)d;
            if(source?.ReturnStatus?.Contains("Return Filed") ?? false)
            {
                source.TabBasicDetails.IsEnabled = false;
                source.TabPointII.IsEnabled = false;
                source.TabPointIII.IsEnabled = false;
                source.TabPointIV.IsEnabled = false;
                source.TabPointV.IsEnabled = false;
            }
            else
            {
                source.TabBasicDetails.IsEnabled = true;
                source.TabPointII.IsEnabled = true;
                source.TabPointIII.IsEnabled = true;
                source.TabPointIV.IsEnabled = true;
                source.TabPointV.IsEnabled = true;
            }
        }

        public bool LicenseVersion { get { return (bool)GetValue(LicenseVersionProperty); } set { SetValue(LicenseVersionProperty, value); } }

        public string LicenseYear { get { return (string)GetValue(LicenseYearProperty); } set { SetValue(LicenseYearProperty, value); } }

        /// <summary>
        /// Gates the save step in the period and view-mode callbacks. Only a successful
        /// SaveReturnStatusData clears it; SaveGSTR9AData leaves it unchanged.
        /// </summary>
        public bool IsFormDataChanged { get { return (bool)GetValue(IsFormDataChangedProperty); } set { SetValue(IsFormDataChangedProperty, value); } }
        #endregion

        #region "Database Context Path"
        /// <summary>
        /// Replaces the stored GSTR9A status rows for this taxpayer and period. Existing rows are
        /// deleted, then every item in DataSourceReturnStatus is added back along with its error
        /// details, all in one transaction committed at the end. The same items can therefore be
        /// saved repeatedly without piling up duplicate rows.
        /// </summary>
        public async Task SaveReturnStatusData()
        {
            System.Data.Entity.DbContextTransaction tx = null;
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                tx = DatabaseReturnStatusContext.Database.BeginTransaction();
                // savingFilingPeriod is non-null only during a period switch, so the rows being
                // replaced are the ones for the period being left.
                string period = savingFilingPeriod ?? FilingPeriod;
                // Only rows for this taxpayer, this period and form GSTR9A are replaced. Rows for
                // other forms or periods are left alone.
                var olditems = new System.Collections.ObjectModel.ObservableCollection<ReturnStatusModel>((from s in DatabaseReturnStatusContext.dbReturnStatusDetail where (s.ClientId == TaxPayerID && s.FilingPeriod == period && s.FormName == "GSTR9A") select s).ToList());
                if (olditems != null)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(olditems);
                    // The deletes are saved before the re-adds, so removing and adding the same
                    // entity is never pending in one SaveChanges. They are undone if a re-add
                    // fails, because the transaction is then not committed.
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                // Each item in the list is added as a new row, so the list must hold every status
                // row to keep. A row dropped from the list is gone after the save.
                foreach(var item in DataSourceReturnStatus)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.Add(item);
                    if (item.ReturnStatusErrorDetails != null)
                    {
                        foreach (var errMsg in item.ReturnStatusErrorDetails)
                        {
                            DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(errMsg);
                        }
                    }
                    // Changes are saved after each item inside the transaction, so a failure
                    // part-way undoes them together with the deletes.
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                await DatabaseReturnStatusContext.SaveChangesAsync();
                tx.Commit();
                // Reached only after commit. On any exception the flag stays set, so the next
                // period or view change tries the save again.
                IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "GSTR9A Saved Return Status Data to Database.";
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception ex)
            {
                // Every exception ends here and is not rethrown, so callers cannot tell from the
                // returned task whether the save worked.
                Logger.DBError(ex, ProgressPanel);
            }
            // The transaction is disposed on both paths. On failure it was never committed, so
            // nothing from this call is kept.
            tx?.Dispose();
            InProgress = false;
        }

        /// <summary>
        /// Status rows are saved before the return data. Both save methods catch their own
        /// exceptions, so the Completed events fire even after a failed save.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SaveReturnStatusDataBegin?.Invoke(sender, e);
                await this.SaveReturnStatusData();
                this.SaveReturnStatusDataCompleted?.Invoke(sender, e);

                this.SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR9AData();
                this.SaveDataCompleted?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Writes whatever the GSTR-9A context is tracking, including entities marked Added or
        /// removed by the download handler. It does not clear IsFormDataChanged.
        /// </summary>
        public async Task SaveGSTR9AData()
        {
            try
            {
                Logger.Debug("Entered SaveGSTR9AData");
                ProgressPanel.progressText = "Saving...";
                InProgress = true;
                // Awaiting a short delay returns control to the UI thread once, after InProgress
                // and the progress text are set and before the save starts.
                await Task.Delay(100);
                await DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Local: GSTR9A Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveGSTR9AData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        #endregion
        /// <summary>
        /// Gives the API session the period shown in the control, if a session exists, and ends the
        /// form-load state.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null) { GstSession.ReturnPeriod = FilingPeriod; } 
            blnFormLoad = false;
        }
        #region "API Path"
        /// <summary>
        /// Four gates in order: license version, license for the financial year, a return that is
        /// not yet filed, and a Yes answer. Local data is saved before the upload, so the server
        /// receives what is stored.
        /// </summary>
        private async void btnUpLoad_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion)) { return; }
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    MessageBox.Show("You can not upload data now because your Return Status is '" + ReturnStatus + "'");
                    return;
                }
                if (MessageBox.Show("Do you want to upload the data?", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    this.SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR9AData();
                    this.SaveDataCompleted?.Invoke(sender, e);

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // Uploads for the current FilingPeriod through GstSession. A failed response
                    // only shows its outcome text; nothing more is saved.
                    var txnResp = await UplaodDataAsync(this.GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    await Task.Delay(50);
                    if (txnResp.IsSuccess)
                    {
                        UploadDataCompleted?.Invoke(this, txnResp);
                        // Setting this through ReturnStatusCallBack also re-enables the data tabs.
                        ReturnStatus = "Data Uploaded";
                        // Each successful upload adds one status row carrying the transaction and
                        // reference ids to the status list, if there is one, then saves the list.
                        ReturnStatusModel item = new ReturnStatusModel();
                        item.ClientId = base.TaxPayerID;
                        item.GSTIN = GSTIN;
                        item.TransID = txnResp.TransactionID;
                        item.FilingPeriod = this.FilingPeriod;
                        item.FormName = "GSTR9A";
                        item.RefID = txnResp.ReferenceID;
                        item.TransID = GstSession.TxnID;
                        // If DataSourceReturnStatus is null, the row is dropped here.
                        this.DataSourceReturnStatus?.Add(item);
                        selectedTabIndex = 1;
                        this.SaveReturnStatusDataBegin?.Invoke(this, null);
                        await this.SaveReturnStatusData();
                        this.SaveReturnStatusDataCompleted?.Invoke(this, null);
                        this.SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR9AData();
                        this.SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after the try block, whether it finished or threw. The earlier returns
            // inside it exit before InProgress was raised.
            InProgress = false;
        }

        private async void btnDownLoad_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion)) { return; }
                ProgressPanel.apiLastAction = "";
                InProgress = true;
                // Passing false asks for the full data without auto-fill, unlike the auto-fill
                // handler, which passes true.
                var txnResp = await GetGstr9AFullDataAsync(this.GstSession, GSTIN, FilingPeriod, false);
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                if (txnResp.IsSuccess)
                {
                    txnResp.RespObj.ViewMode = "Download Data";
                    DownloadDataCompleted?.Invoke(this, txnResp);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    selectedTabIndex = 7;
                    if (txnResp.RespObj != null)
                    {
                        // At most one downloaded copy per taxpayer and period is kept. The old one
                        // is removed, and the same save below adds the new one.
                        var oldData = (from s in DatabaseContext.dbGstr9a where (s.ClientId == TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == "Download Data") select s).FirstOrDefault();
                        if (oldData != null)
                        {
                            DatabaseContext.dbGstr9a.Remove(oldData);
                        }
                        blnFormLoad = true;
                        // Setting DataSource runs DataSourceCallBack, which switches the view to
                        // "Download Data" without starting another save and reload.
                        this.DataSource = txnResp.RespObj;
                        // Marks the response object as a new row, so the save below inserts it
                        // rather than treating it as unchanged.
                        this.DatabaseContext.Entry(this.DataSource).State = System.Data.Entity.EntityState.Added;
                        this.SaveDataBegin?.Invoke(this, null);
                        await this.SaveGSTR9AData();
                        this.SaveDataCompleted?.Invoke(this, null);
                        this.LoadDatasourceDependentObject(txnResp.RespObj);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // These run whether the download succeeded or threw. The FY license return inside the
            // try skips them.
            blnFormLoad = false;
            CallAllTotalEvent();
            InProgress = false;
        }
        /// <summary>
        /// Blocked for a filed or submitted return. Unlike upload and download, no license check is
        /// made here.
        /// </summary>
        private async void btnAutoFillGSTR9A_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";
            if ((ReturnStatus?.Contains("Return Filed") ?? false)  || (ReturnStatus?.Contains("Submitted") ?? false))
            {
                MessageBox.Show("This action not allowed as your Return Status is " + ReturnStatus ?? "");
                return;
            }
            try
            {
                if (MessageBox.Show("Continue with Auto Fill GSTR-9A Data from GST Server?", "Auto Fill GSTR-9A Data", MessageBoxButton.YesNo) == MessageBoxResult.No) { return; }
                ProgressPanel.apiLastAction = "";
                InProgress = true;
                var txnResp = await GetGstr9AFullDataAsync(this.GstSession, GSTIN, FilingPeriod, true);
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                if (txnResp.IsSuccess)
                {
                    // Tagged as saved data rather than download data. The result is not stored as
                    // a separate copy.
                    txnResp.RespObj.ViewMode = "Saved Data";
                    AutoFillCompleted?.Invoke(this, txnResp);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.RespObj != null)
                    {
                        blnFormLoad = true;
                        // Unlike download, DataSource is not replaced and no entity is marked
                        // Added. The response goes to AssignAutoFillDataToDataSource, and then the
                        // tracked context is saved.
                        AssignAutoFillDataToDataSource(txnResp.RespObj);
                        this.SaveDataBegin?.Invoke(this, null);
                        await this.SaveGSTR9AData();
                        this.SaveDataCompleted?.Invoke(this, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Server and parse failures are logged as API errors here, while the download
                // handler uses Logger.Error.
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
            blnFormLoad = false;
            // Runs after the try, whether it finished or threw. The "No" answer returns before
            // reaching it.
            CallAllTotalEvent();
        }
        #endregion
    }
}
