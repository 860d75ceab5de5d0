/*
 * Holds the bindable state behind the taxpayer index screen and starts its background work. Most
 * properties store into a private backing field and raise PropertyChanged only when the new value
 * differs, so bound controls refresh once per real change. The constructor starts the database
 * compatibility check, the update check, the taxpayer list load and the driver updater on
 * thread-pool tasks. It also queues the due date reminder on the UI dispatcher, then fills labels
 * and defaults on the calling thread. AddNewClick and ModifyClick put a client record into TPInfo
 * and open it for editing, and AddNewAuthPersonClick attaches a new authorized person to whichever
 * client TPInfo holds.
 */
using Notifications.Wpf;
using Syncfusion.Licensing;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using EvviTo.Controls;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR;
using EvviTo.JsonModels;

namespace EvviTo
{
    /// <summary>
    /// Index Page View Model
    /// </summary>
    public partial class TaxPayerIndexViewModel : Workspace, INotifyPropertyChanged
    {
        #region Fields

        private int selectedAuthPersonID;

        /// <summary>
        /// Set true by AddNewAuthPersonClick to mark the person in AuthPersonInfo as not yet saved;
        /// being a plain field, it raises no change notification.
        /// </summary>
        private bool blnNewAuthPersonRecord;

        /// <summary>
        /// One NotificationManager is created per view model instance, and field initializers like
        /// this run before the constructor body.
        /// </summary>
        private readonly NotificationManager _notificationManager =
            new NotificationManager();

        public string LastChromeDriverVersion = "";

        /// <summary>
        /// A byte, so it holds only 0 to 255.
        /// </summary>
        private byte DBCompatibilityCheckAttempt;

        private ObservableCollection<object> NatureOfBussItems;

        private ObservableCollection<string> ApplicableReturnItems;

        private bool UpdateRestartPending;
        /// <summary>
        /// The value is in milliseconds: 30 × 60 × 1000 = 1800000.
        /// </summary>
        private const int CheckUpdateInterval = 1800000; // once in 30 mins

        private bool _blnNewVersionAvailable;

        /// <summary>
        /// Used for new version
        /// </summary>
        public bool blnNewVersionAvailable
        {
            get { return _blnNewVersionAvailable; }
            set
            {
                // Returning early on an equal value keeps PropertyChanged from firing when a
                // binding writes back the value it just read; the same guard appears in each
                // property below.
                if (_blnNewVersionAvailable == value) return;
                _blnNewVersionAvailable = value;
                RaisePropertyChanged("blnNewVersionAvailable");
            }
        }

        /// <summary>
        /// Static auto-property: one value is shared by all instances of this class, and setting it
        /// raises no PropertyChanged.
        /// </summary>
        public static DockingAdapterViewModel _DockingAdapterViewModel { get; set; }

        /// <summary>
        /// Plain public field, so assigning it raises no PropertyChanged.
        /// </summary>
        public bool blnNewSyncfusionLib20Version;

        private bool _blnNewRecord;
        /// <summary>
        /// True while TPInfo holds an unsaved client from AddNewClick; false after construction and
        /// after ModifyClick loads an existing one.
        /// </summary>
        public bool blnNewRecord
        {
            get { return _blnNewRecord; }
            set
            {
                if (_blnNewRecord == value) return;
                _blnNewRecord = value;
                RaisePropertyChanged("blnNewRecord");
            }
        }

        #region fill up return preference

        private string _SavePreferenceFY;
        public string SavePreferenceFY
        {
            get { return _SavePreferenceFY; }
            set
            {
                // Ordinal comparison is case-sensitive and culture-independent, so changing "a" to
                // "A" counts as a change and notifies, while null to null does not.
                if (String.Equals(_SavePreferenceFY, value, StringComparison.Ordinal))
                    return;

                _SavePreferenceFY = value;
                RaisePropertyChanged("SavePreferenceFY");
            }
        }

        private string _SavePreferenceQuarter;
        public string SavePreferenceQuarter
        {
            get { return _SavePreferenceQuarter; }
            set
            {
                if (String.Equals(_SavePreferenceQuarter, value, StringComparison.Ordinal))
                    return;

                _SavePreferenceQuarter = value;
                RaisePropertyChanged("SavePreferenceQuarter");
            }
        }

        private string _GetPreferenceFY;
        public string GetPreferenceFY
        {
            get { return _GetPreferenceFY; }
            set
            {
                if (String.Equals(_GetPreferenceFY, value, StringComparison.Ordinal))
                    return;

                _GetPreferenceFY = value;
                RaisePropertyChanged("GetPreferenceFY");
            }
        }

        private string _ReturnPreference;
        public string ReturnPreference
        {
            get { return _ReturnPreference; }
            set
            {
                if (String.Equals(_ReturnPreference, value, StringComparison.Ordinal))
                    return;

                _ReturnPreference = value;
                RaisePropertyChanged("ReturnPreference");
            }
        }

        #endregion
        private bool IsLoadTPInfoSuccess = true;

        #region List Related Fields

        private bool _blnListLoadInProgress;
        /// <summary>
        /// Indicates whether the list is loading or not
        /// </summary>
        public bool blnListLoadInProgress
        {
            get { return _blnListLoadInProgress; }
            set
            {
                if (_blnListLoadInProgress == value)
                    return;

                _blnListLoadInProgress = value;
                RaisePropertyChanged("blnListLoadInProgress");
            }
        }

        private string _SelectedFY;
        /// <summary>
        /// Financial Year for which Return Filing Status to be retrived
        /// </summary>
        public string SelectedFY
        {
            get { return _SelectedFY; }
            set
            {
                if (String.Equals(_SelectedFY, value, StringComparison.Ordinal))
                    return;

                _SelectedFY = value;
                RaisePropertyChanged("SelectedFY");
            }
        }

        private string _SelectedReturnFileMonth;
        /// <summary>
        /// Month for which Return Filing Status to be retrived
        /// </summary>
        public string SelectedReturnFileMonth
        {
            get { return _SelectedReturnFileMonth; }
            set
            {
                if (String.Equals(_SelectedReturnFileMonth, value, StringComparison.Ordinal))
                    return;

                _SelectedReturnFileMonth = value;
                RaisePropertyChanged("SelectedReturnFileMonth");
            }
        }

        private string _SelectedReturnFilePeriod;
        /// <summary>
        /// Filing Period for which Return Filing Status to be retrived
        /// </summary>
        public string SelectedReturnFilePeriod
        {
            get { return _SelectedReturnFilePeriod; }
            set
            {
                if (String.Equals(_SelectedReturnFilePeriod, value, StringComparison.Ordinal))
                    return;

                _SelectedReturnFilePeriod = value;
                RaisePropertyChanged("SelectedReturnFilePeriod");
            }
        }

        private string _AutoSearchTaxPayerListOn;
        /// <summary>
        /// To store the TP Client Master list auto search values
        /// </summary>
        public string AutoSearchTaxPayerListOn
        {
            get { return _AutoSearchTaxPayerListOn; }
            set
            {
                if (String.Equals(_AutoSearchTaxPayerListOn, value, StringComparison.Ordinal))
                    return;

                _AutoSearchTaxPayerListOn = value;
                RaisePropertyChanged("AutoSearchTaxPayerListOn");
            }
        }

        private string _ReturnFilePeriodText;
        /// <summary>
        /// Used as a lable on the UI for Last Filed Period text
        /// </summary>
        public string ReturnFilePeriodText
        {
            get { return _ReturnFilePeriodText; }
            set
            {
                if (String.Equals(_ReturnFilePeriodText, value, StringComparison.Ordinal))
                    return;

                _ReturnFilePeriodText = value;
                RaisePropertyChanged("ReturnFilePeriodText");
            }
        }

        private string _ReturnFileStatusText;
        /// <summary>
        /// Used as a lable on the UI for Last Filed Period Status
        /// </summary>
        public string ReturnFileStatusText
        {
            get { return _ReturnFileStatusText; }
            set
            {
                if (String.Equals(_ReturnFileStatusText, value, StringComparison.Ordinal))
                    return;

                _ReturnFileStatusText = value;
                RaisePropertyChanged("ReturnFileStatusText");
            }
        }

        private string _TPCRN;
        /// <summary>
        /// Used as a lable on the UI for License ServerKey LicenseToken (EvviTo LicenseUniqueReferenceNumber TPCRN)
        /// </summary>
        public string TPCRN
        {
            get { return _TPCRN; }
            set
            {
                if (String.Equals(_TPCRN, value, StringComparison.Ordinal))
                    return;

                _TPCRN = value;
                RaisePropertyChanged("TPCRN");
            }
        }

        /// <summary>
        /// Read by ModifyClick to choose which client record to load.
        /// </summary>
        private int _selectedClientID;
        public int selectedClientID
        {
            get { return _selectedClientID; }
            set
            {
                if (_selectedClientID == value) return;
                _selectedClientID = value;
                RaisePropertyChanged("selectedClientID");
            }
        }

        private VersionUpdateDetails _NotificationObj;
        /// <summary>
        /// Notification Object
        /// </summary>
        public VersionUpdateDetails NotificationObj
        {
            get { return _NotificationObj; }
            set
            {
                // Equals here is object.Equals: two nulls count as equal and a null and a non-null
                // differ. Otherwise the stored object's own Equals decides, which for a type that
                // does not override it means reference identity.
                if (Equals(_NotificationObj, value))
                    return;

                _NotificationObj = value;
                RaisePropertyChanged("NotificationObj");
            }
        }

        private string _UpdateLink;
        /// <summary>
        /// Notification Update Link
        /// </summary>
        public string UpdateLink
        {
            get { return _UpdateLink; }
            set
            {
                if (String.Equals(_UpdateLink, value, StringComparison.Ordinal))
                    return;

                _UpdateLink = value;
                RaisePropertyChanged("UpdateLink");
            }
        }

        /// <summary>
        /// The three progress models start as fresh instances, so bindings to them see a non-null
        /// object until a null is assigned.
        /// </summary>
        private ProgressControlModel prgBarModel = new ProgressControlModel();
        public ProgressControlModel prgBar
        {
            get { return prgBarModel; }
            set
            {
                if (Equals(prgBarModel, value))
                    return;

                prgBarModel = value;
                RaisePropertyChanged("prgBar");
            }
        }

        private ProgressControlModel ProgressPanelModel = new ProgressControlModel();
        public ProgressControlModel ProgressPanel
        {
            get { return ProgressPanelModel; }
            set
            {
                if (Equals(ProgressPanelModel, value))
                    return;

                ProgressPanelModel = value;
                RaisePropertyChanged("ProgressPanel");
            }
        }

        private ProgressControlModel ProgressPanelDashboardModel = new ProgressControlModel();
        public ProgressControlModel ProgressPanelDashboard
        {
            get { return ProgressPanelDashboardModel; }
            set
            {
                if (Equals(ProgressPanelDashboardModel, value))
                    return;

                ProgressPanelDashboardModel = value;
                RaisePropertyChanged("ProgressPanelDashboard");
            }
        }

        private ObservableCollection<RetFileList> _ocRetFileDetails;
        public ObservableCollection<RetFileList> ocRetFileDetails
        {
            get { return _ocRetFileDetails; }
            set
            {
                if (Equals(_ocRetFileDetails, value))
                    return;

                _ocRetFileDetails = value;
                RaisePropertyChanged("ocRetFileDetails");
            }
        }

        private TaxPayerInfo _TPInfo;
        public TaxPayerInfo TPInfo
        {
            get { return _TPInfo; }
            set
            {
                if (Equals(_TPInfo, value))
                    return;

                _TPInfo = value;
                RaisePropertyChanged("TPInfo");
            }
        }

        private AuthorizedPersonDetails _AuthPersonInfo;
        public AuthorizedPersonDetails AuthPersonInfo
        {
            get { return _AuthPersonInfo; }
            set
            {
                if (Equals(_AuthPersonInfo, value))
                    return;

                _AuthPersonInfo = value;
                RaisePropertyChanged("AuthPersonInfo");
            }
        }


        private ObservableCollection<GetPreferenceJson.PreferenceDtls> _TPPreferenceHistory;
        public ObservableCollection<GetPreferenceJson.PreferenceDtls> TPPreferenceHistory
        {
            get { return _TPPreferenceHistory; }
            set
            {
                if (Equals(_TPPreferenceHistory, value))
                    return;

                _TPPreferenceHistory = value;
                RaisePropertyChanged("TPPreferenceHistory");
            }
        }

        private int _SelTPIndex;
        /// <summary>
        /// To hold selected index value of TP List
        /// </summary>
        public int SelTPIndex
        {
            get { return _SelTPIndex; }
            set
            {
                if (_SelTPIndex == value) return;
                _SelTPIndex = value;
                RaisePropertyChanged("SelTPIndex");
            }
        }

        private bool _IsTPListFocused;
        public bool IsTPListFocused
        {
            get { return _IsTPListFocused; }
            set
            {
                if (_IsTPListFocused == value) return;
                _IsTPListFocused = value;
                RaisePropertyChanged("IsTPListFocused");
            }
        }

        private ObservableCollection<TPListItem> _TaxPayerList;
        public ObservableCollection<TPListItem> TaxPayerList
        {
            get { return _TaxPayerList; }
            set
            {
                if (Equals(_TaxPayerList, value))
                    return;

                _TaxPayerList = value;
                RaisePropertyChanged("TaxPayerList");
            }
        }

        /// <summary>
        /// Unlike the other collections here, this one starts as an empty collection rather than
        /// null, so bindings can enumerate it at once.
        /// </summary>
        private ObservableCollection<ListCodeItem> _NotificationList = new ObservableCollection<ListCodeItem>();
        public ObservableCollection<ListCodeItem> NotificationList
        {
            get { return _NotificationList; }
            set
            {
                if (Equals(_NotificationList, value))
                    return;

                _NotificationList = value;
                RaisePropertyChanged("NotificationList");
            }
        }
        /// <summary>
        /// GroupList is a List&lt;string&gt;, not an observable collection, so bindings refresh
        /// only when a new list is assigned through this setter; adding to the existing list raises
        /// nothing.
        /// </summary>
        private List<string> _GroupList;
        public List<string> GroupList
        {
            get { return _GroupList; }
            set
            {
                if (Equals(_GroupList, value))
                    return;

                _GroupList = value;
                RaisePropertyChanged("GroupList");
            }
        }

        private bool _ListPrgBarInProgress;
        public bool ListPrgBarInProgress
        {
            get { return _ListPrgBarInProgress; }
            set
            {
                if (_ListPrgBarInProgress == value) return;
                _ListPrgBarInProgress = value;
                RaisePropertyChanged("ListPrgBarInProgress");
            }
        }

        private string _TPListMsg;
        /// <summary>
        /// To store Grid Message
        /// </summary>
        public string TPListMsg
        {
            get { return _TPListMsg; }
            set
            {
                if (string.Equals(_TPListMsg, value, StringComparison.Ordinal))
                    return;

                _TPListMsg = value;
                RaisePropertyChanged("TPListMsg");
            }
        }

        private string _SelectedGroup;
        /// <summary>
        /// To select search based on the Group
        /// </summary>
        public string SelectedGroup
        {
            get { return _SelectedGroup; }
            set
            {
                if (string.Equals(_SelectedGroup, value, StringComparison.Ordinal))
                    return;

                _SelectedGroup = value;
                RaisePropertyChanged("SelectedGroup");
            }
        }

        private string _SearchText;
        /// <summary>
        /// To search text based on customer name/ GSTIN
        /// </summary>
        public string SearchText
        {
            get { return _SearchText; }
            set
            {
                if (string.Equals(_SearchText, value, StringComparison.Ordinal))
                    return;

                _SearchText = value;
                RaisePropertyChanged("SearchText");
            }
        }

        private string _SearchOn;
        /// <summary>
        /// To select the field the search is based on
        /// </summary>
        public string SearchOn
        {
            get { return _SearchOn; }
            set
            {
                if (string.Equals(_SearchOn, value, StringComparison.Ordinal))
                    return;

                _SearchOn = value;
                RaisePropertyChanged("SearchOn");
            }
        }

        private TPSession _tpSession;
        /// <summary>
        /// To hold the TP conection session info across tabs
        /// </summary>
        public TPSession tpSession
        {
            get { return _tpSession; }
            set
            {
                if (Equals(_tpSession, value))
                    return;

                _tpSession = value;
                RaisePropertyChanged("tpSession");
            }
        }

        /// <summary>
        /// Off at construction and turned on by AddNewAuthPersonClick.
        /// </summary>
        private bool _AuthInfoEnabled;
        public bool AuthInfoEnabled
        {
            get { return _AuthInfoEnabled; }
            set
            {
                if (_AuthInfoEnabled == value) return;
                _AuthInfoEnabled = value;
                RaisePropertyChanged("AuthInfoEnabled");
            }
        }

        /// <summary>
        /// Starts true, so the UI treats the database as compatible until something assigns false.
        /// </summary>
        private bool _IsDBCompatible = true;
        public bool IsDBCompatible
        {
            get { return _IsDBCompatible; }
            set
            {
                if (_IsDBCompatible == value) return;
                _IsDBCompatible = value;
                RaisePropertyChanged("IsDBCompatible");
            }
        }

        /// <summary>
        /// Off at construction and turned on by AddNewClick and ModifyClick.
        /// </summary>
        private bool _TPInfoEnabled;
        public bool TPInfoEnabled
        {
            get { return _TPInfoEnabled; }
            set
            {
                if (_TPInfoEnabled == value) return;
                _TPInfoEnabled = value;
                RaisePropertyChanged("TPInfoEnabled");
            }
        }
        private string _MsgStatusBar;
        public string MsgStatusBar
        {
            get { return _MsgStatusBar; }
            set
            {
                if (string.Equals(_MsgStatusBar, value, StringComparison.Ordinal))
                    return;

                _MsgStatusBar = value;
                RaisePropertyChanged("MsgStatusBar");
            }
        }

        private bool _AuthInProgress;
        public bool AuthInProgress
        {
            get { return _AuthInProgress; }
            set
            {
                if (_AuthInProgress == value) return;
                _AuthInProgress = value;
                RaisePropertyChanged("AuthInProgress");
            }
        }

        private ObservableCollection<object> _SelectedBusinessActivity;
        public ObservableCollection<object> SelectedBusinessActivity
        {
            get { return _SelectedBusinessActivity; }
            set
            {
                if (Equals(_SelectedBusinessActivity, value))
                    return;

                _SelectedBusinessActivity = value;
                RaisePropertyChanged("SelectedBusinessActivity");
            }
        }

        private ObservableCollection<string> _SelectedApplicableReturn;
        public ObservableCollection<string> SelectedApplicableReturn
        {
            get { return _SelectedApplicableReturn; }
            set
            {
                if (Equals(_SelectedApplicableReturn, value))
                    return;

                _SelectedApplicableReturn = value;
                RaisePropertyChanged("SelectedApplicableReturn");
            }
        }

        private string _imgGSTLogo;
        public string imgGSTLogo
        {
            get { return _imgGSTLogo; }
            set
            {
                if (String.Equals(_imgGSTLogo, value, StringComparison.Ordinal))
                    return;

                _imgGSTLogo = value;
                RaisePropertyChanged("imgGSTLogo");
            }
        }

        private string _imgOTPRequestedsource;
        public string imgOTPRequestedsource
        {
            get { return _imgOTPRequestedsource; }
            set
            {
                if (String.Equals(_imgOTPRequestedsource, value, StringComparison.Ordinal))
                    return;

                _imgOTPRequestedsource = value;
                RaisePropertyChanged("imgOTPRequestedsource");
            }
        }
        private string _imgOTPEnteredsource;
        public string imgOTPEnteredsource
        {
            get { return _imgOTPEnteredsource; }
            set
            {
                if (String.Equals(_imgOTPEnteredsource, value, StringComparison.Ordinal))
                    return;

                _imgOTPEnteredsource = value;
                RaisePropertyChanged("imgOTPEnteredsource");
            }
        }
        private string _imgAuthTokenSuccess;
        public string imgAuthTokenSuccess
        {
            get { return _imgAuthTokenSuccess; }
            set
            {
                if (String.Equals(_imgAuthTokenSuccess, value, StringComparison.Ordinal))
                    return;

                _imgAuthTokenSuccess = value;
                RaisePropertyChanged("imgAuthTokenSuccess");
            }
        }

        /// <summary>
        /// Set true at construction and false by AddNewClick and ModifyClick.
        /// </summary>
        private bool _AutoFillEnable;
        public bool AutoFillEnable
        {
            get { return _AutoFillEnable; }
            set
            {
                if (_AutoFillEnable == value) return;
                _AutoFillEnable = value;
                RaisePropertyChanged("AutoFillEnable");
            }
        }

        /// <summary>
        /// Private, yet it raises PropertyChanged like the public properties.
        /// </summary>
        private bool _IsJalneLinRunningFromDBCompatibility;
        private bool IsJalneLinRunningFromDBCompatibility
        {
            get { return _IsJalneLinRunningFromDBCompatibility; }
            set
            {
                if (_IsJalneLinRunningFromDBCompatibility == value) return;
                _IsJalneLinRunningFromDBCompatibility = value;
                RaisePropertyChanged("IsJalneLinRunningFromDBCompatibility");
            }
        }

        #endregion List Related Fields
        #endregion Fields

        /// <summary>
        /// Constructor
        /// </summary>
        public TaxPayerIndexViewModel()
        {
            // Set before the try so the status bar starts empty; the catch at the end overwrites
            // it with the error text if any step throws.
            MsgStatusBar = "";

            try
            {
                Logger.Debug("Entered Constructor");

                AutoFillEnable = true;

                // CheckDBCompatibility and CheckAndUpdate run on thread-pool threads, concurrently
                // with each other and with the rest of this constructor. Neither can count on the
                // defaults set further down being in place yet, and exceptions they throw stay in
                // their tasks and never reach the catch here.
                Task.Run(() => { CheckDBCompatibility(); });

                Task.Run(() => { CheckAndUpdate(); });

                try
                {
                    // BeginInvoke queues ShowDueDateReminder on the UI thread and returns at once.
                    // If the constructor itself runs on that thread, the reminder runs only after
                    // the constructor and any work ahead of it in the queue. The empty catch
                    // covers the case where Application.Current is null.
                    Application.Current.Dispatcher.BeginInvoke(() => { ShowDueDateReminder(); });
                }
                catch
                { }

                // Task.Run with an async lambda unwraps to the task of LoadTPInfo itself;
                // LoadTPInfo catches its own errors and reports them through TPListMsg.
                Task.Run(() => LoadTPInfo());

                try
                {
                    // The try/catch only guards starting the task. An exception thrown inside
                    // StartChromeDriverUpdater ends up in the returned Task and is never observed
                    // here.
                    Task.Run(() => { StartChromeDriverUpdater(); });
                }
                catch
                {

                }

                // Pack URI naming an image resource built into the application.
                imgGSTLogo = "pack://application:,,,/images/EvviToLogo.png";

                // The edit panels start disabled and not in new-record mode; AddNewClick and
                // ModifyClick switch them on.
                TPInfoEnabled = false;
                blnNewRecord = false;
                AuthInfoEnabled = false;

                // SelectedFY must be set before the next line, which embeds it: if GetCurrFY
                // returns X, the label reads "Auto Fill Return Filed For selected FY : X".
                SelectedFY = Controls.Shared.GetCurrFY();
                ReturnFilePeriodText = "Auto Fill Return Filed For selected FY : " + SelectedFY;
                SearchOn = "Search On";
                SearchText = "";

                // The license label has four outcomes. A single or multi user license with a user
                // ID and an empty TPCRN gets "User ID: u  Location: l", and one with a TPCRN also
                // gets "  TPCRN: t" appended. Without a user ID the label is only "TPCRN: t", even
                // when t is empty, and any other license type gets an empty label.
                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    if (!string.IsNullOrEmpty(App.LicenseUserId))
                    {
                        if (string.IsNullOrEmpty(App.LicenseTPCRN))
                            TPCRN = string.Format("User ID: {0}  Location: {1}", App.LicenseUserId, App.LicenseLocation);
                        else
                            TPCRN = string.Format("User ID: {0}  Location: {1}  TPCRN: {2}", App.LicenseUserId, App.LicenseLocation, App.LicenseTPCRN);
                    }
                    else
                        TPCRN = string.Format("TPCRN: {0}", App.LicenseTPCRN);
                }
                else
                    TPCRN = "";


                // The setting chooses between the two search keys "TradeName" and "ClientName";
                // the chosen string is stored as is for the list's auto search.
                if (App.AppSetting.TPListSearchByTradeName)
                {
                    AutoSearchTaxPayerListOn = "TradeName";
                }
                else
                {
                    AutoSearchTaxPayerListOn = "ClientName";
                }

                // Not awaited: the call returns once UpdateLicenseComputerName reaches its first
                // await, and the rest of that method runs later. Its own try/catch keeps its
                // errors from reaching this constructor.
                UpdateLicenseComputerName();

                Logger.Debug("Exited Constructor");
            }
            catch (Exception e)
            {
                // Only errors thrown synchronously in this body land here; failures inside the
                // started tasks do not.
                MsgStatusBar = Logger.ErrorMsg(e);
            }
        }

        private async Task UpdateLicenseComputerName()
        {
            try
            {
                // Yields first, so the caller continues before any database access begins.
                await Task.Delay(10);

                // The stored computer name is refreshed only for a multiuser license on a server
                // installation whose database is not cloud hosted; every other setup skips the
                // database entirely.
                if (App.blnServerInstallation && !App.IsDatabaseCloudHosted && App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    using (var db = new MainContext())
                    {
                        // Reads the first license row; when the table has no row the method does
                        // nothing.
                        LicenseRegistrationDetails objLicense = db.dbLicenseRegistrationDetails.FirstOrDefault();

                        if (objLicense != null)
                        {
                            // Both computer name columns are rewritten only when the stored name
                            // differs. For example, stored "PC-A" on a machine named "PC-B" sets
                            // both to "PC-B" and saves, while on "PC-A" nothing is written. Any
                            // error in this work is caught below and discarded without logging.
                            if (objLicense.LicenseComputerName != System.Environment.MachineName)
                            {
                                objLicense.LicenseComputerName = System.Environment.MachineName;
                                objLicense.SiteKeyComputerName = System.Environment.MachineName;
                                // Marking the entry Modified makes SaveChangesAsync issue an
                                // update for the row.
                                db.Entry(objLicense).State = EntityState.Modified;
                                await db.SaveChangesAsync();
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Initial Load of TP Details
        /// </summary>
        async Task LoadTPInfo()
        {
            await Task.Delay(10);

            try
            {
                Logger.Debug("Entered LoadTPInfo");

                // Groups are awaited before the taxpayer list loads, and the table schema info
                // comes last. If any step throws, the later ones are skipped, and the error goes
                // to the log and to TPListMsg.
                await LoadGroup();

                LoadTPList();

                LoadTableScehmaInfo();
                Logger.Debug("Exited LoadTPInfo");
            }
            catch (Exception e)
            {
                // The list area gets a fixed message while the exception details go to the error
                // log.
                Logger.ErrorMsg(e);
                TPListMsg = "Error Loading TaxPayer Info, check ErrorLogs...";
                return;
            }
        }

        /// <summary>
        /// Start New Tax Payer Client Info
        /// </summary>
        public void AddNewClick()
        {
            // Clears any earlier status message so only errors from this action show.
            MsgStatusBar = "";

            try
            {
                Logger.Debug("Entered AddNewClick");

                // AutoFillEnable is turned off for the new record, as ModifyClick also does.
                AutoFillEnable = false;

                // A new object always differs from the current TPInfo, so this assignment raises a
                // change. DateOfComm then starts empty and TokenExp at the current local time.
                TPInfo = new TaxPayerInfo();
                TPInfo.DateOfComm = "";
                TPInfo.TokenExp = DateTime.Now;
                TPInfoEnabled = true;
                blnNewRecord = true;
                SelectedBusinessActivity = null;
                // Setting null and then a new empty collection raises two notifications and leaves
                // bound selectors with no business activity chosen.
                SelectedBusinessActivity = new ObservableCollection<object>();

                // Raised again after DateOfComm and TokenExp are set, so bindings re-read the
                // filled object.
                RaisePropertyChanged("TPInfo");

                Logger.Debug("Exited AddNewClick");
            }
            catch (Exception e)
            {
                MsgStatusBar = Logger.ErrorMsg(e);
            }
        }


        public void AddNewAuthPersonClick()
        {
            MsgStatusBar = "";

            try
            {
                Logger.Debug("Entered AddNewAuthPersonClick");

                AuthPersonInfo = new AuthorizedPersonDetails();
                // Needs TPInfo to be set by AddNewClick or ModifyClick first. If TPInfo is null,
                // this line throws and the catch shows the error on the status bar. AuthPersonInfo
                // is then left as a blank object and AuthInfoEnabled is not turned on.
                AuthPersonInfo.TPClientId = TPInfo.TPClientId;
                RaisePropertyChanged("AuthPersonInfo");

                // Enabling the panel and flagging the record as new come after the client link, so
                // a failed link never opens the panel.
                AuthInfoEnabled = true;
                blnNewAuthPersonRecord = true;

                Logger.Debug("Exited AddNewAuthPersonClick");
            }
            catch (Exception e)
            {
                MsgStatusBar = Logger.ErrorMsg(e);
            }
        }

        /// <summary>
        /// Loads the client whose TPClientId equals selectedClientID and opens it for editing.
        /// Being async void, it returns to the caller at the first await, and the caller cannot
        /// wait for it or see its errors; the try/catch here is what reports them.
        /// </summary>
        public async void ModifyClick()
        {
            try
            {
                Logger.Debug("Entered ModifyClick");

                // The context is disposed once the query finishes, so the loaded TaxPayerInfo is
                // no longer tracked by it, and later edits to it are not saved through this
                // context.
                using (var db = new MainContext())
                {
                    // FirstOrDefaultAsync yields null when no client has that ID, leaving TPInfo
                    // null while the panel is still enabled below.
                    TPInfo = await db.dbTaxPayerInfo.Where(x => x.TPClientId == selectedClientID)
                        .Select(p => p).FirstOrDefaultAsync();
                }

                // Marks the loaded record as existing rather than new, the opposite of
                // AddNewClick.
                blnNewRecord = false;

                TPInfoEnabled = true;

                AutoFillEnable = false;

                Logger.Debug("Exited ModifyClick");
            }
            catch (Exception e)
            {
                // Errors from the query also arrive here, since the await rethrows them inside the
                // try.
                MsgStatusBar = Logger.ErrorMsg(e);
            }
        }
    }
}
