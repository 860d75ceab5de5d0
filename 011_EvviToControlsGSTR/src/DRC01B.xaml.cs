/*
 * A WPF user control that keeps DRC-01B compliance intimations for one taxpayer in a local Entity
 * Framework context. It fetches the reference list and each reference's summary from the GST
 * return-compliance API, lets the user edit reply rows in data grids, and then uploads or files
 * the Part-B reply. Setting DatabaseContext runs LoadDRC01BData, which sets DataSource and
 * DRC01BID; viewing or loading a reference then sets DataSourceReferenceDetail, which every later
 * summary, upload, filing and preview step reads. Each server action saves pending edits first,
 * builds JSON, checks it against a named schema and calls the server only when the check passes.
 * SignType and SignID are kept in step by property callbacks, and an optional timer polls for a
 * forwarded EVC OTP.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO.Compression;
using System.Threading.Tasks;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Core;
using static EvviTo.JsonModels.ReturnComplianceDRC01BJsonModel;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.API;
using System.Windows.Input;
using Newtonsoft.Json;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Buffer = System.Buffer;
using System.Net.WebSockets;
using System.Globalization;
using System.Data.Entity;
using GenerateUDIN;
using System.Security.Cryptography;
using WordDocument = Syncfusion.DocIO.DLS.WordDocument;
using BookmarksNavigator = Syncfusion.DocIO.DLS.BookmarksNavigator;
using IWTable = Syncfusion.DocIO.DLS.IWTable;
using WTextBody = Syncfusion.DocIO.DLS.WTextBody;
using FormatType = Syncfusion.DocIO.FormatType;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for DRC01B.xaml
    /// </summary>
    public partial class DRC01B : ApiUCBase
    {
        /// <summary>
        /// One logger shared by all instances; every handler below sends caught exceptions here, or
        /// through its DBError and APIError helpers, instead of letting them escape to the UI.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(DRC01B));
        /// <summary>
        /// Holds the error list from the last failed schema check. It is cleared before each new
        /// check and replaced only when the check fails with a non-null list.
        /// </summary>
        public IList<string> SchemaErrorList { get; set; }
        /// <summary>
        /// The default Style is looked up in application resources when the type is initialised.
        /// FindResource throws if the key is missing, so the resource must exist before this
        /// control is first used.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty = DependencyProperty.Register("GroupAreaBackground", typeof(Style), typeof(DRC01B), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style));
        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }
        /// <summary>
        /// Holds the session that the OTP timer and CheckForOTPonCloud read. It is set only after
        /// an EVC OTP request succeeds, so those paths assume that request has run.
        /// </summary>
        private GSTSession _Session { get; set; }
        /// <summary>
        /// Designation of the signatory chosen in the name combo. It is written by
        /// PANFromName_SelectionChanged and read when the preview document is filled.
        /// </summary>
        public static readonly DependencyProperty AuthDesignationProperty = DependencyProperty.Register("AuthDesignation", typeof(string), typeof(DRC01B), new PropertyMetadata(string.Empty));
        private string AuthDesignation
        {
            get { return (string)GetValue(AuthDesignationProperty); }
            set { SetValue(AuthDesignationProperty, value); }
        }
        /// <summary>
        /// When true, the preview step offers to pass the generated PDF to the SendWhatsApp event
        /// after opening it.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(DRC01B), new PropertyMetadata(false));
        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        
        #region Events
        /// <summary>
        /// Raised by the preview step with the sender set to null and event arguments carrying the
        /// PDF as base64, a message text and the file name.
        /// </summary>
        public event EventHandler SendWhatsApp;
        public event EventHandler SaveDataBegin;
        public event EventHandler SaveDataCompleted;
        /// <summary>
        /// LoadDataBegin and LoadDataCompleted bracket the automatic load that runs whenever
        /// DatabaseContext is assigned.
        /// </summary>
        public event EventHandler LoadDataBegin;
        public event EventHandler LoadDataCompleted;
        public event EventHandler DownloadDataCompleted;
        #endregion
        #region Properties

        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register("LicenseYear", typeof(string), typeof(DRC01B), new PropertyMetadata(null));

        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }
        /// <summary>
        /// Assigning a context, including replacing one, runs DatabaseContextCallBack and so
        /// reloads the header record.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextProperty = DependencyProperty.Register("DatabaseContext", typeof(MasterContext), typeof(DRC01B), new PropertyMetadata(null, DatabaseContextCallBack));

        public MasterContext DatabaseContext
        {
            get { return (MasterContext)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }

        /// <summary>
        /// The handler is async void, so the property setter returns before loading finishes.
        /// Listeners should wait for LoadDataCompleted, which is raised only after LoadDRC01BData
        /// has returned, including when that load logged an error.
        /// </summary>
        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            //This is invoked when Databse is attached over here. We need to call 
            // loadDRC01Data.
            DRC01B DRC01Bupload = (DRC01B)d;
            DRC01Bupload.LoadDataBegin?.Invoke(DRC01Bupload, new EventArgs());
            await DRC01Bupload.LoadDRC01BData();
            DRC01Bupload.LoadDataCompleted?.Invoke(DRC01Bupload, new EventArgs());
        }

        /// <summary>
        /// The header record for the current taxpayer, set by LoadDRC01BData. The reference list
        /// fetched from the API is pushed into it, and btnViewRefDetail_Click picks references out
        /// of its ReferenceIDList.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(DRC01BModel), typeof(DRC01B), new PropertyMetadata(null, DataSourceCallBack));

        public DRC01BModel DataSource
        {
            get { return (DRC01BModel)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        private DRC01BModel _DataSource { get; set; }
        /// <summary>
        /// The change callback is registered but empty, so assigning DataSource only updates
        /// bindings.
        /// </summary>
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// The reference record every later action works on. Its change callback decides whether
        /// the upload and Part-B save panels are shown.
        /// </summary>
        public static readonly DependencyProperty DataSourceReferenceDetailProperty = DependencyProperty.Register("DataSourceReferenceDetail", typeof(DRC01BModel.DbReferenceIdDetail), typeof(DRC01B), new PropertyMetadata(null, DataSourceReferenceDetailCallBack));

        public DRC01BModel.DbReferenceIdDetail DataSourceReferenceDetail
        {
            get { return (DRC01BModel.DbReferenceIdDetail)GetValue(DataSourceReferenceDetailProperty); }
            set { SetValue(DataSourceReferenceDetailProperty, value); }
        }
        private DRC01BModel.DbReferenceIdDetail _DataSourceReferenceDetail { get; set; }
        /// <summary>
        /// WPF runs this only when a different object is assigned, so changing Status on the same
        /// object later does not re-run it. The panels are hidden only when Status is exactly
        /// "CMPLT"; every other value, null included, shows them.
        /// </summary>
        private static void DataSourceReferenceDetailCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DRC01B DRC01Bupload = (DRC01B)d;
            if (DRC01Bupload?.DataSourceReferenceDetail?.Status == "CMPLT")
            {
                DRC01Bupload.brdUploadResponse.Visibility = Visibility.Collapsed;
                DRC01Bupload.brdPartBReplySave.Visibility = Visibility.Collapsed;
            }
            else
            {
                DRC01Bupload.brdUploadResponse.Visibility = Visibility.Visible;
                DRC01Bupload.brdPartBReplySave.Visibility = Visibility.Visible;
            }
        }



        /// <summary>
        /// Set by Schedule_RowValidated after any grid row is validated. The shown code never
        /// resets it, so callers own clearing it.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty =
            DependencyProperty.Register("IsFormDataChanged", typeof(bool), typeof(DRC01B), new PropertyMetadata(false));

        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }



        /// <summary>
        /// When true, generated upload and filing JSON is written to a DRC01B_Json folder under the
        /// application base directory, and the flag is also passed to each API call.
        /// </summary>
        public static readonly DependencyProperty LogUploadDownloadJsonProperty = DependencyProperty.Register("LogUploadDownloadJson", typeof(bool), typeof(DRC01B), new PropertyMetadata(false));
        public bool LogUploadDownloadJson
        {
            get { return (bool)GetValue(LogUploadDownloadJsonProperty); }
            set { SetValue(LogUploadDownloadJsonProperty, value); }
        }

        public static readonly DependencyProperty IsCorporateVersionProperty = DependencyProperty.Register("IsCorporateVersion", typeof(bool), typeof(DRC01B), new PropertyMetadata(false));
        public bool IsCorporateVersion
        {
            get { return (bool)GetValue(IsCorporateVersionProperty); }
            set { SetValue(IsCorporateVersionProperty, value); }
        }
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(DRC01B), new PropertyMetadata(false));
        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }
        /// <summary>
        /// Chooses the signing method sent with the filing. Its callback copies the matching
        /// identifier into SignID.
        /// </summary>
        public static readonly DependencyProperty SignTypeProperty = DependencyProperty.Register("SignType", typeof(string), typeof(DRC01B), new PropertyMetadata(string.Empty, SignTypeCallBack));
        public string SignType
        {
            get { return (string)GetValue(SignTypeProperty); }
            set { SetValue(SignTypeProperty, value); }
        }

        /// <summary>
        /// The switch upper-cases the value, so "esign" and "ESign" both pick the Aadhaar number;
        /// "EVC", "DSC" and any other value use the PAN. The constructor sets "DSC", which differs
        /// from the empty default, so the default branch runs once at start-up.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (DRC01B)d;
            //this will not fire for every property change, only the whole object.
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
                return;

            switch (control.SignType?.ToUpper())
            {
                case "ESIGN":
                    control.signIDDesc = "Auth. Person Aadhar No.";
                    control.SignID = control.AuthPersonAadhaar;
                    break;
                case "EVC":
                    control.signIDDesc = "Auth. Person PAN";
                    control.SignID = control.AuthPersonPAN;
                    break;
                default:
                    control.signIDDesc = "Auth. Person PAN";
                    control.SignID = control.AuthPersonPAN;
                    break;
            }
        }

        /// <summary>
        /// Signatory list that feeds the name combo. PANFromName_SelectionChanged looks up PAN,
        /// designation and name in it by matching Name.
        /// </summary>
        public static readonly DependencyProperty AuthSignatoryProperty = DependencyProperty.Register("AuthSignatory", typeof(ObservableCollection<ListAuthPersonItem>), typeof(DRC01B), new PropertyMetadata(null));
        public ObservableCollection<ListAuthPersonItem> AuthSignatory
        {
            get { return (ObservableCollection<ListAuthPersonItem>)GetValue(AuthSignatoryProperty); }
            set { SetValue(AuthSignatoryProperty, value); }
        }
        /// <summary>
        /// Identifier passed to the EVC OTP request and to the filing call. Depending on SignType
        /// it holds either the PAN or the Aadhaar number.
        /// </summary>
        public static readonly DependencyProperty SignIDProperty = DependencyProperty.Register("SignID", typeof(string), typeof(DRC01B), new PropertyMetadata(string.Empty));
        private string SignID
        {
            get { return (string)GetValue(SignIDProperty); }
            set { SetValue(SignIDProperty, value); }
        }

        /// <summary>
        /// OTP sent with the filing call. CheckForOTPonCloud fills it when the fetched reply is
        /// exactly six characters, and its check also accepts a six-character value already entered
        /// here.
        /// </summary>
        public static readonly DependencyProperty EVCOTPProperty = DependencyProperty.Register("EVCOTP", typeof(string), typeof(DRC01B), new PropertyMetadata(string.Empty));
        private string EVCOTP
        {
            get { return (string)GetValue(EVCOTPProperty); }
            set { SetValue(EVCOTPProperty, value); }
        }
        public static readonly DependencyProperty BranchNameProperty = DependencyProperty.Register("BranchName", typeof(string), typeof(DRC01B), new PropertyMetadata(string.Empty));
        public string BranchName
        {
            get { return (string)GetValue(BranchNameProperty); }
            set { SetValue(BranchNameProperty, value); }
        }
        public static readonly DependencyProperty AuthNameProperty = DependencyProperty.Register("AuthName", typeof(string), typeof(DRC01B), new PropertyMetadata(string.Empty));
        private string AuthName
        {
            get { return (string)GetValue(AuthNameProperty); }
            set { SetValue(AuthNameProperty, value); }
        }
        public static readonly DependencyProperty AuthPersonNameProperty = DependencyProperty.Register("AuthPersonName", typeof(string), typeof(DRC01B), new PropertyMetadata(null, AuthPersonNameCallback));
        public string AuthPersonName
        {
            get { return (string)GetValue(AuthPersonNameProperty); }
            set { SetValue(AuthPersonNameProperty, value); }
        }
        /// <summary>
        /// Tries to select the combo entry whose selected value equals the current SignID. What
        /// counts as the selected value depends on the combo's binding setup.
        /// </summary>
        private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DRC01B PAN = (DRC01B)d;
            PAN.cboSignName.SelectedValue = PAN.SignID;
        }

        /// <summary>
        /// With no selection the fields keep their last values. Otherwise each field comes from the
        /// first signatory whose Name equals the selected item's Name, so with duplicate names the
        /// first entry wins.
        /// </summary>
        private void PANFromName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboSignName.SelectedItem == null)
            {
                return;
            }

            SignID = AuthSignatory?.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name)
                .Select(x => x.PAN).FirstOrDefault();
            AuthDesignation = AuthSignatory.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name)
                .Select(x => x.Designation).FirstOrDefault();
            AuthName = AuthSignatory.Where(x => x.Name == ((ListAuthPersonItem)cboSignName.SelectedItem).Name)
                .Select(x => x.Name).FirstOrDefault();
        }
        public static readonly DependencyProperty AuthPersonPANProperty = DependencyProperty.Register("AuthPersonPAN", typeof(string), typeof(DRC01B), new PropertyMetadata(string.Empty, AuthPANCallback));
        public string AuthPersonPAN
        {
            get { return (string)GetValue(AuthPersonPANProperty); }
            set { SetValue(AuthPersonPANProperty, value); }
        }
        /// <summary>
        /// The comparison is case-sensitive and only "DSC" or "EVC" copy the PAN into SignID. For
        /// any other SignType a new PAN leaves SignID alone.
        /// </summary>
        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DRC01B PAN = (DRC01B)d;
            if (PAN.SignType == "DSC" || PAN.SignType == "EVC")
            {
                PAN.SignID = PAN.AuthPersonPAN;
            }
        }
        private static readonly DependencyProperty AuthPersonAadhaarProperty = DependencyProperty.Register("AuthPersonAadhaar", typeof(string), typeof(DRC01B), new PropertyMetadata(string.Empty, AuthPersonAadhaarCallBack));
        public string AuthPersonAadhaar
        {
            get { return (string)GetValue(AuthPersonAadhaarProperty); }
            set { SetValue(AuthPersonAadhaarProperty, value); }
        }
        /// <summary>
        /// Only the exact value "ESign" copies the new Aadhaar number into SignID. This differs
        /// from SignTypeCallBack, which upper-cases before comparing.
        /// </summary>
        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DRC01B AUID = (DRC01B)d;
            if (AUID.SignType == "ESign")
            {
                AUID.SignID = AUID.AuthPersonAadhaar;
            }
        }
        private static readonly DependencyProperty signIDDescProperty = DependencyProperty.Register("signIDDesc", typeof(string), typeof(DRC01B), new PropertyMetadata(string.Empty));
        private string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set { SetValue(signIDDescProperty, value); }
        }
        /// <summary>
        /// Countdown in seconds for the auto-fetch window. It is reset to 300 each time a new OTP
        /// is requested and decremented once per timer tick.
        /// </summary>
        private int SecondsElapsed = 300; // 300Sec=5mintues

        /// <summary>
        /// The timer ticks every 1000 ms on a thread-pool thread, which is why the actual fetch is
        /// sent to the UI dispatcher in OTPTimerTick.
        /// </summary>
        private System.Timers.Timer timOTP = new System.Timers.Timer(1000);
        /// <summary>
        /// Counts fetch attempts for the status message. It is only incremented here, so the number
        /// shown keeps rising across OTP requests.
        /// </summary>
        private int FetchOTPAttempt = 0;
        private TimeSpan tSpan;
        /// <summary>
        /// Stops a new fetch from starting while the previous one is still awaiting its reply.
        /// CheckForOTPonCloud clears it only after a failed attempt.
        /// </summary>
        bool OTPFetchInProgress = false;
        /// <summary>
        /// Transaction id used when querying for the forwarded OTP. It is the session TxnID from
        /// character index 10 onward.
        /// </summary>
        private string EvcOTPTxnID;


        /// <summary>
        /// Key of the taxpayer's header row, set by LoadDRC01BData. New reference rows created in
        /// LoadDRC01BReferenceDetail take it as their parent id, so it stays 0 until that load has
        /// run.
        /// </summary>
        private int DRC01BID = 0;
        private int DRC01BRefId = 0;

        #endregion

        #region UI Events Handlers
        /// <summary>
        /// Licence registration failures are swallowed so the control still builds. The layout
        /// root's DataContext is the control itself, so the XAML binds straight to these dependency
        /// properties.
        /// </summary>
        public DRC01B()
        {
            InitializeComponent();
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {
            }
            SignType = "DSC";
            ProgressPanel = new ProgressControlModel();
            DRC01BLayoutRoot.DataContext = this;
            GstSession = new GSTSession(this, true, true);
        }
        /// <summary>
        /// On load, the session's return period and financial year come from the current reference;
        /// with no reference both become empty strings.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                GstSession.ReturnPeriod = (DataSourceReferenceDetail?.FilingPeriod ?? "");
                GstSession.ReturnFilingFY = (DataSourceReferenceDetail?.FY ?? "");
            }
        }
        /// <summary>
        /// Pads the ARN grid so it always shows at least four rows for entry. For example, a
        /// reference with one saved ARN gets three blanks, and four or more existing rows give a
        /// zero or negative count, so nothing is added. If the reference itself is null, the
        /// exception is caught and ignored, and nothing is added.
        /// </summary>
        private static void AddBlankRows(DRC01B drc01BUpload)
        {
            try
            {
                int blankRows = 0;
                if (drc01BUpload.DataSourceReferenceDetail != null && drc01BUpload.DataSourceReferenceDetail.ARNDetails == null)
                {
                    drc01BUpload.DataSourceReferenceDetail.ARNDetails = new ObservableCollection<DRC01BModel.DbReferenceIdDetail.DbARNDetail>();
                    blankRows = 4;
                }
                else
                {
                    // This branch also runs when the reference is null, which throws and falls
                    // through to the silent catch.
                    blankRows = drc01BUpload.DataSourceReferenceDetail.ARNDetails.Count > 0 ? 4 - drc01BUpload.DataSourceReferenceDetail.ARNDetails.Count : 4;
                }

                if (blankRows > 0)
                {
                    for (int p = 0; p < blankRows; p++)
                    {
                        // Each blank row carries the parent reference id and an empty
                        // TaxpayerAction, and leaves ARN empty. RemoveBlankRows uses that empty
                        // ARN to drop the row before saving.
                        DRC01BModel.DbReferenceIdDetail.DbARNDetail dbaRN = new DRC01BModel.DbReferenceIdDetail.DbARNDetail();
                        dbaRN.Drc01BRefId = drc01BUpload.DataSourceReferenceDetail.Drc01BRefId;
                        dbaRN.TaxpayerAction = "";
                        drc01BUpload.DataSourceReferenceDetail.ARNDetails.Add(dbaRN);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Runs when a grid begins a new row. Reflection finds every property whose description
        /// contains "ObservableCollection" and gives it a fresh empty collection of the same closed
        /// generic type; a property of ObservableCollection&lt;DbARNDetail&gt;, for example, gets a
        /// new ObservableCollection&lt;DbARNDetail&gt;(), so detail grids under the new row have a
        /// non-null list to add to.
        /// </summary>
        private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {
            try
            {
                foreach (var item in e.NewObject.GetType().GetProperties())
                {
                    if (item.ToString().Contains("ObservableCollection"))
                    {
                        var oc = e.NewObject.GetType().GetProperty(item.Name);
                        Type typeToCreate = typeof(ObservableCollection<>);
                        Type[] args = oc.PropertyType.GetGenericArguments();
                        object o = Activator.CreateInstance(typeToCreate.MakeGenericType(args));
                        oc.SetValue(e.NewObject, o);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The Delete key sets the current cell's bound property to null instead of removing the
        /// row. The row comes from the first selected cell in cell mode or the first selected item
        /// otherwise; with nothing selected, indexing throws and the error is only logged.
        /// </summary>
        private void GridKeyDownEvent(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Delete)
                {
                    SfDataGrid grid = (SfDataGrid)sender;
                    object rowdata = grid.SelectionUnit == GridSelectionUnit.Cell ?
                            grid.GetSelectedCells()[0].RowData
                          : grid.SelectedItems[0];

                    var propValue = grid.View.GetPropertyAccessProvider().GetValue(rowdata, grid.CurrentColumn.MappingName);
                    // An already-null cell needs no write, so the handler returns without touching
                    // the view.
                    if (propValue == null)
                        return;
                    else
                    {
                        var mycolumn = grid.CurrentColumn.MappingName;
                        Syncfusion.Data.Extensions.PropertyDescriptorExtensions.SetValue(grid.View.GetItemProperties(), rowdata, null, mycolumn);
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }
        /// <summary>
        /// Removes every ARN row whose ARN is null or empty from the context, so the blank padding
        /// rows added by AddBlankRows are not written to the database. A null reference makes this
        /// throw, and the error is only logged.
        /// </summary>
        private void RemoveBlankRows()
        {
            try
            {
                if (DataSourceReferenceDetail.ARNDetails != null)
                {
                    var dbARNDeatilsList = new List<DRC01BModel.DbReferenceIdDetail.DbARNDetail>();
                    dbARNDeatilsList = new List<DRC01BModel.DbReferenceIdDetail.DbARNDetail>(DataSourceReferenceDetail.ARNDetails.Where(x => string.IsNullOrEmpty(x.ARN)).ToList());
                    if (dbARNDeatilsList != null && dbARNDeatilsList.Count > 0)
                        DatabaseContext.dbDrc01BARNDetail.RemoveRange(dbARNDeatilsList);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Commits every pending context change, including grid edits and rows marked for deletion.
        /// The short delay gives the dispatcher a chance to show "Saving..." before the blocking
        /// work starts. Failures are reported to the progress panel, and InProgress is cleared on
        /// every path.
        /// </summary>
        public async Task SaveDRC01BDetails()
        {
            try
            {
                Logger.Debug("Entered SaveDRC01BDetails");
                InProgress = true;
                ProgressPanel.progressText = "Saving...";
                await Task.Delay(100);
                // The blank ARN rows must be dropped before SaveChangesAsync, or they would be
                // inserted as empty records.
                RemoveBlankRows();
                await DatabaseContext.SaveChangesAsync();
                ProgressPanel.dbLastAction = "Local: DRC01B Saved to Database.";
                ProgressPanel.progressText = "";
                Logger.Debug("Exited SaveDRC01BDetails");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        /// <summary>
        /// Finds the taxpayer's header row by ClientId. If none exists, one is created, tagged with
        /// form type and GSTIN, and saved at once, so DRC01BID can be read from the entity after
        /// the insert. Returns immediately when no context is attached.
        /// </summary>
        public async Task LoadDRC01BData()
        {
            try
            {
                if (DatabaseContext == null)
                    return;
                Logger.Debug("Entered LoadDRC01BData");
                InProgress = true;
                ProgressPanel.progressText = "Loading...";
                await Task.Delay(100);
                var DbDRC01BRes = await DatabaseContext.dbDRC01B
                    .FirstOrDefaultAsync(s => s.ClientId == TaxPayerID);
                if (DbDRC01BRes != null)
                {
                    DRC01BID = DbDRC01BRes.Drc01BId;
                    ProgressPanel.dbLastAction = "DRC01B Loaded";
                }
                else
                {
                    DbDRC01BRes = DatabaseContext.dbDRC01B.Create();
                    DbDRC01BRes.ClientId = TaxPayerID;
                    DbDRC01BRes.FormType = "DRC01B";
                    DbDRC01BRes.GSTIN = GSTIN;

                    DatabaseContext.dbDRC01B.Add(DbDRC01BRes);
                    await DatabaseContext.SaveChangesAsync();
                    DRC01BID = DbDRC01BRes.Drc01BId;

                    ProgressPanel.dbLastAction = "DRC01B Loaded";
                }
                // GSTIN is written again on an existing row too, so a loaded record always carries
                // the control's current GSTIN; the change is stored with the next save.
                DbDRC01BRes.GSTIN = GSTIN;
                DataSource = DbDRC01BRes;

                InProgress = true;
                sfReferenceDetails.GroupColumnDescriptions.Clear();
                Logger.Debug("Exit LoadDRC01BData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        /// <summary>
        /// Loads the reference row for one reference id and period pair, or creates it with the FY
        /// derived from the period and DRC01BID as its parent. It then makes that row current and
        /// pads its ARN grid. LoadDRC01BData should run first so the parent id is not 0.
        /// </summary>
        public async Task LoadDRC01BReferenceDetail(string RefID, string TaxPeriod)
        {
            try
            {
                if (DatabaseContext == null)
                    return;
                Logger.Debug("Entered LoadDRC01BReferenceDetail");
                InProgress = true;
                ProgressPanel.progressText = "Loading LoadDRC01BReferenceDetail...";
                await Task.Delay(100);
                var DbDRC01BRefRes = await DatabaseContext.dbDrc01BReferenceIDDetails
                    .FirstOrDefaultAsync(s => s.ReferenceID == RefID && s.FilingPeriod == TaxPeriod);
                if (DbDRC01BRefRes != null)
                {
                    DRC01BRefId = DbDRC01BRefRes.Drc01BRefId;
                    ProgressPanel.dbLastAction = $"DRC01B Loaded for Reference ID {RefID} and Period";
                }
                else
                {
                    DbDRC01BRefRes = DatabaseContext.dbDrc01BReferenceIDDetails.Create();
                    DbDRC01BRefRes.Drc01BId = DRC01BID;
                    DbDRC01BRefRes.ReferenceID = RefID;
                    DbDRC01BRefRes.FilingPeriod = TaxPeriod;
                    DbDRC01BRefRes.FY = EvviTo.Core.Shared.GetFYFromFilingPeriod(TaxPeriod);
                    DbDRC01BRefRes.FormType = "DRC01B";
                    DatabaseContext.dbDrc01BReferenceIDDetails.Add(DbDRC01BRefRes);
                    await DatabaseContext.SaveChangesAsync();
                    DRC01BRefId = DbDRC01BRefRes.Drc01BRefId;

                    ProgressPanel.dbLastAction = $"DRC01B Loaded for Reference ID {RefID} and Period";
                }
                // Assigning a new object here runs DataSourceReferenceDetailCallBack, which shows
                // or hides the upload panels for this reference's status.
                DataSourceReferenceDetail = DbDRC01BRefRes;
                AddBlankRows(this);
                InProgress = true;
                // Any grouping left from a previously viewed reference is cleared so both detail
                // grids show the new rows flat.
                sfMismatchDetails.GroupColumnDescriptions.Clear();
                sfArnDetails.GroupColumnDescriptions.Clear();
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        #endregion

        #region GSTN API Handlers
        /// <summary>
        /// The list request is not tied to a reference, so the session period is set to the current
        /// month in MMyyyy form and the FY to the current one. A successful, non-empty reply is
        /// merged into DataSource and saved at once; the outcome text is shown in every case.
        /// </summary>
        private async void btnGetReturnComplianceList_Click(object sender, RoutedEventArgs e)
        {
            TxnRespWithObj<ReturnComplianceListJson> ResComplianceList = new TxnRespWithObj<ReturnComplianceListJson>() { IsSuccess = true, TxnOutcome = "" };
            try
            {
                ProgressPanel.apiLastAction = "";
                InProgress = true;

                if (GstSession != null)
                {
                    GstSession.ReturnPeriod = DateTime.Now.ToString("MMyyyy");
                    GstSession.ReturnFilingFY = Shared.GetCurrFY();
                }

                ProgressPanel.progressText = "Requesting Return Compliance List...";
                await Task.Delay(20);
                ResComplianceList = await ReturnComplianceAPI.GetReturnComplianceList(GstSession, "SPIKE - Get Return Compliance List [DRC01B]", GSTIN, "", "DRC01B", "", "", LogUploadDownloadJson, "");

                if (ResComplianceList.IsSuccess)
                {
                    if (ResComplianceList.RespObj != null)
                    {
                        DRC01BTool.ExtractReturnComplianceReferenceList(ResComplianceList.RespObj, DataSource);
                        await SaveDRC01BDetails();
                    }
                }
                ProgressPanel.apiLastAction = ResComplianceList.TxnOutcome;
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        /// <summary>
        /// Needs a current reference with a non-empty ReferenceID, otherwise it only sets a hint
        /// message. On success, the old mismatch and ARN rows are removed from the context and that
        /// removal is saved. Only then is the fresh summary extracted into the reference and saved
        /// again, so the reference holds only the server's latest rows.
        /// </summary>
        private async void GetReturnComplianceSummary()
        {
            TxnRespWithObj<ReturnComplianceSummaryJson> ResComplianceSummary = new TxnRespWithObj<ReturnComplianceSummaryJson>() { IsSuccess = true, TxnOutcome = "" };
            try
            {
                if (DataSourceReferenceDetail == null)
                {
                    ProgressPanel.apiLastAction = "First click on View Details for Reference ID and then click on Get Summary.";
                    return;
                }
                if (string.IsNullOrEmpty(DataSourceReferenceDetail.ReferenceID))
                {
                    ProgressPanel.apiLastAction = "First click on View Details for Reference ID and then click on Get Summary.";
                    return;
                }
                ProgressPanel.apiLastAction = "";
                InProgress = true;

                if (GstSession != null)
                {
                    GstSession.ReturnPeriod = DataSourceReferenceDetail.FilingPeriod;
                    GstSession.ReturnFilingFY = DataSourceReferenceDetail.FY;
                }

                ProgressPanel.progressText = "Requesting SPIKE-Get Return Compliance Summary...";
                await Task.Delay(20);
                // The reference's own period and id go to the API, which is why the session period
                // and FY were switched to match just above.
                ResComplianceSummary = await ReturnComplianceAPI.GetReturnComplianceSummaryDRC01B(GstSession, "SPIKE-Get Return Compliance Summary [DRC01B]", GSTIN, DataSourceReferenceDetail.FilingPeriod, DataSourceReferenceDetail.ReferenceID, LogUploadDownloadJson, "");
                if (ResComplianceSummary.IsSuccess)
                {
                    if (ResComplianceSummary.RespObj != null)
                    {

                        // Collections that are null are created empty so the extractor always has
                        // a list to fill.
                        if (DataSourceReferenceDetail.MismatchDetails != null && DataSourceReferenceDetail.MismatchDetails.Count > 0)
                            DatabaseContext.dbDrc01BMismatchDetails.RemoveRange(DataSourceReferenceDetail.MismatchDetails);
                        if (DataSourceReferenceDetail.MismatchDetails == null)
                            DataSourceReferenceDetail.MismatchDetails = new ObservableCollection<DRC01BModel.DbReferenceIdDetail.DbMismatchDetail>();

                        if (DataSourceReferenceDetail.ARNDetails != null && DataSourceReferenceDetail.ARNDetails.Count > 0)
                            DatabaseContext.dbDrc01BARNDetail.RemoveRange(DataSourceReferenceDetail.ARNDetails);
                        if (DataSourceReferenceDetail.ARNDetails == null)
                            DataSourceReferenceDetail.ARNDetails = new ObservableCollection<DRC01BModel.DbReferenceIdDetail.DbARNDetail>();

                        // The first save commits the removals before the extracted rows are added;
                        // the second save inserts the new rows.
                        await SaveDRC01BDetails();
                        DRC01BTool.ExtractReturnComplianceSummary(ResComplianceSummary.RespObj, DataSourceReferenceDetail);
                        await SaveDRC01BDetails();
                    }
                }

                ProgressPanel.apiLastAction = ResComplianceSummary.TxnOutcome;
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        /// <summary>
        /// Saves pending edits without any server call.
        /// </summary>
        private async void btnSaveResponse_Click(object sender, RoutedEventArgs e)
        {
            await SaveDRC01BDetails();
        }
        /// <summary>
        /// Saves pending edits first so the database matches what is sent. It then builds the
        /// Part-B reply JSON from the current reference and checks it against the "DRC01B" schema,
        /// and calls SaveDRC01BAsync only when the check passes. A failed check shows the schema
        /// errors in the validation panel instead.
        /// </summary>
        private async void btnUploadResponse_Click(object sender, RoutedEventArgs e)
        {
            

            try
            {
                Validation.Visibility = Visibility.Collapsed;
                await SaveDRC01BDetails();

                ProgressPanel.apiLastAction = "";
                InProgress = true;
                ProgressPanel.progressText = "Generating Json for DRC01B Part-B...";
                await Task.Delay(100);

                ReplyToReturnComplianceJson jDrc01B = new ReplyToReturnComplianceJson();
                DRC01BTool.AssignDrc01BToReturnComplianceJson(GSTIN, DataSourceReferenceDetail, jDrc01B);
                ProgressPanel.progressText = "Communicating with server...";
                var payload = JsonConvert.SerializeObject(jDrc01B, Formatting.Indented, APITools.jsonSettings);

                // The indented text built here is used for both the schema check and the optional
                // log file. The API call itself receives the object, not this string.
                var jsonValid = Shared.ValidateJson("DRC01B", payload);
                if (SchemaErrorList != null)
                    SchemaErrorList.Clear();
                if (!jsonValid.Valid)
                {
                    if (LogUploadDownloadJson)
                    {
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DRC01B_Json"))
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DRC01B_Json");
                        // The file name is GSTIN, period and a ddMMyyyy_hhmmss stamp. The stamp
                        // uses a 12-hour hour with no AM/PM marker.
                        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DRC01B_Json" + "\\" + GSTIN + "_" + DataSourceReferenceDetail.FilingPeriod+"_"
                            + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", payload);
                    }
                    if (jsonValid.ErrorList != null)
                    {
                        // The panel is bound to the new list only when the check returns one;
                        // otherwise just the error message is shown.
                        SchemaErrorList = jsonValid.ErrorList;
                        ErrorList.ItemsSource = SchemaErrorList;
                        Validation.Visibility = Visibility.Visible;
                    }
                    await Task.Delay(200);
                    ProgressPanel.apiLastAction = "Error - Generated file not as per schema. Check Schema validation Error.";
                }
                else
                {
                    if (LogUploadDownloadJson)
                    {
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DRC01B_Json"))
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DRC01B_Json");
                        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DRC01B_Json" + "\\" + GSTIN + "_" + DataSourceReferenceDetail.FilingPeriod + "_"
                            + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", payload);
                    }
                    // The session's period and FY must match the reference before the upload call.
                    if (GstSession != null)
                    {
                        GstSession.ReturnPeriod = DataSourceReferenceDetail.FilingPeriod;
                        GstSession.ReturnFilingFY = DataSourceReferenceDetail.FY;
                    }

                    TxnResp ResDrc01bUpload = await ReturnComplianceAPI.SaveDRC01BAsync(GstSession, DataSourceReferenceDetail.FilingPeriod, jDrc01B, LogUploadDownloadJson);
                    ProgressPanel.apiLastAction = ResDrc01bUpload.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        /// <summary>
        /// Requests an EVC OTP for SignID and stops with a message when SignID is empty. On success
        /// the fetch interval is set to 15 seconds. The polling timer starts only when the session
        /// has both automatic OTP authentication and e-mail forwarding enabled.
        /// </summary>
        private async void btnGetEVCOTP_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            if (String.IsNullOrEmpty(SignID))
            {
                MessageBox.Show("PAN of Auth. Person Not Given. Please provide PAN of Auth. Person and then try.");
                return;
            }
            InProgress = true;
            TxnRespWithRefAck resEVC;
            try
            {
                // A thrown request error is logged and ends the handler with InProgress cleared,
                // so the code below only ever sees a real response.
                resEVC = await AuthAPI.GetEVCOTPAsync(GstSession, GSTIN, "R1", SignID);
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                InProgress = false;
                return;
            }
            if (resEVC.IsSuccess)
            {
                ProgressPanel.apiLastAction = "EVC OTP Send Succesfully on Registered Mobile of Authorize Person";
                _Session = GstSession;
                _Session.TryFetchOTPEverySeconds = 15;
                if (_Session.EnableAutoOTPAuth && _Session.IsOTPEmailForwarded)
                {
                    EvcOTPTxnID = GstSession.TxnID.Substring(10);
                    // Removing the handler before adding it again keeps exactly one Elapsed
                    // subscription. Without the removal each new request would add another
                    // handler, and every tick would count down and fetch several times.
                    timOTP.Stop();
                    timOTP.Elapsed -= new System.Timers.ElapsedEventHandler(OTPTimerTick);
                    SecondsElapsed = 300;
                    OTPFetchInProgress = false;
                    EVCOTP = "";
                    timOTP.Elapsed += new System.Timers.ElapsedEventHandler(OTPTimerTick);
                    timOTP.Start();
                }
            }
            else
            {
                ProgressPanel.apiLastAction = "Failed : Response - " + resEVC.TxnOutcome;
            }
            InProgress = false;
        }
        /// <summary>
        /// Each tick counts down one second. A fetch is dispatched whenever the remaining seconds
        /// are a multiple of the interval and no fetch is running: with 300 and 15, fetches fire at
        /// 285, 270 and so on down to 0, at most 20 attempts. At 0 the timer stops, and since 0 is
        /// also a multiple, a last fetch is still sent.
        /// </summary>
        private void OTPTimerTick(object sender, EventArgs e)
        {
            SecondsElapsed -= 1;

            if (SecondsElapsed == 0)
            {
                ProgressPanel.apiLastAction = "Timer completed of 5 min. for Fetching forwarded OTP.";
                timOTP.Stop();
            }
            tSpan = TimeSpan.FromSeconds(SecondsElapsed);
            if (_Session.TryFetchOTPEverySeconds > 0 && !OTPFetchInProgress &&
                SecondsElapsed % _Session.TryFetchOTPEverySeconds == 0)
            {
                OTPFetchInProgress = true;
                // The timer runs on a thread-pool thread, so the fetch is queued on the UI
                // dispatcher, where it can update the progress panel and EVCOTP.
                Dispatcher.BeginInvoke(delegate () { CheckForOTPonCloud(); });
            }
        }
        /// <summary>
        /// One fetch attempt. It succeeds if the server returns exactly six characters or EVCOTP
        /// already holds six characters, and then stops the timer. A six-character reply overwrites
        /// EVCOTP. Any other result clears OTPFetchInProgress so a later tick can try again and
        /// shows why this attempt failed.
        /// </summary>
        private async void CheckForOTPonCloud()
        {
            ProgressPanel.progressText = $"Querying for Forwarded OTP for TxnID {EvcOTPTxnID}...";
            ProgressPanel.inProgress = true;
            InProgress = true;
            FetchOTPAttempt++;
            string resStr;
            // A failed call counts as an empty reply, so the busy flags below are still cleared.
            try
            {
                resStr = await GspAPI.GetEmailFwdOTPAsync(_Session, EvcOTPTxnID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                resStr = null;
            }
            if ((!String.IsNullOrEmpty(resStr) && resStr.Length == 6) || (!String.IsNullOrEmpty(EVCOTP) && EVCOTP.Length == 6))
            {
                ProgressPanel.apiLastAction = "OTP Fetched Successfully";
                timOTP.Stop();
                if (!String.IsNullOrEmpty(resStr) && resStr.Length == 6)
                    EVCOTP = resStr;
            }
            else
            {
                OTPFetchInProgress = false;
                // A non-empty reply that is not an OTP is read as an error payload; if it cannot
                // be parsed, the message shows just the attempt number and a lone colon.
                if (!String.IsNullOrEmpty(resStr))
                {
                    RespErrPl respError = null;
                    try
                    {
                        respError = JsonConvert.DeserializeObject<RespErrPl>(resStr);
                    }
                    catch (JsonException ex)
                    {
                        Logger.Error(ex);
                    }
                    ProgressPanel.apiLastAction = "Fetch OTP from eMail attempt: " + FetchOTPAttempt.ToString() + Environment.NewLine +
                        respError?.error?.error_cd + ":" + respError?.error?.message;
                }
                else
                {
                    ProgressPanel.apiLastAction = "Failed to Get OTP Response from OTP Server";
                }
            }
            ProgressPanel.inProgress = false;
            InProgress = false;
        }
        /// <summary>
        /// Builds a filled DRC01B document from the Word template and converts it to PDF. It saves
        /// the PDF under "PDF Files" in the base directory as GSTIN-period-DRC01B.pdf and opens it
        /// with the system handler. When that feature is on, it then offers to raise SendWhatsApp
        /// with the file. Without a current reference it does nothing.
        /// </summary>
        private async void btnPreview_Click(object sender, RoutedEventArgs e)
        {
            string createdFilePath = null;
            try
            {
                if (DataSourceReferenceDetail == null)
                {
                    return;
                }
                //Open the template Word document
                WordDocument wordDocument = new WordDocument(@"Templates\DRC01B.docx", FormatType.Docx);

                //Create a bookmarks naivgator instance.
                BookmarksNavigator bookmarksNavigator = new BookmarksNavigator(wordDocument);
                // The period is read as MMyyyy: the first two characters are looked up as a month
                // code in the shared month list and the rest follows a hyphen. A six-character
                // period thus prints as the month name, a hyphen and the four year digits.
                if (!string.IsNullOrEmpty(DataSourceReferenceDetail.FilingPeriod))
                {
                    bookmarksNavigator.MoveToBookmark("PartAReturnPeriod");
                    var returnPeriod = bookmarksNavigator.InsertText($"{SharedLists.MonthList.FirstOrDefault(x => x.Code == DataSourceReferenceDetail.FilingPeriod.Substring(0, 2)).Name}-{DataSourceReferenceDetail.FilingPeriod.Substring(2)}");
                    returnPeriod.CharacterFormat.FontName = "Times New Roman";
                    returnPeriod.CharacterFormat.FontSize = 10f;
                    returnPeriod.CharacterFormat.Bold = true;
                    returnPeriod.OwnerParagraph.ParagraphFormat.BeforeSpacing = 1;

                }
                // TotalDifferenceAmount is the N2 text computed in btnViewRefDetail_Click, so a
                // reference loaded another way may reach here without it set.
                bookmarksNavigator.MoveToBookmark("PartATotalDiffAmount");
                var PartATotalDiffAmount = bookmarksNavigator.InsertText(DataSourceReferenceDetail.TotalDifferenceAmount);
                PartATotalDiffAmount.CharacterFormat.FontName = "Times New Roman";
                PartATotalDiffAmount.CharacterFormat.FontSize = 10f;
                PartATotalDiffAmount.CharacterFormat.Bold = true;
                PartATotalDiffAmount.OwnerParagraph.ParagraphFormat.BeforeSpacing = 1;

                // Name, designation and the explanation fields are written only when non-empty, so
                // their template bookmarks keep their original content otherwise.
                if (!string.IsNullOrEmpty(AuthName))
                {
                    bookmarksNavigator.MoveToBookmark("AuthPersonName");
                    bookmarksNavigator.InsertText(AuthName);
                    bookmarksNavigator.MoveToBookmark("AuthPersonName2");
                    bookmarksNavigator.InsertText(AuthName);
                }
                if (!string.IsNullOrEmpty(AuthDesignation))
                {
                    bookmarksNavigator.MoveToBookmark("Designation");
                    bookmarksNavigator.InsertText(AuthDesignation);
                }

                // Place is always written as an empty string, and the intimation date is always
                // the current day in dd/MM/yyyy form.
                bookmarksNavigator.MoveToBookmark("Place");
                bookmarksNavigator.InsertText($"");
                bookmarksNavigator.MoveToBookmark("PartAReferenceNo");
                bookmarksNavigator.InsertText(DataSourceReferenceDetail?.ReferenceID ?? "");
                bookmarksNavigator.MoveToBookmark("PartAIntimationDate");
                bookmarksNavigator.InsertText(DateTime.Today.ToString("dd'/'MM'/'yyyy"));
                bookmarksNavigator.MoveToBookmark("PartAGSTIN");
                bookmarksNavigator.InsertText(GSTIN);
                bookmarksNavigator.MoveToBookmark("PartALegalName");
                bookmarksNavigator.InsertText(TaxPayerName);


                // R1 and IFF mismatch rows are summed together as the GSTR-1 side. Summing
                // nullable values skips nulls and gives 0 for no matching rows, so the "0"
                // fallback appears only when MismatchDetails itself is null.
                bookmarksNavigator.MoveToBookmark("MismatchGstr1Igst");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.Where(x => x.FormType == "R1" || x.FormType == "IFF").Sum(x => x.Igst)?.ToString("N2") ?? "0"}");

                bookmarksNavigator.MoveToBookmark("MismatchGstr1Cgst");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.Where(x => x.FormType == "R1" || x.FormType == "IFF").Sum(x => x.Cgst)?.ToString("N2") ?? "0"}");

                bookmarksNavigator.MoveToBookmark("MismatchGstr1Sgst");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.Where(x => x.FormType == "R1" || x.FormType == "IFF").Sum(x => x.Sgst)?.ToString("N2") ?? "0"}");

                bookmarksNavigator.MoveToBookmark("MismatchGstr1Cess");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.Where(x => x.FormType == "R1" || x.FormType == "IFF").Sum(x => x.Cess)?.ToString("N2") ?? "0"}");

                bookmarksNavigator.MoveToBookmark("MismatchGstr1Total");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.Where(x => x.FormType == "R1" || x.FormType == "IFF").Sum(x => x.Total)?.ToString("N2") ?? "0"}");



                // The GSTR-3B side sums only rows whose FormType is "R3B", using the same null and
                // empty rules as the GSTR-1 sums above.
                bookmarksNavigator.MoveToBookmark("MismatchGstr3BIgst");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.Where(x => x.FormType == "R3B").Sum(x => x.Igst)?.ToString("N2") ?? "0"}");

                bookmarksNavigator.MoveToBookmark("MismatchGstr3BCgst");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.Where(x => x.FormType == "R3B").Sum(x => x.Cgst)?.ToString("N2") ?? "0"}");

                bookmarksNavigator.MoveToBookmark("MismatchGstr3BSgst");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.Where(x => x.FormType == "R3B").Sum(x => x.Sgst)?.ToString("N2") ?? "0"}");

                bookmarksNavigator.MoveToBookmark("MismatchGstr3BCess");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.Where(x => x.FormType == "R3B").Sum(x => x.Cess)?.ToString("N2") ?? "0"}");

                bookmarksNavigator.MoveToBookmark("MismatchGstr3BTotal");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.Where(x => x.FormType == "R3B").Sum(x => x.Total)?.ToString("N2") ?? "0"}");


                // The difference figures come from the first row marked "DIFFERENCE" rather than a
                // sum. With no such row, or a null value in it, the bookmark gets "0".
                bookmarksNavigator.MoveToBookmark("MismatchDiffIgst");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.FirstOrDefault(x => x.FormType == "DIFFERENCE")?.Igst?.ToString("N2") ?? "0"}");

                bookmarksNavigator.MoveToBookmark("MismatchDiffCgst");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.FirstOrDefault(x => x.FormType == "DIFFERENCE")?.Cgst?.ToString("N2") ?? "0"}");

                bookmarksNavigator.MoveToBookmark("MismatchDiffSgst");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.FirstOrDefault(x => x.FormType == "DIFFERENCE")?.Sgst?.ToString("N2") ?? "0"}");

                bookmarksNavigator.MoveToBookmark("MismatchDiffCess");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.FirstOrDefault(x => x.FormType == "DIFFERENCE")?.Cess?.ToString("N2") ?? "0"}");

                bookmarksNavigator.MoveToBookmark("MismatchDiffTotal");
                bookmarksNavigator.InsertText($"{DataSourceReferenceDetail?.MismatchDetails?.FirstOrDefault(x => x.FormType == "DIFFERENCE")?.Total?.ToString("N2") ?? "0"}");

                bookmarksNavigator.MoveToBookmark("PartBReferenceNo");
                bookmarksNavigator.InsertText(DataSourceReferenceDetail?.ReferenceID ?? "");
                // The Part-B response date is the stored filing date when present, otherwise
                // today's date.
                bookmarksNavigator.MoveToBookmark("PartBResponseDate");
                if (!string.IsNullOrEmpty(DataSourceReferenceDetail.FilingDate))
                {
                    bookmarksNavigator.InsertText(DataSourceReferenceDetail.FilingDate);
                }
                else
                {
                    bookmarksNavigator.InsertText(DateTime.Today.ToString("dd'/'MM'/'yyyy"));
                }
               
                if (!string.IsNullOrEmpty(DataSourceReferenceDetail.ExLia01Explaination))
                {
                    bookmarksNavigator.MoveToBookmark("ExLia01Explaination");
                    bookmarksNavigator.InsertText(DataSourceReferenceDetail.ExLia01Explaination);
                }
                if (!string.IsNullOrEmpty(DataSourceReferenceDetail.IncR102Explaination))
                {
                    bookmarksNavigator.MoveToBookmark("IncR102Explaination");
                    bookmarksNavigator.InsertText(DataSourceReferenceDetail.IncR102Explaination);
                }
                if (!string.IsNullOrEmpty(DataSourceReferenceDetail.TxMis03Explaination))
                {
                    bookmarksNavigator.MoveToBookmark("TxMis03Explaination");
                    bookmarksNavigator.InsertText(DataSourceReferenceDetail.TxMis03Explaination);
                }
                if (!string.IsNullOrEmpty(DataSourceReferenceDetail.MisAd04Explaination))
                {
                    bookmarksNavigator.MoveToBookmark("MisAd04Explaination");
                    bookmarksNavigator.InsertText(DataSourceReferenceDetail.MisAd04Explaination);
                }
                if (!string.IsNullOrEmpty(DataSourceReferenceDetail.Other05Explaination))
                {
                    bookmarksNavigator.MoveToBookmark("Other05Explaination");
                    bookmarksNavigator.InsertText(DataSourceReferenceDetail.Other05Explaination);
                }

                // ARN rows are written into the sixth table of the first section. Row 0 is kept as
                // the header, so the first ARN lands in row 1 and each item appends one row. Blank
                // padding rows are printed too, with empty text and 0.00 amounts.
                if (DataSourceReferenceDetail.ARNDetails != null)
                {
                    if (DataSourceReferenceDetail.ARNDetails.Count > 0)
                    {
                        IWTable table = wordDocument.Sections[0].Tables[5];
                        int tablerow = 1;
                        foreach (var item in DataSourceReferenceDetail.ARNDetails)
                        {
                            table.AddRow(false, true);
                            var ARN = table[tablerow, 0].AddParagraph().AppendText(item?.ARN ?? "");
                            ARN.CharacterFormat.FontName = "Times New Roman";
                            ARN.CharacterFormat.FontSize = 10f;
                            ARN.CharacterFormat.Bold = false;
                            ARN.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;
                            ARN.OwnerParagraph.ParagraphFormat.BeforeSpacing = 1;
                            var TaxHead = table[tablerow, 1].AddParagraph().AppendText(item?.TaxHead ?? "");
                            TaxHead.CharacterFormat.FontName = "Times New Roman";
                            TaxHead.CharacterFormat.FontSize = 10f;
                            TaxHead.CharacterFormat.Bold = false;
                            TaxHead.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;
                            TaxHead.OwnerParagraph.ParagraphFormat.BeforeSpacing = 1;
                            var FilingPeriod = table[tablerow, 2].AddParagraph().AppendText(item?.FilingPeriod ?? "");
                            FilingPeriod.CharacterFormat.FontName = "Times New Roman";
                            FilingPeriod.CharacterFormat.FontSize = 10f;
                            FilingPeriod.CharacterFormat.Bold = false;
                            FilingPeriod.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Left;
                            FilingPeriod.OwnerParagraph.ParagraphFormat.BeforeSpacing = 1;
                            // Amounts here use the Indian culture with N2, so 1234567.5 prints as
                            // 12,34,567.50. The mismatch bookmarks above use the current culture
                            // instead.
                            var Igst = table[tablerow, 3].AddParagraph().AppendText((item.Igst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                            Igst.CharacterFormat.FontName = "Times New Roman";
                            Igst.CharacterFormat.FontSize = 10f;
                            Igst.CharacterFormat.Bold = false;
                            Igst.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            Igst.OwnerParagraph.ParagraphFormat.BeforeSpacing = 1;
                            var Cgst = table[tablerow, 4].AddParagraph().AppendText((item.Cgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                            Cgst.CharacterFormat.FontName = "Times New Roman";
                            Cgst.CharacterFormat.FontSize = 10f;
                            Cgst.CharacterFormat.Bold = false;
                            Cgst.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            Cgst.OwnerParagraph.ParagraphFormat.BeforeSpacing = 1;
                            var Sgst = table[tablerow, 5].AddParagraph().AppendText((item.Sgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                            Sgst.CharacterFormat.FontName = "Times New Roman";
                            Sgst.CharacterFormat.FontSize = 10f;
                            Sgst.CharacterFormat.Bold = false;
                            Sgst.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            Sgst.OwnerParagraph.ParagraphFormat.BeforeSpacing = 1;
                            var Cess = table[tablerow, 6].AddParagraph().AppendText((item.Cess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                            Cess.CharacterFormat.FontName = "Times New Roman";
                            Cess.CharacterFormat.FontSize = 10f;
                            Cess.CharacterFormat.Bold = false;
                            Cess.OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                            Cess.OwnerParagraph.ParagraphFormat.BeforeSpacing = 1;
                            tablerow += 1;
                        }
                    }
                }

                // This inner catch covers conversion, saving and opening. The usual cause it
                // reports is the PDF already being open elsewhere, which blocks saving over it.
                try
                {
                    Syncfusion.DocToPDFConverter.DocToPDFConverter wordToPDFConverter = new Syncfusion.DocToPDFConverter.DocToPDFConverter();
                    PdfDocument pdfDocument = wordToPDFConverter.ConvertToPDF(wordDocument);
                    //Save the PDF file.
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files");
                    createdFilePath = $"{AppDomain.CurrentDomain.BaseDirectory.ToString()}\\PDF Files" + "\\" + GSTIN + "-" + DataSourceReferenceDetail.FilingPeriod + "-DRC01B.pdf";
                    pdfDocument.Save(createdFilePath);
                    //Close the documents.
                    pdfDocument.Close();
                    Process.Start(new ProcessStartInfo(createdFilePath));
                    // Waits five seconds after opening the PDF before offering to send it.
                    await Task.Delay(5000);
                    if (IsWhatsAppEnabled)
                    {
                        if (MessageBox.Show("Do you want to WhatsApp this PDF to TaxPayer", "Send WhatsApp With DataSource", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            string WhatsAppMsg = $"Dear {TaxPayerName} ({GSTIN}) , Your DRC01B Summary for {DataSourceReferenceDetail.FilingPeriod} is as attach";
                            // The saved PDF is read back from disk and sent as base64 together
                            // with the bare file name.
                            string base64 = Convert.ToBase64String(File.ReadAllBytes(createdFilePath));
                            string filename = System.IO.Path.GetFileName(createdFilePath);
                            SendWhatsApp?.Invoke(null, new Core.CiEntitySendWhatsAppMsgEventArgs() { base64data = base64, WhatsAppMsgText = WhatsAppMsg, FileName = filename });
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    MessageBox.Show("Check PDF File of DRC01B is already open in Browser. If open then close it first.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }


        }
        /// <summary>
        /// Starts the async summary fetch and returns at once; the call is not awaited, so the
        /// handler finishes before the request does.
        /// </summary>
        private void btnDownloadSummary_Click(object sender, RoutedEventArgs e)
        {
            GetReturnComplianceSummary();
        }
        /// <summary>
        /// Saves pending edits first, then builds the filing JSON and checks it against the
        /// "DRC01BFile" schema. A failed check shows the errors and stops. Otherwise the data is
        /// filed with the chosen SignType, SignID and EVCOTP.
        /// </summary>
        private async void btnFileResponse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Validation.Visibility = Visibility.Collapsed;
                await SaveDRC01BDetails();

                ProgressPanel.apiLastAction = "";
                InProgress = true;
                ProgressPanel.progressText = "Generating DRC01B Json File...";
                await Task.Delay(100);

                FileReturnCompliance jDrc01B = new FileReturnCompliance();
                DRC01BTool.AssignDrc01BToFileReturnComplianceJson(GSTIN, DataSourceReferenceDetail, jDrc01B);
                ProgressPanel.progressText = "Communicating with server...";
                var payload = JsonConvert.SerializeObject(jDrc01B, Formatting.Indented, APITools.jsonSettings);

                var jsonValid = Shared.ValidateJson("DRC01BFile", payload);
                if (SchemaErrorList != null)
                    SchemaErrorList.Clear();
                if (!jsonValid.Valid)
                {
                    if (LogUploadDownloadJson)
                    {
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "DRC01B_Json"))
                            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "DRC01B_Json");
                        // Only a failed filing check writes a log file here, named with a "_File"
                        // suffix; a passing filing payload is not written by this handler.
                        File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "DRC01B_Json" + "\\" + GSTIN + "_" + DataSourceReferenceDetail.FilingPeriod + "_"
                            + DateTime.Now.ToString("ddMMyyyy_hhmmss") + "_File.json", payload);
                    }
                    if (jsonValid.ErrorList != null)
                    {
                        SchemaErrorList = jsonValid.ErrorList;
                        ErrorList.ItemsSource = SchemaErrorList;
                        Validation.Visibility = Visibility.Visible;
                    }
                    await Task.Delay(200);
                    ProgressPanel.apiLastAction = "Error - Generated file not as per schema. Check Schema validation Error.";
                }
                else
                {
                    if (GstSession != null)
                    {
                        GstSession.ReturnPeriod = DataSourceReferenceDetail.FilingPeriod;
                        GstSession.ReturnFilingFY = DataSourceReferenceDetail.FY;
                    }
                    // The payload is serialised again without indentation for sending; the
                    // indented copy was only used for the check and the log.
                    string payload2 = JsonConvert.SerializeObject(jDrc01B, APITools.jsonSettings);
                    TxnRespWithRefAck ResDrc01bFiling = await ReturnComplianceAPI.FileDrc01BWithPayloadAsync(GstSession, DataSourceReferenceDetail.FilingPeriod, payload2, SignType, SignID, LogUploadDownloadJson, EVCOTP);
                    ProgressPanel.apiLastAction = ResDrc01bFiling.TxnOutcome;
                    if (ResDrc01bFiling.IsSuccess)
                    {
                        // On success the acknowledgement number, today's date as dd/MM/yyyy and
                        // status "COMPLT" are stored and saved. That status then blocks
                        // OnDeleteClick for this reference.
                        DataSourceReferenceDetail.AckNo = ResDrc01bFiling.RefOrAckNo;
                        DataSourceReferenceDetail.FilingDate = DateTime.Now.ToString("dd'/'MM'/'yyyy");
                        DataSourceReferenceDetail.Status = "COMPLT";
                        await SaveDRC01BDetails();
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        #endregion
        /// <summary>
        /// Deletes the selected grid rows after confirmation, unless the reference status is
        /// "COMPLT". Only DbARNDetail rows with Id above zero are marked Deleted in the context;
        /// the database changes on the next save. Rows whose Drc01BRefId is above zero are removed
        /// from the grid's source.
        /// </summary>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (DataSourceReferenceDetail?.Status == "COMPLT")
                {
                    MessageBox.Show("You can not delete the row because your Status is Completed'");
                    return;
                }
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.Parent as ContextMenu;
                var item = contextMenu.PlacementTarget as SfDataGrid;
                var itmSource = item.ItemsSource;
                // In cell mode several cells can belong to one row, so their row objects are
                // de-duplicated before deleting.
                if (item.SelectionUnit == GridSelectionUnit.Cell)
                {
                    List<GridCellInfo> objcell = item.GetSelectedCells();
                    var objrow = new List<Object>();
                    foreach (var x in objcell)
                    {
                        objrow.Add(x.RowData);
                    }

                    var SelectedData = objrow.Distinct().ToList();
                    if (MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {

                        foreach (var row in SelectedData)
                        {
                            var rowObj = row;


                            bool isAssignable = false;

                            string rowtype = row.GetType().Name;
                            switch (rowtype)
                            {
                                case "DbARNDetail":
                                    // Id above zero marks a row already stored; a new unsaved row
                                    // has nothing to delete in the context.
                                    if (((dynamic)rowObj).Id > 0)
                                        isAssignable = true;
                                    break;
                                default:
                                    isAssignable = false;
                                    break;
                            }
                            if (isAssignable)
                            {
                                var x = row;
                                DatabaseContext.Entry(x).State = System.Data.Entity.EntityState.Deleted;
                            }
                            // The row is removed from the bound collection through dynamic
                            // dispatch, so the grid's ItemsSource must expose a Remove method that
                            // accepts the row object.
                            if (((dynamic)rowObj).Drc01BRefId > 0)
                            {
                                ((dynamic)itmSource).Remove(rowObj);
                            }

                            // The short delay between rows lets the grid refresh after each
                            // removal.
                            await Task.Delay(10);
                        }
                    }
                }
                else
                {
                    // The selected items are copied into a list first, because removing rows from
                    // the source changes SelectedItems while it is being walked.
                    item.GetSelectedCells();
                    var SelectedData = new List<object>();
                    if (MessageBox.Show("Do you want to Delete Selected Rows?", "GalreRen GST - Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        for (int i = 0; i < item.SelectedItems.Count; i++)
                        {
                            var row = item.SelectedItems[i];

                            SelectedData.Add(row);
                        }

                        foreach (var row in SelectedData)
                        {
                            bool isAssignable = false;

                            // The type check reads the first selected item rather than the current
                            // row. It is also evaluated on every pass, after earlier rows have
                            // been removed.
                            string rowtype = item.SelectedItems[0].GetType().Name;
                            switch (rowtype)
                            {
                                case "DbARNDetail":
                                    if (((dynamic)row).Id > 0)
                                        isAssignable = true;
                                    break;
                                default:
                                    isAssignable = false;
                                    break;
                            }
                            if (isAssignable)
                            {
                                var x = row;
                                DatabaseContext.Entry(x).State = System.Data.Entity.EntityState.Deleted;
                            }
                            if (((dynamic)row).Drc01BRefId > 0)
                            {
                                ((dynamic)itmSource).Remove(row);
                            }

                            await Task.Delay(10);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Builds a report heading of "DRC01B - " followed by the grid's Tag, adds GSTIN, taxpayer
        /// and trade names, and hands them to the shared preview routine.
        /// </summary>
        public async void OnPreviewSheetClick(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(10);
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.Parent as ContextMenu;
                var grid = contextMenu.PlacementTarget as SfDataGrid;
                string reportHeading = $"DRC01B - {grid?.Tag ?? ""}";
                ReportHeaderDetailsEventArgs details = new ReportHeaderDetailsEventArgs() { ReportHeading = reportHeading, GSTIN = GSTIN, TaxpayerName = TaxPayerName, TradeName = TradeName };
                EvviTo.Controls.GSTR.Tools.SharedMethod.OnPreviewSheetClick(sender, details);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Exports the right-clicked grid to a landscape PDF with every detail view expanded and
        /// all columns fitted to one page. The save dialog is shown before the export, so
        /// cancelling leaves the unsaved document to be discarded.
        /// </summary>
        private void OnExportToPDFClick(object sender, RoutedEventArgs e)
        {
            try
            {

                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.Parent as ContextMenu;
                var grid = contextMenu.PlacementTarget as SfDataGrid;

                grid.ExpandAllDetailsView();
                grid.AllowResizingColumns = true;
                //Initialize the PdfExportingOption

                PdfExportingOptions excelOptions = new PdfExportingOptions();
                excelOptions.AutoColumnWidth = true;
                excelOptions.ExportDetailsView = true;
                excelOptions.ExportAllDetails = true;
                excelOptions.AutoRowHeight = true;
                excelOptions.RepeatHeaders = true;
                excelOptions.FitAllColumnsInOnePage = true;
                excelOptions.ExportAllPages = true;
                excelOptions.ExportStackedHeaders = true;

                PdfDocument pdfDocument = new PdfDocument();
                pdfDocument.PageSettings.Orientation = Syncfusion.Pdf.PdfPageOrientation.Landscape;
                PdfPage page = pdfDocument.Pages.Add();


                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog() { Filter = "PDF Files (*.pdf)|*.pdf" };
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;
                PdfGrid pdfgrid = grid.ExportToPdfGrid(grid.View, excelOptions);

                // Paginate layout with a FitPage break lets a long grid flow across as many pages
                // as it needs, starting at the page's top-left corner.
                PdfGridLayoutFormat gridLayoutFormat = new PdfGridLayoutFormat() { Layout = Syncfusion.Pdf.Graphics.PdfLayoutType.Paginate, Break = Syncfusion.Pdf.Graphics.PdfLayoutBreakType.FitPage };
                pdfgrid.Draw(page, new System.Drawing.PointF(), gridLayoutFormat);
                pdfDocument.Save(saveFileDialog.FileName);

                System.Windows.MessageBox.Show("Export to PDF Successful");

            }
            catch (Exception Ex)
            {
                Logger.Error(Ex);
            }
        }

        /// <summary>
        /// Exports the right-clicked grid as an xlsx workbook of cell values, with stacked headers,
        /// merged cells and outlining. Details are expanded first so nested rows are included. The
        /// first workbook of the result is saved to the chosen path.
        /// </summary>
        private void OnExportToExcelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var menuItem = sender as MenuItem;
                var contextMenu = menuItem.Parent as ContextMenu;
                var grid = contextMenu.PlacementTarget as SfDataGrid;
                grid.ExpandAllDetailsView();

                //Initialize the ExcelExportingOption


                ExcelExportingOptions excelOptions = new ExcelExportingOptions();
                excelOptions.ExcelVersion = ExcelVersion.Excel2007;
                excelOptions.ExportMode = ExportMode.Value;
                excelOptions.ExportStackedHeaders = true;
                excelOptions.ExportMergedCells = true;
                excelOptions.ExportAllPages = true;
                excelOptions.AllowOutlining = true;



                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog() { Filter = "Excel Files (*.xlsx)|*.xlsx" };
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;
                var excelResult = grid.ExportToExcel(grid.View, excelOptions);
                var workBook = excelResult.Excel.Workbooks[0];
                workBook.SaveAs(saveFileDialog.FileName);
                System.Windows.MessageBox.Show("Export to Excel Successful");

            }
            catch (Exception Ex)
            {
                Logger.Error(Ex);
            }
        }

        /// <summary>
        /// Opens the reference whose View button was clicked, matched by Drc01BRefId in
        /// DataSource's reference list. If the id is 0 or the list is null, the previous reference
        /// stays current, and with none at all the null access is caught and logged.
        /// </summary>
        private void btnViewRefDetail_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Validation.Visibility = Visibility.Collapsed;
                ComplianceDetails.Visibility = Visibility.Visible;
                var ReferenceID = ((DRC01BModel.DbReferenceIdDetail)((FrameworkElement)sender).DataContext).Drc01BRefId;
                if (DataSource.ReferenceIDList != null && ReferenceID > 0)
                {
                    DataSourceReferenceDetail = DataSource.ReferenceIDList.FirstOrDefault(x => x.Drc01BRefId == ReferenceID);
                }
                // The total difference is the Total of the first "DIFFERENCE" mismatch row as N2
                // text, for example 1500 gives "1,500.00" in an en-US culture; with no such row it
                // is "0.00".
                DataSourceReferenceDetail.TotalDifferenceAmount =
                    (DataSourceReferenceDetail?.MismatchDetails?.FirstOrDefault(x => x.FormType == "DIFFERENCE")?.Total ?? 0).ToString("N2");
                DRC01BRefId = DataSourceReferenceDetail.Drc01BRefId;
                // The ARN grid is padded to four rows each time a reference is opened.
                AddBlankRows(this);
                sfMismatchDetails.GroupColumnDescriptions.Clear();
                sfArnDetails.GroupColumnDescriptions.Clear();
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Does the same as the download-summary button; the async call is not awaited.
        /// </summary>
        private void btnGetReturnComplianceSummary_Click(object sender, RoutedEventArgs e)
        {
            GetReturnComplianceSummary();
        }
    }


}
