/*
 * Holds the property wrappers, change handlers and save logic of a WPF control for a GSTR9 return,
 * keeping return status rows and GSTR9 data in step with the selected filing period and view mode.
 * Changes of period or view mode first save pending edits when IsFormDataChanged is set, always
 * the return status before the GSTR9 data, and then load the status rows before the GSTR9 data.
 * Begin and Completed events bracket each phase so listeners can track progress. The private
 * fields pendingStatusFilingPeriod and blnPreventLoadDataEvent carry state between these handlers
 * and the save methods.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr9;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        #region DependencyProperty

        public string strTable8ASummaryNote1
        {
            get { return (string)GetValue(strTable8ASummaryNote1Property); }
            set { SetValue(strTable8ASummaryNote1Property, value); }
        }

        public string strTable8ASummaryNote2
        {
            get { return (string)GetValue(strTable8ASummaryNote2Property); }
            set { SetValue(strTable8ASummaryNote2Property, value); }
        }

        public string strTable8ASummaryNote3
        {
            get { return (string)GetValue(strTable8ASummaryNote3Property); }
            set { SetValue(strTable8ASummaryNote3Property, value); }
        }

        public string GstUserId
        {
            get { return (string)GetValue(GstUserIdProperty); }
            set { SetValue(GstUserIdProperty, value); }
        }

        public string GstPassword
        {
            get { return (string)GetValue(GstPasswordProperty); }
            set { SetValue(GstPasswordProperty, value); }
        }

        public string ReturnAckNo
        {
            get { return (string)GetValue(ReturnAckNoProperty); }
            set { SetValue(ReturnAckNoProperty, value); }
        }
        public string ReturnDate
        {
            get { return (string)GetValue(ReturnDateProperty); }
            set { SetValue(ReturnDateProperty, value); }
        }
        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }
        /// <summary>
        /// Handles a period change by saving unsaved edits under the old period and then loading
        /// data for the new one. The agreement box is cleared because the summary the user agreed
        /// to belonged to the previous period.
        /// </summary>
        private static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9Upload us = (GSTR9Upload)d;
            us.chkAgreeWithSummary.IsChecked = false;
            if (us.IsFormDataChanged)
            {
                // Only the first unsaved period is kept. If the period moves A to B to C before a
                // save succeeds, the edits still belong to A, so A stays recorded rather than B.
                if (us.pendingStatusFilingPeriod == null)
                    us.pendingStatusFilingPeriod = e.OldValue as string;
                // Status rows are saved before the GSTR9 data. The same order is used in the view
                // mode handler and in btnSave_Click.
                us.SaveReturnStatusDataBegin?.Invoke(us, null);
                await us.SaveReturnStatusData();
                us.SaveReturnStatusDataCompleted?.Invoke(us, null);
                us.SaveDataBegin?.Invoke(us, null);
                await us.SaveGSTR9Data();
                us.SaveDataCompleted?.Invoke(us, null);
            }
            // Cleared whether or not a save ran or succeeded, so a later save falls back to the
            // current FilingPeriod.
            us.pendingStatusFilingPeriod = null;
            us.LoadReturnStatusDataBegin?.Invoke(us, new System.EventArgs());
            // LoadReturnStatusData is called without await, so the Completed event is raised as
            // soon as the call returns.
            us.LoadReturnStatusData();
            us.LoadReturnStatusDataCompleted?.Invoke(us, new System.EventArgs());

            us.LoadDataBegin?.Invoke(us, new System.EventArgs());
            await us.LoadGSTR9Data();
            us.LoadDataCompleted?.Invoke(us, new System.EventArgs());
        }
        public bool HideTaxPayerAction
        {
            get { return (bool)GetValue(HideTaxPayerActionProperty); }
            set { SetValue(HideTaxPayerActionProperty, value); }
        }
        public string ViewMode
        {
            get { return (string)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }
        /// <summary>
        /// Returns early when the old and new values have the same string form; null to null also
        /// counts as equal.
        /// </summary>
        private static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9Upload us = (GSTR9Upload)d;
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
                return;
            // "Download Data" gets the yellow group style and a yellow combo box. Every other
            // value, including null, gets the default style and a colour parsed from the ARGB hex
            // string by BrushConverter.
            switch (us.ViewMode)
            {
                case "Download Data":
                    {
                        us.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as System.Windows.Style;
                        us.cboViewMode.Background = Brushes.Yellow;
                        break;
                    }
                default:
                    {
                        us.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as System.Windows.Style;
                        var bc = new BrushConverter();
                        us.cboViewMode.Background = (Brush)bc.ConvertFrom("#FFBF93F3");
                        break;
                    }
            }
            // Taxpayer actions are shown only in "Download Data" mode and hidden for any other
            // value.
            switch (us.ViewMode)
            {
                case "Download Data":
                    {
                        us.HideTaxPayerAction = false;
                        break;
                    }
                default:
                    {
                        us.HideTaxPayerAction = true;
                        break;
                    }
            }
            // DataSourceCallBack sets this flag while it copies ViewMode from a new data source,
            // so that copy only restyles the control and skips the save and reload below.
            // DatabaseContextCallBack also sets it and does not clear it.
            if (!us.blnPreventLoadDataEvent)
            {
                if (us.IsFormDataChanged)
                {
                    us.SaveReturnStatusDataBegin?.Invoke(us, null);
                    await us.SaveReturnStatusData();
                    us.SaveReturnStatusDataCompleted?.Invoke(us, null);
                    us.SaveDataBegin?.Invoke(us, null);
                    await us.SaveGSTR9Data();
                    us.SaveDataCompleted?.Invoke(us, null);
                }
                us.LoadReturnStatusDataBegin?.Invoke(us, new System.EventArgs());
                us.LoadReturnStatusData();
                us.LoadReturnStatusDataCompleted?.Invoke(us, new System.EventArgs());

                us.LoadDataBegin?.Invoke(us, new System.EventArgs());
                await us.LoadGSTR9Data();
            }
        }
        public GSTR9Context DatabaseContext
        {
            get { return (GSTR9Context)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }
        /// <summary>
        /// Loads GSTR9 data from the newly assigned context without saving first. The flag stays
        /// true afterwards, so later view mode changes skip their save and reload until
        /// DataSourceCallBack sets it back to false.
        /// </summary>
        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9Upload us = (GSTR9Upload)d;
            us.blnPreventLoadDataEvent = true;
            us.LoadDataBegin?.Invoke(us, new System.EventArgs());
            await us.LoadGSTR9Data();
        }
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty); }
            set { SetValue(DatabaseReturnStatusContextProperty, value); }
        }

        /// <summary>
        /// Reloads return status rows without saving anything first.
        /// </summary>
        private static void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9Upload us = (GSTR9Upload)d;
            us.LoadReturnStatusDataBegin?.Invoke(us, new System.EventArgs());
            us.LoadReturnStatusData();
            us.LoadReturnStatusDataCompleted?.Invoke(us, new System.EventArgs());
        }

        public Gstr9 DataSource
        {
            get { return (Gstr9)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        /// <summary>
        /// Takes the view mode stored in the new Gstr9 object, with the flag raised so the view
        /// mode handler does not save or reload. A null new value leaves ViewMode unchanged, and
        /// the flag is false again on exit.
        /// </summary>
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9Upload gstr9 = (GSTR9Upload)d;
            gstr9.blnPreventLoadDataEvent = true;
            if (e.NewValue != null)
            {
                gstr9.ViewMode = ((Gstr9)e.NewValue).ViewMode;
            }
            gstr9.blnPreventLoadDataEvent = false;
        }

        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus
        {
            get { return (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); }
            set { SetValue(DataSourceReturnStatusProperty, value); }
        }

        public ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails
        {
            get { return (ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)GetValue(GstrErrorDetailsProperty); }
            set { SetValue(GstrErrorDetailsProperty, value); }
        }

        public bool LogUploadDownloadJson
        {
            get { return (bool)GetValue(LogUploadDownloadJsonProperty); }
            set { SetValue(LogUploadDownloadJsonProperty, value); }
        }

        public string SignType
        {
            get { return (string)GetValue(SignTypeProperty); }
            set { SetValue(SignTypeProperty, value); }
        }

        /// <summary>
        /// Chooses which identifier becomes SignID and the label shown for it. The comparison is on
        /// the upper-cased value, so "ESign" and "esign" both select the Aadhaar number. "EVC", any
        /// other text and null (which reaches the default branch) select the PAN.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9Upload us = (GSTR9Upload)d;
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
                return;

            switch (us.SignType?.ToUpper())
            {
                case "ESIGN":
                    us.signIDDesc = "Auth. Person Aadhar No.";
                    us.SignID = us.AuthPersonAadhaar;
                    break;
                case "EVC":
                    us.signIDDesc = "Auth. Person PAN";
                    us.SignID = us.AuthPersonPAN;
                    break;
                default:
                    us.signIDDesc = "Auth. Person PAN";
                    us.SignID = us.AuthPersonPAN;
                    break;

            }
        }

        public ObservableCollection<ListAuthPersonItem> AuthSignatory
        {
            get { return (ObservableCollection<ListAuthPersonItem>)GetValue(AuthSignatoryProperty); }
            set { SetValue(AuthSignatoryProperty, value); }
        }

        string SignID
        {
            get { return (string)GetValue(SignIDProperty); }
            set { SetValue(SignIDProperty, value); }
        }

        string EVCOTP
        {
            get { return (string)GetValue(EVCOTPProperty); }
            set { SetValue(EVCOTPProperty, value); }
        }

        public string BranchName
        {
            get { return (string)GetValue(BranchNameProperty); }
            set { SetValue(BranchNameProperty, value); }
        }

        public string AuthPersonName
        {
            get { return (string)GetValue(AuthPersonNameProperty); }
            set { SetValue(AuthPersonNameProperty, value); }
        }

        /// <summary>
        /// Selects the combo entry whose value equals SignID, not the entry matching the new name.
        /// </summary>
        private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9Upload us = (GSTR9Upload)d;
            us.cboSignName.SelectedValue = us.SignID;
        }


        /// <summary>
        /// Looks up the selected person by Name three separate times, once each for PAN,
        /// designation and city or district. If two entries share a name, the first one supplies
        /// all three values. AuthSignatory must be non-null here.
        /// </summary>
        private void PANFromName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboSignName.SelectedItem == null)
                return;

            SignID = AuthSignatory.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.PAN).FirstOrDefault();
            AuthDesignation = AuthSignatory.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.Designation).FirstOrDefault();
            AuthCityDistrict = AuthSignatory.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.CityDistrict).FirstOrDefault();
        }

        public string AuthPersonPAN
        {
            get { return (string)GetValue(AuthPersonPANProperty); }
            set { SetValue(AuthPersonPANProperty, value); }
        }

        /// <summary>
        /// Copies the PAN into SignID only when SignType is exactly "DSC" or "EVC". Case matters
        /// here, unlike in SignTypeCallBack.
        /// </summary>
        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9Upload upload = (GSTR9Upload)d;
            if (upload.SignType == "DSC" || upload.SignType == "EVC")
                upload.SignID = upload.AuthPersonPAN;
        }

        public string AuthPersonAadhaar
        {
            get { return (string)GetValue(AuthPersonAadhaarProperty); }
            set { SetValue(AuthPersonAadhaarProperty, value); }
        }

        /// <summary>
        /// Copies the Aadhaar number into SignID only when SignType is exactly "ESign", matched
        /// case-sensitively.
        /// </summary>
        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9Upload upload = (GSTR9Upload)d;
            if (upload.SignType == "ESign")
                upload.SignID = upload.AuthPersonAadhaar;
        }

        string AuthDesignation
        {
            get { return (string)GetValue(AuthDesignationProperty); }
            set { SetValue(AuthDesignationProperty, value); }
        }

        string AuthCityDistrict
        {
            get { return (string)GetValue(AuthCityDistrictProperty); }
            set { SetValue(AuthCityDistrictProperty, value); }
        }

        public TaxPayerInfo TPInformation
        {
            get { return (TaxPayerInfo)GetValue(TPInformationProperty); }
            set { SetValue(TPInformationProperty, value); }
        }

        public string GSTPortalUserName
        {
            get { return (string)GetValue(GSTPortalUserNameProperty); }
            set { SetValue(GSTPortalUserNameProperty, value); }
        }

        public string GSTPortalPassword
        {
            get { return (string)GetValue(GSTPortalPasswordProperty); }
            set { SetValue(GSTPortalPasswordProperty, value); }
        }

        public int selectedTabIndex
        {
            get { return (int)GetValue(selectedTabIndexProperty); }
            set { SetValue(selectedTabIndexProperty, value); }
        }

        public Visibility ValidationTab
        {
            get { return (Visibility)GetValue(ValidationTabProperty); }
            set { SetValue(ValidationTabProperty, value); }
        }

        public string ReturnStatus
        {
            get { return (string)GetValue(ReturnStatusProperty); }
            set { SetValue(ReturnStatusProperty, value); }
        }

        /// <summary>
        /// Any status containing "Return Filed" disables tabs 4 to 10 and 14 to 18 so filed data
        /// cannot be edited. Any other status, including null, enables them again. Tabs 11 to 13
        /// are not changed by this handler.
        /// </summary>
        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9Upload us = (GSTR9Upload)d;

            if (us?.ReturnStatus?.Contains("Return Filed") == true)
            {
                us.Tab4.IsEnabled = false;
                us.Tab5.IsEnabled = false;
                us.Tab6.IsEnabled = false;
                us.Tab7.IsEnabled = false;
                us.Tab8.IsEnabled = false;
                us.Tab9.IsEnabled = false;
                us.Tab10.IsEnabled = false;
                us.Tab14.IsEnabled = false;
                us.Tab15.IsEnabled = false;
                us.Tab16.IsEnabled = false;
                us.Tab17.IsEnabled = false;
                us.Tab18.IsEnabled = false;
            }
            else
            {
                us.Tab4.IsEnabled = true;
                us.Tab5.IsEnabled = true;
                us.Tab6.IsEnabled = true;
                us.Tab7.IsEnabled = true;
                us.Tab8.IsEnabled = true;
                us.Tab9.IsEnabled = true;
                us.Tab10.IsEnabled = true;
                us.Tab14.IsEnabled = true;
                us.Tab15.IsEnabled = true;
                us.Tab16.IsEnabled = true;
                us.Tab17.IsEnabled = true;
                us.Tab18.IsEnabled = true;
            }
        }

        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }
        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }
        /// <summary>
        /// Recalculates LicenseVersion from the license year, the financial year FY and its own
        /// current value.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9Upload us = (GSTR9Upload)d;
            us.LicenseVersion = Shared.CheckFYLicenseAvailable(us.LicenseYear, us.FY, us.LicenseVersion);
        }
        /// <summary>
        /// When true, the period and view mode handlers save before they reload.
        /// SaveReturnStatusData sets it back to false, but only after a successful commit.
        /// </summary>
        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }
        public GSTR1Context Gstr1DBContext
        {
            get { return (GSTR1Context)GetValue(Gstr1DBContextProperty); }
            set { SetValue(Gstr1DBContextProperty, value); }
        }
        #endregion

        #region Events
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
        public event EventHandler<EvviTo.API.TxnRespWithObj<Gstr9>> DownloadDataCompleted;
        public event EventHandler GenerateJsonCompleted;
        public event EventHandler<EvviTo.API.TxnRespWithObj<Gstr9.ItcCashBalanceDetails>> GetITCCashBalanceCompleted;
        public event EventHandler LoadReturnAckNo;
        public event EventHandler<EvviTo.API.TxnRespWithTransAndRefID> UploadDataCompleted;
        public event EventHandler<EvviTo.API.TxnRespWithRefAck> FileGstr9Completed;
        public event EventHandler<EvviTo.API.TxnRespWithTransAndRefID> SubmitGSTR9Completed;
        public event EventHandler<EvviTo.API.TxnRespWithObj<Gstr9>> AutoFillCompleted;
        #endregion

        #region SaveReturnStatusData
        /// <summary>
        /// Records the period that unsaved status rows belong to, while a period change is in
        /// progress. SaveReturnStatusData prefers it over FilingPeriod.
        /// </summary>
        private string pendingStatusFilingPeriod;
        /// <summary>
        /// Replaces the saved GSTR9 status rows for this client and period. The existing rows are
        /// deleted first, then every row in DataSourceReturnStatus is added again along with its
        /// error details, all in one transaction committed at the end. Running it twice therefore
        /// leaves one copy, not duplicates.
        /// </summary>
        public async Task SaveReturnStatusData()
        {
            DbContextTransaction tx = null;
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                // If BeginTransaction throws, tx stays null, and the null-conditional Dispose
                // below covers that case.
                tx = DatabaseReturnStatusContext.Database.BeginTransaction();

                // During a period change this is the old period, so rows are replaced under the
                // period they were edited for rather than the newly selected one.
                string period = pendingStatusFilingPeriod ?? FilingPeriod;
                // ToList loads the matching rows into memory before RemoveRange marks them for
                // deletion. Only rows for this client, this period and form "GSTR9" are affected.
                var ddd = new ObservableCollection<ReturnStatusModel>(DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == period && s.FormName == "GSTR9").ToList());

                if (ddd != null)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(ddd);
                    // The deletion is saved inside the transaction, so it is undone if a failure
                    // happens while adding.
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }

                // DataSourceReturnStatus must be non-null. If it is null, the exception goes to
                // the catch block, and the deletions above are rolled back when the uncommitted
                // transaction is disposed.
                foreach (var item in DataSourceReturnStatus)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.Add(item);
                    if (item.ReturnStatusErrorDetails != null)
                    {
                        foreach (var drow in item.ReturnStatusErrorDetails)
                        {
                            DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(drow);
                        }
                    }
                    // Changes are saved after each status row inside the transaction, so rows
                    // before a failing one are undone when the catch runs.
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }

                // Commit makes the deletions and additions permanent together. An empty
                // DataSourceReturnStatus leaves no GSTR9 status rows for that client and period.
                await DatabaseReturnStatusContext.SaveChangesAsync();
                tx.Commit();

                // Reached only on success. After a failure IsFormDataChanged stays true, so the
                // next period or view mode change tries the save again.
                IsFormDataChanged = false;
                pendingStatusFilingPeriod = null;
                ProgressPanel.dbLastAction = "GSTR9 Saved Return Status Data to Database.";
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. Callers therefore continue with
                // SaveGSTR9Data and raise their Completed events even after this save failed.
                Logger.DBError(ex, ProgressPanel);
            }
            // Runs after both success and failure. Disposing a transaction that was never
            // committed rolls it back.
            tx?.Dispose();
            InProgress = false;
        }
        #endregion
        #region btnSave_Click
        /// <summary>
        /// Saves status rows and then GSTR9 data in the same order as the change handlers, but does
        /// not reload anything afterwards.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveReturnStatusDataBegin?.Invoke(sender, e);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(sender, e);
                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR9Data();
                SaveDataCompleted?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion
        #region SaveGSTR9Data
        /// <summary>
        /// Saves pending changes in DatabaseContext with the placeholder rows taken out. The
        /// context itself is not reloaded.
        /// </summary>
        public async Task SaveGSTR9Data()
        {
            try
            {
                Logger.Debug("Entered SaveGSTR9Data");
                ProgressPanel.progressText = "Saving...";
                InProgress = true;
                // The short await lets the UI thread process pending updates, such as the progress
                // text, before the save starts.
                await Task.Delay(100);
                // Placeholder rows are removed so they are not written to the database. They are
                // added back only after SaveChangesAsync returns without throwing.
                RemoveBlankRows();
                await DatabaseContext.SaveChangesAsync();
                AddBlankRows(this);
                ProgressPanel.dbLastAction = "Local: GSTR9 Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveGSTR9Data");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Appends five empty Table7OtherReversal rows, each linked to DataSource.Gstr9Id, creating
        /// the collection first if it is null. Each call adds five more, so a list with 3 real rows
        /// ends up with 8. Nothing is added when the Table 7 object is null, and a null DataSource
        /// causes an exception that is logged.
        /// </summary>
        private static void AddBlankRows(GSTR9Upload gstr9upload)
        {
            try
            {
                int cnt;

                cnt = 5;

                if (gstr9upload.Table7_DetailsOfItcReversedAndIneligibleItc != null)
                {
                    if (gstr9upload.Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal == null)
                    {
                        gstr9upload.Table7_DetailsOfItcReversedAndIneligibleItc.OtherReversal = new ObservableCollection<Table7OtherReversal>();
                        cnt = 5;
                    }
                    for (int i = 0; i < cnt; i++)
                    {
                        var ddd = new Table7OtherReversal();
                        ddd.Gstr9Id = gstr9upload.DataSource.Gstr9Id;
                        gstr9upload.Table7_DetailsOfItcReversedAndIneligibleItc.OtherReversal.Add(ddd);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

    }
}
