/*
 * Hosts a WPF control for GSTR-2X return data that keeps that data in step with its bound period,
 * view mode and database contexts. Most state lives in dependency properties whose change
 * callbacks do the work. FY and Month recompute FilingPeriod. A FilingPeriod or ViewMode change
 * first saves pending edits (return status, then GSTR-2X data) when IsFormDataChanged is set, then
 * reloads both sets unless LoadEventOnlyOnButtonClick is set. Each awaited save or load is
 * bracketed by a Begin and Completed event so a host can show progress. SignType and the
 * authorised-person properties feed SignID, and ReturnStatus switches editing of the four grids on
 * or off.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Windows.Shared;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using EvviTo.Controls.GSTR;
using static EvviTo.Core.SharedModel;
using MyControls = EvviTo.Controls.GSTR;
using Syncfusion.XlsIO;
using System.Data;
using System.Security.Cryptography.X509Certificates;
using EvviTo.Controls.Common;
using GenerateUDIN;
using static EvviTo.Core.SharedModel.ErrorModelNewReturn;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2XUpload : ApiUCBase
    {
        #region Public Events

        /// <summary>
        /// The Begin/Completed pairs below are raised in this class around each awaited save or
        /// load: Begin just before the await and Completed after it returns, so a host can show and
        /// hide a busy state.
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
        public event EventHandler<TxnRespWithObj<Gstr2x>> DownloadDataCompleted;
        public event EventHandler LoadReturnAckNo;
        public event EventHandler<TxnRespWithTransAndRefID> UploadDataCompleted;
        public event EventHandler<TxnRespWithRefAck> FileGstr2xDataCompleted;
        public event EventHandler<TxnRespWithTransAndRefID> SubmitGSTR2XDataCompleted;
        public event EventHandler MonthChanged;

        #endregion

        public GSTR2XUpload()
        {
            InitializeComponent();

            try
            {
                // A failure to register the licence is swallowed, so construction carries on and
                // the rest of the setup still runs.
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }


            selectedTabIndex = 2;
            ProgressPanel = new ProgressControlModel();

            // Bindings under GSTR2XLayoutRoot resolve against this control's own properties.
            // selectedTabIndex and ProgressPanel are assigned before this line, so bindings attach
            // to values that are already set.
            GSTR2XLayoutRoot.DataContext = this;

            // The session is built once per control; ApiUCBase_Loaded later copies the current
            // FilingPeriod and FY into it.
            GstSession = new GSTSession(this, true, true);

            // The error collections are created here so bindings start with empty lists rather
            // than null.
            ValidationErrorList = new ObservableCollection<ErrorModelNewReturn>();

            GstrErrorDetails = new ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>();
        }

        #region Private Fields

        private GSTSession _Session { get; set; }

        EvviTo.Core.Gstr2x _DataSource { get; set; }

        /// <summary>
        /// The interval is in milliseconds, so 1000 gives one Elapsed event per second;
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread.
        /// </summary>
        private System.Timers.Timer timOTP = new System.Timers.Timer(interval: 1000);
        private int FetchOTPAttempt;
        private System.TimeSpan tSpan;
        private bool OTPFetchInProgress;
        private int SecondsElapsed = 300;//5min for attempt
        private string EvcOTPTxnID;
        private List<string> lstMarkAsUploadedSchedules;
        private List<string> lstUnmarkAsUploadedSchedules;

        #endregion
        /// <summary>
        /// While true, ViewModeCallBack only restyles the control and skips its save and reload.
        /// DataSourceCallBack sets it around its own ViewMode assignment and clears it afterwards.
        /// DatabaseContextCallBack sets it and leaves it set.
        /// </summary>
        bool blnPreventLoadDataEvent = false;
        int SummaryLoadCallNo = 0;
        public bool DownloadDataPresent { get; set; }
        int Gstr2xId;
        #region Dependency Property

        /// <summary>
        /// Style applied to the grouping drop area, picked from application resources by
        /// ViewModeCallBack.
        /// </summary>
        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }

        /// <summary>
        /// Label text for the signer ID field, set by SignTypeCallBack to match the kind of ID in
        /// SignID.
        /// </summary>
        private string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set { SetValue(signIDDescProperty, value); }
        }

        public string ReturnDate
        {
            get { return (string)GetValue(ReturnDateProperty); }
            set { SetValue(ReturnDateProperty, value); }
        }

        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        public ObservableCollection<EvviTo.Core.GSTRSummaryPanelModel> Summary { get; set; } = new ObservableCollection<EvviTo.Core.GSTRSummaryPanelModel>();

        public ObservableCollection<ErrorModelNewReturn> ValidationErrorList { get; set; }

        private bool blnFormLoad { get; set; } = true;

        public ObservableCollection<APICallingLog> DsAPICallingLog { get; set; } = new ObservableCollection<APICallingLog>();

        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        /// <summary>
        /// Recomputes FilingPeriod from Month and FY and rechecks the licence for the new year,
        /// showing txtNote when no licence covers it. Being async void, the awaited saves return
        /// nothing to the code that changed FY.
        /// </summary>
        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2XUpload _gstrUpload = (GSTR2XUpload)d;
            // Captured before recomputing, so the check below can tell whether the new FY actually
            // produced a different period string.
            string oldPeriod = _gstrUpload.FilingPeriod;
            _gstrUpload.FilingPeriod = Shared.GetReturnFilingPeriod(_gstrUpload.Month, _gstrUpload.FY);
            // The current LicenseVersion is passed in and the result overwrites it, so the check
            // can depend on the previous value.
            _gstrUpload.LicenseVersion = Shared.CheckFYLicenseAvailable(_gstrUpload.LicenseYear, _gstrUpload.FY, _gstrUpload.LicenseVersion);

            if (!_gstrUpload.LicenseVersion)
            {
                _gstrUpload.txtNote.Visibility = Visibility.Visible;
            }
            else
            {
                _gstrUpload.txtNote.Visibility = Visibility.Collapsed;
            }


            // Saves only when there are unsaved edits and the period string is unchanged, i.e. FY
            // changed but Month and FY still map to the same FilingPeriod.
            if (_gstrUpload.IsFormDataChanged && _gstrUpload.FilingPeriod == oldPeriod)
            {
                // Return status is saved first and GSTR-2X data second; each is awaited, so the
                // second save starts only after the first finishes.
                _gstrUpload.SaveReturnStatusDataBegin?.Invoke(_gstrUpload, null);
                await _gstrUpload.SaveReturnStatusData();
                _gstrUpload.SaveReturnStatusDataCompleted?.Invoke(_gstrUpload, null);
                _gstrUpload.SaveDataBegin?.Invoke(_gstrUpload, null);
                await _gstrUpload.SaveGSTR2XData();
                _gstrUpload.SaveDataCompleted?.Invoke(_gstrUpload, null);
            }
        }

        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }

        /// <summary>
        /// Same licence check and txtNote toggle as FYCallBack, but the filing period is not
        /// touched.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            
            GSTR2XUpload _gstrUpload = (GSTR2XUpload)d;
            _gstrUpload.LicenseVersion = Shared.CheckFYLicenseAvailable(_gstrUpload.LicenseYear, _gstrUpload.FY, _gstrUpload.LicenseVersion);

            if (!_gstrUpload.LicenseVersion)
            {
                _gstrUpload.txtNote.Visibility = Visibility.Visible;
            }
            else
            {
                _gstrUpload.txtNote.Visibility = Visibility.Collapsed;
            }
        }

        public string Month
        {
            get { return (string)GetValue(MonthProperty); }
            set { SetValue(MonthProperty, value); }
        }

        /// <summary>
        /// With Month "00" the previous FilingPeriod is kept; any other value recomputes it from
        /// the current FY. Unlike FYCallBack, nothing is saved here.
        /// </summary>
        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2XUpload _refund = (GSTR2XUpload)d;
            if (_refund.Month !="00")
            {
                _refund.FilingPeriod = Shared.GetReturnFilingPeriod(_refund.Month, _refund.FY);
            }
}

        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }

        /// <summary>
        /// Persists flagged edits before any reload, then loads GSTR-2X data and return status data
        /// in that order. Every step is awaited, so the events fire strictly in sequence.
        /// </summary>
        private static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2XUpload _gstrUpload = (GSTR2XUpload)d;

            if (_gstrUpload.IsFormDataChanged)
            {
                _gstrUpload.SaveReturnStatusDataBegin?.Invoke(_gstrUpload, null);
                await _gstrUpload.SaveReturnStatusData();
                _gstrUpload.SaveReturnStatusDataCompleted?.Invoke(_gstrUpload, null);
                _gstrUpload.SaveDataBegin?.Invoke(_gstrUpload, null);
                await _gstrUpload.SaveGSTR2XData();
                _gstrUpload.SaveDataCompleted?.Invoke(_gstrUpload, null);
            }

            // When LoadEventOnlyOnButtonClick is true a period change only saves; loading is left
            // to an explicit action.
            if (!_gstrUpload.LoadEventOnlyOnButtonClick)
            {
                _gstrUpload.LoadDataBegin?.Invoke(_gstrUpload, new EventArgs());
                await _gstrUpload.LoadGSTR2XData();
                _gstrUpload.LoadDataCompleted?.Invoke(_gstrUpload, new EventArgs());
                _gstrUpload.LoadReturnStatusDataBegin?.Invoke(_gstrUpload, new EventArgs());
                await _gstrUpload.LoadReturnStatusData();
                _gstrUpload.LoadReturnStatusDataCompleted?.Invoke(_gstrUpload, new EventArgs());
            }

        }

        public string ViewMode
        {
            get { return (string)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }

        /// <summary>
        /// Restyles the control for the chosen mode, then, unless blnPreventLoadDataEvent is set,
        /// saves flagged edits and reloads data.
        /// </summary>
        private static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2XUpload _Upload = (GSTR2XUpload)d;

            // Compares string forms, so setting the same mode again does nothing. Null and "" are
            // treated as different, because null?.ToString() stays null.
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
            {
                return;
            }

            switch (_Upload.ViewMode)
            {
                // Only the exact string "Download Data" turns on the yellow styling and shows
                // taxpayer actions; any other value, including null, takes the default branch.
                case "Download Data":
                    _Upload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                    _Upload.HideTaxPayerAction = false;
                    _Upload.cboViewMode.Background = System.Windows.Media.Brushes.Yellow;
                    break;

                default:
                    _Upload.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                    _Upload.HideTaxPayerAction = true;

                    // The ARGB hex string is parsed into a brush; the leading FF makes it fully
                    // opaque.
                    BrushConverter converter = new BrushConverter();                   
                    var brush = (Brush)converter.ConvertFromString("#FFBF93F3");


                    _Upload.cboViewMode.Background = brush;
                    break;
            }


            // Styling above always runs, but saving and reloading are skipped while a DataSource
            // or DatabaseContext change is in progress.
            if (_Upload.blnPreventLoadDataEvent == false)
            {
                if (_Upload.IsFormDataChanged)
                {
                    _Upload.SaveReturnStatusDataBegin?.Invoke(_Upload, null);
                    await _Upload.SaveReturnStatusData();
                    _Upload.SaveReturnStatusDataCompleted?.Invoke(_Upload, null);

                    _Upload.SaveDataBegin?.Invoke(_Upload, null);
                    await _Upload.SaveGSTR2XData();
                    _Upload.SaveDataCompleted?.Invoke(_Upload, null);
                }

                if (!_Upload.LoadEventOnlyOnButtonClick)
                {
                    _Upload.LoadDataBegin?.Invoke(_Upload, new EventArgs());
                    await _Upload.LoadGSTR2XData();
                    _Upload.LoadDataCompleted?.Invoke(_Upload, new EventArgs());
                    _Upload.LoadReturnStatusDataBegin?.Invoke(_Upload, new EventArgs());
                    await _Upload.LoadReturnStatusData();
                    _Upload.LoadReturnStatusDataCompleted?.Invoke(_Upload, new EventArgs());
                }
            }
        }

        public GSTR2XContext DatabaseContext
        {
            get { return (GSTR2XContext)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }

        /// <summary>
        /// Sets blnPreventLoadDataEvent and does not clear it, so later ViewMode changes only
        /// restyle until DataSourceCallBack resets the flag. Only GSTR-2X data is loaded here, not
        /// return status data.
        /// </summary>
        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2XUpload _gstrUpload = (GSTR2XUpload)d;
            _gstrUpload.blnPreventLoadDataEvent = true;
            _gstrUpload.LoadDataBegin?.Invoke(_gstrUpload, new EventArgs());
            await _gstrUpload.LoadGSTR2XData();
            _gstrUpload.LoadDataCompleted?.Invoke(_gstrUpload, new EventArgs());
        }

        public MasterContext SearchTaxPayerDBContext
        {
            get { return (MasterContext)GetValue(SearchTaxPayerDBContextProperty); }
            set { SetValue(SearchTaxPayerDBContextProperty, value); }
        }

        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty); }
            set { SetValue(DatabaseReturnStatusContextProperty, value); }
        }

        /// <summary>
        /// Reloads return status data only; GSTR-2X data is untouched.
        /// </summary>
        private static async void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2XUpload _gstrUpload = (GSTR2XUpload)d;
            _gstrUpload.LoadReturnStatusDataBegin?.Invoke(_gstrUpload, new EventArgs());
            await _gstrUpload.LoadReturnStatusData();
            _gstrUpload.LoadReturnStatusDataCompleted?.Invoke(_gstrUpload, new EventArgs());
        }

        public EvviTo.Core.Gstr2x DataSource
        {
            get { return (EvviTo.Core.Gstr2x)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// Takes ViewMode from the new Gstr2x with the guard flag set, so ViewModeCallBack restyles
        /// without saving or reloading. A null new value leaves ViewMode as it was. The flag is
        /// cleared afterwards whatever its earlier value, and the summary is loaded only when the
        /// first tab (index 0) is selected.
        /// </summary>
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2XUpload uc = (GSTR2XUpload)d;            

            uc.blnPreventLoadDataEvent = true;
            if (e.NewValue != null)
            {
                uc.ViewMode = ((EvviTo.Core.Gstr2x)e.NewValue).ViewMode;
            }

            uc.blnPreventLoadDataEvent = false;


            if (uc.MainTab.SelectedIndex == 0)
            {
                uc.LoadSummary();
            }
        }

        public ObservableCollection<EvviTo.Core.ReturnStatusModel> DataSourceReturnStatus
        {
            get { return (ObservableCollection<EvviTo.Core.ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); }
            set { SetValue(DataSourceReturnStatusProperty, value); }
        }

        /// <summary>
        /// Backed by GSTR2XErrorDetailsProperty; the constructor assigns an empty collection
        /// through this setter.
        /// </summary>
        public ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail> GstrErrorDetails
        {
            get 
            {
                return (ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>)GetValue(GSTR2XErrorDetailsProperty);
            }
            set{ SetValue(GSTR2XErrorDetailsProperty, value); }
        }


        /// <summary>
        /// Read by the FY, FilingPeriod and ViewMode callbacks and by nothing else here, to decide
        /// whether to save before the context changes.
        /// </summary>
        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }

        public bool LogUploadDownloadJson

        {
            get { return (bool)GetValue(LogUploadDownloadJsonProperty); }
            set { SetValue(LogUploadDownloadJsonProperty, value); }
        }

        public bool HideTaxPayerAction
        {
            get { return (bool)GetValue(HideTaxPayerActionProperty); }
            set { SetValue(HideTaxPayerActionProperty, value); }
        }

        public bool LoadEventOnlyOnButtonClick
        {
            get { return (bool)GetValue(LoadEventOnlyOnButtonClickProperty); }
            set { SetValue(LoadEventOnlyOnButtonClickProperty, value); }
        }

        public int selectedTabIndex
        {
            get { return (int)GetValue(selectedTabIndexProperty); }
            set { SetValue(selectedTabIndexProperty, value); }
        }

        public bool IsCorporateVersion
        {
            get { return (bool)GetValue(IsCorporateVersionProperty); }
            set { SetValue(IsCorporateVersionProperty, value); }
        }

        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }

        public string SignType
        {
            get { return (string)GetValue(SignTypeProperty); }
            set { SetValue(SignTypeProperty, value); }
        }

        /// <summary>
        /// Chooses which authorised-person value feeds SignID and relabels the field. Equal old and
        /// new string forms return early.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2XUpload _returnPayment = (GSTR2XUpload)d;

            if (e.NewValue?.ToString() == e.OldValue?.ToString())
            {
                return;
            }

            // Upper-casing lets "ESign", "esign" and "ESIGN" all select Aadhaar. "EVC" and every
            // other value, including null, fall to PAN.
            switch (_returnPayment.SignType?.ToUpper())
            {
                case "ESIGN":
                    {
                        _returnPayment.signIDDesc = "Auth. Person Aadhar No.";
                        _returnPayment.SignID = _returnPayment.AuthPersonAadhaar;


                        break;
                    }
                case "EVC":
                    {
                        _returnPayment.signIDDesc = "Auth. Person PAN";
                        _returnPayment.SignID = _returnPayment.AuthPersonPAN;

                        break;
                    }
                default:
                    {
                        _returnPayment.signIDDesc = "Auth. Person PAN";
                        _returnPayment.SignID = _returnPayment.AuthPersonPAN;
                        break;
                    }
            }
        }

        public ObservableCollection<ListCodeItem> AuthSignatory
        {
            get { return (ObservableCollection<ListCodeItem>)GetValue(AuthSignatoryProperty); }
            set { SetValue(AuthSignatoryProperty, value); }
        }


        private string SignID
        {
            get { return (string)GetValue(SignIDProperty); }
            set { SetValue(SignIDProperty, value); }
        }

        private string EVCOTP
        {
            get { return (string)GetValue(EVCOTPProperty); }
            set { SetValue(EVCOTPProperty, value); }
        }

        public string BranchName
        {
            get { return (string)GetValue(BranchNameProperty); }
            set { SetValue(BranchNameProperty, value); }
        }

        public string Constitution
        {
            get { return (string)GetValue(ConstitutionProperty); }
            set { SetValue(ConstitutionProperty, value); }
        }
        
        public string AuthPersonName
        {
            get { return (string)GetValue(AuthPersonNameProperty); }
            set { SetValue(AuthPersonNameProperty, value); }
        }
        
        /// <summary>
        /// Moves the signer combo to the item whose value equals the current SignID; the name
        /// itself is not used for the lookup.
        /// </summary>
        private static void AuthPersonNameCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2XUpload _gstr = (GSTR2XUpload)d;
            _gstr.cboSignName.SelectedValue = _gstr.SignID;
        }

        /// <summary>
        /// Maps the chosen signer name back to its code in AuthSignatory. If several entries share
        /// a name, the first one's code wins. A cleared selection leaves SignID unchanged.
        /// </summary>
        private void PANFromName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboSignName.SelectedItem == null)
            {
                return;
            }

            SignID = AuthSignatory.Where(x => x.Name == ((ListCodeItem)cboSignName.SelectedItem).Name).Select(x => x.Code).FirstOrDefault();
        }

        public string AuthPersonPAN
        {
            get { return (string)GetValue(AuthPersonPANProperty); }
            set { SetValue(AuthPersonPANProperty, value); }
        }

        /// <summary>
        /// Copies the PAN into SignID only for sign types exactly "DSC" or "EVC". The comparison is
        /// case-sensitive, unlike SignTypeCallBack.
        /// </summary>
        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2XUpload _gstr = (GSTR2XUpload)d;

            if (_gstr.SignType == "DSC" || _gstr.SignType == "EVC")
            {
                _gstr.SignID = _gstr.AuthPersonPAN;
            }
        }

        public string AuthPersonAadhaar
        {
            get { return (string)GetValue(AuthPersonAadhaarProperty); }
            set { SetValue(AuthPersonAadhaarProperty, value); }
        }

        /// <summary>
        /// Copies the Aadhaar number into SignID only when SignType is exactly "ESign",
        /// case-sensitive.
        /// </summary>
        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2XUpload _returnPayment = (GSTR2XUpload)d;
            if (_returnPayment.SignType == "ESign")
            {
                _returnPayment.SignID = _returnPayment.AuthPersonAadhaar;
            }
        }

        public string ReturnAckNo
        {
            get { return (string)GetValue(ReturnAckNoProperty); }
            set { SetValue(ReturnAckNoProperty, value); }
        }

        public string ReturnStatus
        {
            get { return (string)GetValue(ReturnStatusProperty); }
            set { SetValue(ReturnStatusProperty, value); }
        }

        /// <summary>
        /// Locks all four grids when the status contains "Submitted" or "Return Filed" anywhere
        /// (case-sensitive). For example, "Return Filed" plus any suffix locks them, while any
        /// other text or null unlocks them.
        /// </summary>
        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2XUpload _gstr = (GSTR2XUpload)d;

            if (_gstr?.ReturnStatus?.Contains("Submitted") == true || _gstr?.ReturnStatus?.Contains("Return Filed") == true)
            {
                _gstr.sfTds.AllowEditing = false;
                _gstr.sfTdsa.AllowEditing = false;
                _gstr.sfTcs.AllowEditing = false;
                _gstr.sfTcsa.AllowEditing = false;
            }
            else
            {
                _gstr.sfTds.AllowEditing = true;
                _gstr.sfTdsa.AllowEditing = true;
                _gstr.sfTcs.AllowEditing = true;
                _gstr.sfTcsa.AllowEditing = true;
            }
        }

        #endregion

        #region Web API

        /// <summary>
        /// Same save order as the property callbacks, but the button's sender and args are passed
        /// to the events and there is no IsFormDataChanged check. An exception ends the sequence
        /// where it occurs and is logged, so a failed return status save skips the GSTR-2X save.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveReturnStatusDataBegin?.Invoke(sender, e);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(sender, e);

                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR2XData();
                SaveDataCompleted?.Invoke(sender, e);
            }
            catch (Exception ex)
            { Logger.Error(ex); }
        }
     
        #endregion

        /// <summary>
        /// Pushes the period and FY into the session once, when the control loads; later changes to
        /// them are not copied by this handler.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                GstSession.ReturnPeriod = FilingPeriod;
                GstSession.ReturnFilingFY = FY;
            }
        }

        private void LoadSummary()
        {
        }


    }
}
