/*
 * Backs a WPF user control for the annual GSTR9 return with dependency-property wrappers for
 * credentials, the filing period, the view mode, signatory details and two database contexts, plus
 * events raised around each save and load step. When the filing period or the view mode changes,
 * pending edits are saved (return status rows first, then form data), and then status and form
 * data are reloaded, with Begin/Completed events around each step. SaveReturnStatusData replaces
 * the stored status rows for one client, period and form with the in-memory collection.
 * SaveGSTR9Data commits the form context between removing and re-adding blank grid rows. The steps
 * share IsFormDataChanged, blnPreventLoadDataEvent, savingFilingPeriod and InProgress.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.Core.Global;
using static EvviTo.Core.SharedModel;
using String = System.String;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {
        #region Global Members

        public event EventHandler SendWhatsApp;
        
        /// <summary>
        /// Begin/Completed pairs are raised by the property callbacks and btnSave_Click around each
        /// save and load step, with the control or the clicked sender as the source.
        /// </summary>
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

        public event EventHandler DownloadDataCompleted;
        public event EventHandler GenerateJsonCompleted;
        public event EventHandler GetITCCashBalanceCompleted;
        public event EventHandler LoadReturnAckNo;
        public event EventHandler UploadDataCompleted;
        public event EventHandler FileGstr9Completed;
        public event EventHandler SubmitGSTR9Completed;
        public event EventHandler AutoFillCompleted;

        #endregion Global Members

        #region Dependency Properties

        /// <summary>
        /// Each property below is a CLR wrapper over a dependency property, so a binding or a
        /// SetValue call reaches the same stored value and any changed-value callback.
        /// </summary>
        public String GstUserId
        {
            get { return (String)GetValue(GstUserIdProperty); }
            set { SetValue(GstUserIdProperty, value); }
        }

        public String GstPassword
        {
            get { return (String)GetValue(GstPasswordProperty); }
            set { SetValue(GstPasswordProperty, value); }
        }
        public String ReturnAckNo
        {
            get { return (String)GetValue(ReturnAckNoProperty); }
            set { SetValue(ReturnAckNoProperty, value); }
        }
        public String ReturnDate
        {
            get { return (String)GetValue(ReturnDateProperty); }
            set { SetValue(ReturnDateProperty, value); }
        }
        public String FilingPeriod
        {
            get { return (String)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }

        /// <summary>
        /// Period key that SaveReturnStatusData uses in place of FilingPeriod while it is non-null.
        /// It is set only for the save in FilingPeriodCallBack and is cleared to null right after,
        /// so later saves key on FilingPeriod again.
        /// </summary>
        private String savingFilingPeriod;

        /// <summary>
        /// Runs when the filing period changes. Unsaved edits are written first and only then
        /// reloaded, so the status and form data in memory are not discarded. At this point
        /// FilingPeriod already holds the new value, so the save is given the old period's key
        /// explicitly.
        /// </summary>
        private static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9NewUpload GSTR9NewUpload = (GSTR9NewUpload)d;
            // Clears the summary agreement so a tick given for the previous period does not carry
            // into the new one.
            GSTR9NewUpload.chkAgreeWithSummary.IsChecked = false;
            if (GSTR9NewUpload.IsFormDataChanged)
            {
                GSTR9NewUpload.SaveReturnStatusDataBegin?.Invoke(GSTR9NewUpload, null);
                // Example: switching from period A to period B gives e.OldValue = A, so the status
                // rows deleted and re-added are A's rows, not B's.
                GSTR9NewUpload.savingFilingPeriod = (String)e.OldValue;
                await GSTR9NewUpload.SaveReturnStatusData();
                // SaveReturnStatusData catches its own exceptions, so this reset is reached even
                // when that save fails.
                GSTR9NewUpload.savingFilingPeriod = null;
                GSTR9NewUpload.SaveReturnStatusDataCompleted?.Invoke(GSTR9NewUpload, null);

                GSTR9NewUpload.SaveDataBegin?.Invoke(GSTR9NewUpload, null);
                await GSTR9NewUpload.SaveGSTR9Data();
                GSTR9NewUpload.SaveDataCompleted?.Invoke(GSTR9NewUpload, null);
            }

            GSTR9NewUpload.LoadReturnStatusDataBegin?.Invoke(GSTR9NewUpload, new EventArgs());
            // The status reload runs before the form data reload, and it is not awaited.
            GSTR9NewUpload.LoadReturnStatusData();
            GSTR9NewUpload.LoadReturnStatusDataCompleted?.Invoke(GSTR9NewUpload, new EventArgs());

            GSTR9NewUpload.LoadDataBegin?.Invoke(GSTR9NewUpload, new EventArgs());
            await GSTR9NewUpload.LoadGSTR9Data();
            GSTR9NewUpload.LoadDataCompleted?.Invoke(GSTR9NewUpload, new EventArgs());
        }

        public bool HideTaxPayerAction
        {
            get { return (bool)GetValue(HideTaxPayerActionProperty); }
            set { SetValue(HideTaxPayerActionProperty, value); }
        }

        public String ViewMode
        {
            get { return (String)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }

        private static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9NewUpload GSTR9NewUpload = (GSTR9NewUpload)d;
            // Both sides go through ToString, so two nulls compare equal and an unchanged value
            // returns before any restyle or reload.
            if (e.NewValue?.ToString() == e.OldValue?.ToString()) return;
            // Only the exact text "Download Data" gets the yellow style and shows the taxpayer
            // actions. Any other value, null included, takes the default branch.
            switch (GSTR9NewUpload.ViewMode)
            {
                case "Download Data":
                    GSTR9NewUpload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                    GSTR9NewUpload.cboViewMode.Background = System.Windows.Media.Brushes.Yellow;
                    GSTR9NewUpload.HideTaxPayerAction = false;
                    break;
                default:
                    GSTR9NewUpload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                    System.Windows.Media.BrushConverter converter = new System.Windows.Media.BrushConverter();
                    // Colour given as an ARGB hex string, which BrushConverter parses into a brush
                    // for the default combo background.
                    System.Windows.Media.Brush brush = converter.ConvertFromString("#FFBF93F3") as System.Windows.Media.Brush;
                    GSTR9NewUpload.cboViewMode.Background = brush;
                    GSTR9NewUpload.HideTaxPayerAction = true;
                    break;
            }
            // DataSourceCallBack sets this flag while it copies ViewMode from a new data source,
            // so that change only restyles and does not save or reload.
            if (!GSTR9NewUpload.blnPreventLoadDataEvent)
            {
                // Same save-then-reload order as the filing period callback, but with no
                // savingFilingPeriod set, so the status save is keyed on the current FilingPeriod.
                if (GSTR9NewUpload.IsFormDataChanged)
                {
                    GSTR9NewUpload.SaveReturnStatusDataBegin?.Invoke(GSTR9NewUpload, null);
                    await GSTR9NewUpload.SaveReturnStatusData();
                    GSTR9NewUpload.SaveReturnStatusDataCompleted?.Invoke(GSTR9NewUpload, null);

                    GSTR9NewUpload.SaveDataBegin?.Invoke(GSTR9NewUpload, null);
                    await GSTR9NewUpload.SaveGSTR9Data();
                    GSTR9NewUpload.SaveDataCompleted?.Invoke(GSTR9NewUpload, null);
                }
                GSTR9NewUpload.LoadReturnStatusDataBegin?.Invoke(GSTR9NewUpload, new EventArgs());
                GSTR9NewUpload.LoadReturnStatusData();
                GSTR9NewUpload.LoadReturnStatusDataCompleted?.Invoke(GSTR9NewUpload, new EventArgs());

                GSTR9NewUpload.LoadDataBegin?.Invoke(GSTR9NewUpload, new EventArgs());
                await GSTR9NewUpload.LoadGSTR9Data();

            }
        }

        public GSTR9Context DatabaseContext
        {
            get { return (GSTR9Context)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }

        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9NewUpload GSTR9NewUpload = (GSTR9NewUpload)d;
            // The flag is set and left true here. It stays true until DataSourceCallBack sets it
            // back to false.
            GSTR9NewUpload.blnPreventLoadDataEvent = true;

            GSTR9NewUpload.LoadDataBegin?.Invoke(GSTR9NewUpload, new EventArgs());
            // A new form context triggers an immediate reload of the form data from it.
            await GSTR9NewUpload.LoadGSTR9Data();
        }

        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty); }
            set { SetValue(DatabaseReturnStatusContextProperty, value); }
        }

        private static void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9NewUpload GSTR9NewUpload = (GSTR9NewUpload)d;
            GSTR9NewUpload.LoadReturnStatusDataBegin?.Invoke(GSTR9NewUpload, new EventArgs());
            // Replacing the status context reloads the status rows from the new context without
            // waiting for completion.
            GSTR9NewUpload.LoadReturnStatusData();
            GSTR9NewUpload.LoadReturnStatusDataCompleted?.Invoke(GSTR9NewUpload, new EventArgs());
        }

        public Gstr9 DataSource
        {
            get { return (Gstr9)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9NewUpload GSTR9NewUpload = (GSTR9NewUpload)d;
            // Brackets the ViewMode copy so ViewModeCallBack restyles but skips its save and
            // reload. When the new value is null, ViewMode is untouched and the flag still ends
            // false.
            GSTR9NewUpload.blnPreventLoadDataEvent = true;
            if ((Gstr9)e.NewValue != null) GSTR9NewUpload.ViewMode = ((Gstr9)e.NewValue).ViewMode;
            GSTR9NewUpload.blnPreventLoadDataEvent = false;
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
        public Boolean LogUploadDownloadJson
        {
            get { return (Boolean)GetValue(LogUploadDownloadJsonProperty); }
            set { SetValue(LogUploadDownloadJsonProperty, value); }
        }

        public String SignType
        {
            get { return (String)GetValue(SignTypeProperty); }
            set { SetValue(SignTypeProperty, value); }
        }

        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9NewUpload GSTR9NewUpload = (GSTR9NewUpload)d;
            // Unchanged values, null to null included, leave signIDDesc and SignID as they are.
            if (e.NewValue?.ToString() == e.OldValue?.ToString()) return;
            // ToUpper makes the match case-insensitive. For example, "eSign" becomes "ESIGN" and
            // selects the Aadhaar number. A null SignType, or "DSC", falls to the default and
            // selects the PAN, the same as EVC.
            switch (GSTR9NewUpload.SignType?.ToUpper())
            {
                case "ESIGN":
                    GSTR9NewUpload.signIDDesc = "Auth. Person Aadhar No.";
                    GSTR9NewUpload.SignID = GSTR9NewUpload.AuthPersonAadhaar;
                    break;
                case "EVC":
                    GSTR9NewUpload.signIDDesc = "Auth. Person PAN";
                    GSTR9NewUpload.SignID = GSTR9NewUpload.AuthPersonPAN;
                    break;
                default:
                    GSTR9NewUpload.signIDDesc = "Auth. Person PAN";
                    GSTR9NewUpload.SignID = GSTR9NewUpload.AuthPersonPAN;
                    break;
            }
        }

        public ObservableCollection<ListAuthPersonItem> AuthSignatory
        {
            get { return (ObservableCollection<ListAuthPersonItem>)GetValue(AuthSignatoryProperty); }
            set { SetValue(AuthSignatoryProperty, value); }
        }
        /// <summary>
        /// Holds the PAN or the Aadhaar number, depending on SignType. It is set by the SignType,
        /// PAN and Aadhaar callbacks and by the signatory combo selection.
        /// </summary>
        private string SignID
        {
            get { return (String)GetValue(SignIDProperty); }
            set { SetValue(SignIDProperty, value); }
        }

        private String EVCOTP
        {
            get { return (String)GetValue(EVCOTPProperty); }
            set { SetValue(EVCOTPProperty, value); }
        }

        public String BranchName
        {
            get { return (String)GetValue(BranchNameProperty); }
            set { SetValue(BranchNameProperty, value); }
        }
        public String AuthPersonName
        {
            get { return (String)GetValue(AuthPersonNameProperty); }
            set { SetValue(AuthPersonNameProperty, value); }
        }

        private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9NewUpload GSTR9NewUpload = (GSTR9NewUpload)d;
            // Reapplies the current SignID as the combo's selected value so the visible signatory
            // follows the stored identifier.
            GSTR9NewUpload.cboSignName.SelectedValue = GSTR9NewUpload.SignID;
        }


        private void PANFromName_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The handler also fires when the selection is cleared, and nothing is changed then.
            if (cboSignName.SelectedItem == null) return;
            // Each lookup matches on Name and takes the first hit. If two signatories share a
            // name, the first one's PAN, designation and city are used. If none match, all three
            // become null.
            SignID = AuthSignatory.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.PAN).FirstOrDefault();
            AuthDesignation = AuthSignatory.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.Designation).FirstOrDefault();
            AuthCityDistrict = AuthSignatory.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name).Select(x => x.CityDistrict).FirstOrDefault();
        }

        public String AuthPersonPAN
        {
            get { return (String)GetValue(AuthPersonPANProperty); }
            set { SetValue(AuthPersonPANProperty, value); }
        }

        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9NewUpload GSTR9NewUpload = (GSTR9NewUpload)d;
            // These comparisons are case-sensitive, unlike SignTypeCallBack. A SignType of "dsc"
            // leaves SignID unchanged here even though SignTypeCallBack would map it to the PAN.
            if (GSTR9NewUpload.SignType == "DSC" || GSTR9NewUpload.SignType == "EVC") GSTR9NewUpload.SignID = GSTR9NewUpload.AuthPersonPAN;
        }

        public String AuthPersonAadhaar
        {
            get { return (String)GetValue(AuthPersonAadhaarProperty); }
            set { SetValue(AuthPersonAadhaarProperty, value); }
        }

        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9NewUpload GSTR9NewUpload = (GSTR9NewUpload)d;
            // Only the exact text "ESign" copies the Aadhaar number into SignID. Other casings are
            // handled only by SignTypeCallBack.
            if (GSTR9NewUpload.SignType == "ESign") GSTR9NewUpload.SignID = GSTR9NewUpload.AuthPersonAadhaar;
        }


        private String AuthDesignation
        {
            get { return (String)GetValue(AuthDesignationProperty); }
            set { SetValue(AuthDesignationProperty, value); }
        }

        private String AuthCityDistrict
        {
            get { return (String)GetValue(AuthCityDistrictProperty); }
            set { SetValue(AuthCityDistrictProperty, value); }

        }
        public TaxPayerInfo TPInformation
        {
            get { return (TaxPayerInfo)GetValue(TPInformationProperty); }
            set { SetValue(TPInformationProperty, value); }
        }

        public String GSTPortalUserName
        {
            get { return (String)GetValue(GSTPortalUserNameProperty); }
            set { SetValue(GSTPortalUserNameProperty, value); }
        }
        public String GSTPortalPassword
        {
            get { return (String)GetValue(GSTPortalPasswordProperty); }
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

        public String ReturnStatus
        {
            get { return (String)GetValue(ReturnStatusProperty); }
            set { SetValue(ReturnStatusProperty, value); }
        }

        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9NewUpload GSTR9NewUpload = (GSTR9NewUpload)d;
            // The check is null-safe, and a null ReturnStatus enables the tabs. Any status
            // containing "Return Filed" anywhere in its text locks the tabs listed here.
            if (GSTR9NewUpload?.ReturnStatus?.Contains("Return Filed") ?? false)
            {
                // Only the tabs named in these two blocks are toggled. Other tabs keep whatever
                // state they already had.
                GSTR9NewUpload.Tab4.IsEnabled = false;
                GSTR9NewUpload.Tab5.IsEnabled = false;
                GSTR9NewUpload.Tab6.IsEnabled = false;
                GSTR9NewUpload.Tab7.IsEnabled = false;
                GSTR9NewUpload.Tab8.IsEnabled = false;
                GSTR9NewUpload.Tab9.IsEnabled = false;
                GSTR9NewUpload.Tab10.IsEnabled = false;
                GSTR9NewUpload.Tab14.IsEnabled = false;
                GSTR9NewUpload.Tab15.IsEnabled = false;
                GSTR9NewUpload.Tab16.IsEnabled = false;
                GSTR9NewUpload.Tab17.IsEnabled = false;
                GSTR9NewUpload.Tab18.IsEnabled = false;
            }
            else
            {
                GSTR9NewUpload.Tab4.IsEnabled = true;
                GSTR9NewUpload.Tab5.IsEnabled = true;
                GSTR9NewUpload.Tab6.IsEnabled = true;
                GSTR9NewUpload.Tab7.IsEnabled = true;
                GSTR9NewUpload.Tab8.IsEnabled = true;
                GSTR9NewUpload.Tab9.IsEnabled = true;
                GSTR9NewUpload.Tab10.IsEnabled = true;
                GSTR9NewUpload.Tab14.IsEnabled = true;
                GSTR9NewUpload.Tab15.IsEnabled = true;
                GSTR9NewUpload.Tab16.IsEnabled = true;
                GSTR9NewUpload.Tab17.IsEnabled = true;
                GSTR9NewUpload.Tab18.IsEnabled = true;
            }
        }

        #region LicenseVersion
        public Boolean LicenseVersion
        {
            get { return (Boolean)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }

        public String LicenseYear
        {
            get { return (String)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9NewUpload GSTR9NewUpload = (GSTR9NewUpload)d;
            // The current LicenseVersion is passed in together with LicenseYear and FY, and the
            // result replaces it.
            GSTR9NewUpload.LicenseVersion = Shared.CheckFYLicenseAvailable(GSTR9NewUpload.LicenseYear, GSTR9NewUpload.FY, GSTR9NewUpload.LicenseVersion);
        }

        /// <summary>
        /// The filing period and view mode callbacks check this flag before saving on their own.
        /// SaveReturnStatusData clears it only after all its commits succeed.
        /// </summary>
        public Boolean IsFormDataChanged
        {
            get { return (Boolean)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }

        public GSTR1Context Gstr1DBContext
        {
            get { return (GSTR1Context)GetValue(Gstr1DBContextProperty); }
            set { SetValue(Gstr1DBContextProperty, value); }
        }
        #endregion LicenseVersion

        #endregion Dependency Properties

        #region Functions

        #region ReturnStatus

        /// <summary>
        /// Stores the in-memory return status rows by first deleting and committing the existing
        /// rows for this client, period and form, then adding each current row with its error
        /// details. Progress text and InProgress are set around the work, and any exception is
        /// logged through the progress panel instead of being thrown.
        /// </summary>
        public async Task SaveReturnStatusData()
        {
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                // During a filing period switch this is the old period. Otherwise it is the
                // current FilingPeriod.
                var period = savingFilingPeriod ?? this.FilingPeriod;
                // Rows are filtered by TaxPayerID, the chosen period and the form name "GSTR9".
                // ToList materialises them so RemoveRange gets a fixed set.
                var ds = new ObservableCollection<ReturnStatusModel>(DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == this.TaxPayerID && s.FilingPeriod == period && s.FormName == "GSTR9").ToList());
                if (ds != null)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(ds);
                    // The deletion is committed on its own before any rows are re-added. An empty
                    // match makes RemoveRange a no-op.
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                // Each status row is added with its error details and committed one at a time. An
                // empty collection leaves the period with no stored status rows, and a null
                // collection throws into the catch below.
                foreach (var item in DataSourceReturnStatus)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.Add(item);
                    if (item.ReturnStatusErrorDetails != null)
                    {
                        foreach (var Error in item.ReturnStatusErrorDetails)
                        {
                            DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(Error);
                        }
                    }
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                await DatabaseReturnStatusContext.SaveChangesAsync();
                // Only reached when every commit succeeded. After an exception the flag stays
                // true, so the next period or view change saves again.
                IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "GSTR9 Saved Return Status Data to Database.";
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Reset on both the success and the failure path, because the catch does not rethrow.
            InProgress = false;
        }

        /// <summary>
        /// Manual save: status rows first, then form data, each wrapped in its Begin/Completed
        /// events with the button's sender and args.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveReturnStatusDataBegin?.Invoke(sender, e);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(sender, e);

                // Both save methods swallow their own exceptions, so a failed status save still
                // lets the form data save and its events run.
                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR9Data();
                SaveDataCompleted?.Invoke(sender, e);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion ReturnStatus
        /// <summary>
        /// Commits pending changes in the form context. RemoveBlankRows runs before the commit and
        /// AddBlankRows after it, so the rows appended afterwards are not part of this commit.
        /// Errors are logged through the progress panel and InProgress is reset on every path.
        /// </summary>
        public async Task SaveGSTR9Data()
        {
            try
            {
                Logger.Debug("Entered SaveGSTR9Data");
                ProgressPanel.progressText = "Saving...";
                InProgress = true;
                // Awaiting the delay gives control back to the dispatcher for 100 ms, so the
                // progress text and InProgress can render before the synchronous row cleanup.
                await Task.Delay(100);
                RemoveBlankRows();
                await DatabaseContext.SaveChangesAsync();
                // Blank rows are restored after the commit so the grid again offers empty entry
                // rows.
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

        #region BlankRows

        /// <summary>
        /// Appends empty OtherReversal rows to Table 7 so the grid has rows to type into. Nothing
        /// happens when the Table 7 object is null, and any exception is logged, not thrown.
        /// </summary>
        private static void AddBlankRows(GSTR9NewUpload GSTR9NewUpload)
        {
            try
            {
                // Every call appends five rows, whether or not the collection already holds rows.
                int Rows = 5;
                if (GSTR9NewUpload.Table7_DetailsOfItcReversedAndIneligibleItc != null)
                {
                    // Creates the collection when it is missing so the rows below have somewhere
                    // to go.
                    if (GSTR9NewUpload.Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal == null)
                    {
                        GSTR9NewUpload.Table7_DetailsOfItcReversedAndIneligibleItc.OtherReversal = new ObservableCollection<Gstr9.Table7OtherReversal>();
                        Rows = 5;
                    }
                    for (int r = 0; r < Rows; r++)
                    {
                        var NewRow = new Gstr9.Table7OtherReversal();
                        // Each new row is tied to the current return through its Gstr9Id. If
                        // DataSource is null, this throws, the loop stops, and the error is logged
                        // below.
                        NewRow.Gstr9Id = GSTR9NewUpload.DataSource.Gstr9Id;
                        GSTR9NewUpload.Table7_DetailsOfItcReversedAndIneligibleItc.OtherReversal.Add(NewRow);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged only. Rows added before a failure stay in the collection.
                Logger.Error(e);
            }
        }

        #endregion BlankRows

        #endregion Functions
    }
}
