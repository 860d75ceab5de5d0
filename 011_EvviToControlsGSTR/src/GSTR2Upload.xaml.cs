/*
 * Code-behind for a WPF user control that shows GSTR-2 return data and keeps its state in
 * dependency properties. Their change callbacks drive the work: a change to FY, filing period or
 * view mode first saves any pending edits and then reloads the GSTR-2 data, return status, summary
 * and, for the corporate version, token details. FY and Month only derive FilingPeriod, and
 * setting it triggers the save-and-load in FilingPeriodCallBack. The blnPreventLoadDataEvent flag
 * is shared between the DataSource, DatabaseContext and ViewMode callbacks so that a view mode
 * change that comes from newly loaded data does not start another save and reload. Sign type and
 * the authorised person's PAN or Aadhaar together decide which value is shown as SignID.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using EvviTo.Core;
using System.Collections.Concurrent;
using Syncfusion.Data.Extensions;
using System.Drawing;
using System.Collections.ObjectModel;
using EvviTo.API;
using System.Windows.Threading;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2Upload : ApiUCBase
    {
        private int Gstr2ID;
        private int Gstr2RetId;
        /// <summary>
        /// When true, ViewModeCallBack still restyles the control but skips its save-and-reload
        /// step. DataSourceCallBack sets it around its own ViewMode assignment and clears it
        /// afterwards, while DatabaseContextCallBack sets it and leaves it set.
        /// </summary>
        private bool blnPreventLoadDataEvent;
        private System.Collections.Generic.List<string> lstUploadSchedules;
        private System.Collections.Generic.List<string> lstDownloadSchedules;
        private System.Collections.Generic.List<string> lstMarkAsUploadedSchedules;
        private System.Collections.Generic.List<string> lstUnmarkAsUploadedSchedules;
        private System.Collections.Generic.List<string> lstAutoFillSchedules;
        private System.Collections.Generic.List<string> lstGenerateSchedules;
        /// <summary>
        /// Incremented just before DataSourceCallBack starts a summary load, so it counts those
        /// calls.
        /// </summary>
        private int SummaryLoadCallNo;

        /// <summary>
        /// Starts as null and is separate from the public DataSource dependency property.
        /// </summary>
        private EvviTo.Core.Gstr2 _DataSource { get; set; } = null;
        public bool DownloadDataPresent { get; set; }
        public bool AutoFilledDataPresent { get; set; }
        /// <summary>
        /// Observable collections so that bound views update when items are added or removed.
        /// </summary>
        public ObservableCollection<GSTRSummaryPanelModel> Summary { get; set; } = new ObservableCollection<GSTRSummaryPanelModel>();
        public ObservableCollection<APICallingLog> DsAPICallingLog { get; set; } = new ObservableCollection<APICallingLog>();

        public GSTR2Upload()
        {
            // Must run first so that the named XAML elements (spReconcilation, GSTR2LayoutRoot,
            // InvoiceView, CdnView and others) exist before the lines below use them.
            InitializeComponent();
            // Any failure in license registration is swallowed, so the control still builds
            // without it.
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
            ProgressPanel = new ProgressControlModel();
            ShowNonAutoFilledTabs = true;
            // The control opens on the tab at index 3, not the first tab.
            selectedTabIndex = 3;
            // The reconciliation panel starts fully transparent, matching IsReconcilationMode
            // being false below.
            spReconcilation.Opacity = 0d;
            // Makes the control itself the binding source for everything under the layout root,
            // which is why its state lives in dependency properties.
            GSTR2LayoutRoot.DataContext = this;
            GstSession = new GSTSession(this, true, true);
            IsReconcilationMode = false;
            (Resources["SlideLeftAnimation"] as Storyboard).Begin(GSTR2Main);
            sbPageNext = Resources["PageNextAnimation"] as Storyboard;
            sbPageNext.Begin(InvoiceView);
            sbPageNext.Begin(CdnView);
            sbPagePrev = Resources["PagePrevAnimation"] as Storyboard;
            sbPagePrev.Begin(InvoiceView);
            sbPagePrev.Begin(CdnView);
        }

        /// <summary>
        /// Like the other properties below, this reads and writes a dependency property, so
        /// bindings and any registered change callback apply to it.
        /// </summary>
        public bool ShowNonAutoFilledTabs
        {
            get => (bool)GetValue(ShowNonAutoFilledTabsProperty);
            set => SetValue(ShowNonAutoFilledTabsProperty, value);
        }

        private bool IsReconcilationMode
        {
            get => (bool)GetValue(IsReconcilationModeProperty);
            set => SetValue(IsReconcilationModeProperty, value);
        }

        public int selectedTabIndex
        {
            get => (int)GetValue(selectedTabIndexProperty);
            set => SetValue(selectedTabIndexProperty, value);
        }

        public System.Collections.Generic.IList<string> SchemaErrorList { get; set; }

        private System.Windows.Style GroupAreaBackground
        {
            get => (System.Windows.Style)GetValue(GroupAreaBackgroundProperty);
            set => SetValue(GroupAreaBackgroundProperty, value);
        }

        private string DueDateText
        {
            get => (string)GetValue(DueDateTextProperty);
            set => SetValue(DueDateTextProperty, value);
        }

        private string signIDDesc
        {
            get => (string)GetValue(signIDDescProperty);
            set => SetValue(signIDDescProperty, value);
        }

        public string FY
        {
            get => (string)GetValue(FYProperty);
            set => SetValue(FYProperty, value);
        }

        /// <summary>
        /// Runs when FY changes. It updates the derived filing period and the license version for
        /// the new year, saves pending edits only when the period stayed the same, and passes the
        /// year on to the GST session.
        /// </summary>
        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2Upload Gstr2Upload = (GSTR2Upload)d;
            string oldPeriod = Gstr2Upload.FilingPeriod;
            // A Month of "00" derives no filing period, so FilingPeriod keeps its old value.
            if (Gstr2Upload.Month != "00")
            {
                // If this produces a new value, setting it runs FilingPeriodCallBack, which does
                // its own save and reload.
                Gstr2Upload.FilingPeriod = Shared.GetReturnFilingPeriod(Gstr2Upload.Month, Gstr2Upload.FY);
            }
            Gstr2Upload.LicenseVersion = Shared.CheckFYLicenseAvailable(Gstr2Upload.LicenseYear, Gstr2Upload.FY, Gstr2Upload.LicenseVersion);
            // The period comparison stops a second save: when the period did change,
            // FilingPeriodCallBack has already saved the pending edits. Return status is saved
            // before the GSTR-2 data, and each save is wrapped in its Begin and Completed events.
            if (Gstr2Upload.IsFormDataChanged && Gstr2Upload.FilingPeriod == oldPeriod)
            {
                Gstr2Upload.SaveReturnStatusDataBegin?.Invoke(Gstr2Upload, null);
                await Gstr2Upload.SaveReturnStatusData();
                Gstr2Upload.SaveReturnStatusDataCompleted?.Invoke(Gstr2Upload, null);
                Gstr2Upload.SaveDataBegin?.Invoke(Gstr2Upload, null);
                await Gstr2Upload.SaveGSTR2Data();
                Gstr2Upload.SaveDataCompleted?.Invoke(Gstr2Upload, null);
            }
            // The session is only updated when it exists, since the callback can in principle run
            // before the constructor creates it.
            if (Gstr2Upload.GstSession != null)
            {
                Gstr2Upload.GstSession.ReturnFilingFY = Gstr2Upload.FY;
            }
        }

        public string Month
        {
            get => (string)GetValue(MonthProperty);
            set => SetValue(MonthProperty, value);
        }

        /// <summary>
        /// Recomputes the filing period from the new month and shows the from-date field only when
        /// Month is not "00". It then reapplies the group filter.
        /// </summary>
        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2Upload Gstr2Upload = (GSTR2Upload)d;
            if (Gstr2Upload.Month != "00")
            {
                Gstr2Upload.FilingPeriod = Shared.GetReturnFilingPeriod(Gstr2Upload.Month, Gstr2Upload.FY);
                Gstr2Upload.docFromDate.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                Gstr2Upload.docFromDate.Visibility = System.Windows.Visibility.Hidden;
            }
            Gstr2Upload.AssignGroupFilter();
        }

        public string FilingPeriod
        {
            get => (string)GetValue(FilingPeriodProperty);
            set => SetValue(FilingPeriodProperty, value);
        }

        /// <summary>
        /// Runs whenever the filing period changes. It clears the masked from-date, saves pending
        /// edits, and then reloads in this order: GSTR-2 data, return status, summary, and token
        /// details for the corporate version.
        /// </summary>
        private static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2Upload ucGSTR2Upload = (GSTR2Upload)d;
            ucGSTR2Upload.mskFromDate.Clear();
            // Edits are saved before any reload so that loading the new period does not replace
            // unsaved changes.
            if (ucGSTR2Upload.IsFormDataChanged)
            {
                ucGSTR2Upload.SaveReturnStatusDataBegin?.Invoke(ucGSTR2Upload, null);
                await ucGSTR2Upload.SaveReturnStatusData();
                ucGSTR2Upload.SaveReturnStatusDataCompleted?.Invoke(ucGSTR2Upload, null);
                ucGSTR2Upload.SaveDataBegin?.Invoke(ucGSTR2Upload, null);
                await ucGSTR2Upload.SaveGSTR2Data();
                ucGSTR2Upload.SaveDataCompleted?.Invoke(ucGSTR2Upload, null);
            }
            // When LoadEventOnlyOnButtonClick is set, a period change only saves; loading is left
            // to an explicit action.
            if (!ucGSTR2Upload.LoadEventOnlyOnButtonClick)
            {
                ucGSTR2Upload.LoadReturnStatusDataBegin?.Invoke(ucGSTR2Upload, new EventArgs());
                await ucGSTR2Upload.LoadGSTR2Data();
                ucGSTR2Upload.LoadDataCompleted?.Invoke(ucGSTR2Upload, new EventArgs());
                ucGSTR2Upload.LoadDataBegin?.Invoke(ucGSTR2Upload, new EventArgs());
                await ucGSTR2Upload.LoadReturnStatusData();
                ucGSTR2Upload.LoadReturnStatusDataCompleted?.Invoke(ucGSTR2Upload, new EventArgs());
                await ucGSTR2Upload.LoadSummary();
                if (ucGSTR2Upload.IsCorporateVersion)
                    await ucGSTR2Upload.LoadTokenDetailsData();
            }
        }

        public string ViewMode
        {
            get => (string)GetValue(ViewModeProperty);
            set => SetValue(ViewModeProperty, value);
        }

        /// <summary>
        /// Applies the look for the new view mode and then, unless blnPreventLoadDataEvent is set,
        /// saves and reloads. Example: switching to "Auto Filled Data" paints the combo box pale
        /// turquoise, uses the blue group-area style, hides the non-auto-filled tabs, reloads, and
        /// ends in reconciliation mode.
        /// </summary>
        private static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2Upload Gstr2Upload = (GSTR2Upload)d;
            // If the text of the new and old values is the same, nothing happens, so setting the
            // same mode again does not trigger a reload.
            if (e.NewValue.ToString() == e.OldValue.ToString())
                return;
            // Both flags are reset before the switch, so every mode starts from the default and
            // only "Auto Filled Data" changes them.
            Gstr2Upload.ShowNonAutoFilledTabs = true;
            Gstr2Upload.IsReconcilationMode = false;
            // The cases compare exact strings, so any other value, including a different letter
            // case, gets the default styling.
            switch (Gstr2Upload.ViewMode)
            {
                case "Download Data":
                    Gstr2Upload.GroupAreaBackground = System.Windows.Application.Current.FindResource("GroupDropAreaStyleYellow") as System.Windows.Style;
                    Gstr2Upload.HideTaxPayerAction = false;
                    Gstr2Upload.cboViewMode.Background = System.Windows.Media.Brushes.Yellow;
                    Gstr2Upload.docFromDate.Visibility = System.Windows.Visibility.Visible;
                    break;
                case "Auto Filled Data":
                    Gstr2Upload.GroupAreaBackground = System.Windows.Application.Current.FindResource("GroupDropAreaStyleBlue") as System.Windows.Style;
                    Gstr2Upload.ShowNonAutoFilledTabs = false;
                    Gstr2Upload.HideTaxPayerAction = false;
                    Gstr2Upload.cboViewMode.Background = System.Windows.Media.Brushes.PaleTurquoise;
                    Gstr2Upload.docFromDate.Visibility = System.Windows.Visibility.Visible;
                    break;
                // Every other mode uses the default group style, hides taxpayer actions and the
                // from-date field, and paints the combo box with the brush parsed from the hex
                // colour below.
                default:
                    Gstr2Upload.GroupAreaBackground = System.Windows.Application.Current.FindResource("GroupDropAreaStyleDefault") as System.Windows.Style;
                    Gstr2Upload.HideTaxPayerAction = true;
                    System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                    System.Windows.Media.Brush brush = (System.Windows.Media.Brush)bc.ConvertFromString("#FFBF93F3");
                    Gstr2Upload.cboViewMode.Background = brush;
                    Gstr2Upload.docFromDate.Visibility = System.Windows.Visibility.Hidden;
                    break;
            }
            // Skipped while DataSource or DatabaseContext is setting ViewMode, because that data
            // has just been loaded.
            if (Gstr2Upload.blnPreventLoadDataEvent == false)
            {
                if (Gstr2Upload.IsFormDataChanged)
                {
                    Gstr2Upload.SaveReturnStatusDataBegin?.Invoke(Gstr2Upload, null);
                    await Gstr2Upload.SaveReturnStatusData();
                    Gstr2Upload.SaveReturnStatusDataCompleted?.Invoke(Gstr2Upload, null);
                    Gstr2Upload.SaveDataBegin?.Invoke(Gstr2Upload, null);
                    await Gstr2Upload.SaveGSTR2Data();
                    Gstr2Upload.SaveDataCompleted?.Invoke(Gstr2Upload, null);
                }
                // Here return status is loaded before the GSTR-2 data, then the summary, then
                // token details for the corporate version.
                if (!Gstr2Upload.LoadEventOnlyOnButtonClick)
                {
                    Gstr2Upload.LoadReturnStatusDataBegin?.Invoke(Gstr2Upload, new EventArgs());
                    await Gstr2Upload.LoadReturnStatusData();
                    Gstr2Upload.LoadReturnStatusDataCompleted?.Invoke(Gstr2Upload, new EventArgs());
                    Gstr2Upload.LoadDataBegin?.Invoke(Gstr2Upload, new EventArgs());
                    await Gstr2Upload.LoadGSTR2Data();
                    Gstr2Upload.LoadDataCompleted?.Invoke(Gstr2Upload, new EventArgs());
                    await Gstr2Upload.LoadSummary();
                    if (Gstr2Upload.IsCorporateVersion)
                        await Gstr2Upload.LoadTokenDetailsData();
                }
            }
            // Reconciliation mode is switched on only after the reload has finished, so the
            // reconciliation view sees the freshly loaded data.
            if (Gstr2Upload.ViewMode == "Auto Filled Data") // Reconcilation
                Gstr2Upload.IsReconcilationMode = true;
            Gstr2Upload.AssignGroupFilter();
        }

        public EvviTo.Core.GSTR2Context DatabaseContext
        {
            get => (EvviTo.Core.GSTR2Context)GetValue(DatabaseContextProperty);
            set => SetValue(DatabaseContextProperty, value);
        }

        /// <summary>
        /// Reloads the GSTR-2 data for the new context. It sets blnPreventLoadDataEvent first, so a
        /// later ViewMode change skips its own reload until DataSourceCallBack clears the flag.
        /// </summary>
        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2Upload Gstr2Upload = (GSTR2Upload)d;
            Gstr2Upload.blnPreventLoadDataEvent = true;
            Gstr2Upload.LoadDataBegin?.Invoke(Gstr2Upload, new EventArgs());
            await Gstr2Upload.LoadGSTR2Data();
            Gstr2Upload.LoadDataCompleted?.Invoke(Gstr2Upload, new EventArgs());
        }

        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get => (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty);
            set => SetValue(DatabaseReturnStatusContextProperty, value);
        }

        /// <summary>
        /// Reloads return status when its context changes, then token details for the corporate
        /// version.
        /// </summary>
        private static async void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2Upload Gstr2Upload = (GSTR2Upload)d;
            Gstr2Upload.LoadReturnStatusDataBegin?.Invoke(Gstr2Upload, new EventArgs());
            await Gstr2Upload.LoadReturnStatusData();
            Gstr2Upload.LoadReturnStatusDataCompleted?.Invoke(Gstr2Upload, new EventArgs());
            if (Gstr2Upload.IsCorporateVersion)
                await Gstr2Upload.LoadTokenDetailsData();
        }

        public EvviTo.Core.Gstr2 DataSource
        {
            get => (EvviTo.Core.Gstr2)GetValue(DataSourceProperty);
            set => SetValue(DataSourceProperty, value);
        }

        /// <summary>
        /// Takes the view mode from the new data source without a second reload. When the tab at
        /// index 0 is selected, it also loads the summary.
        /// </summary>
        private static async void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2Upload gstr2Upload = (GSTR2Upload)d;
            // The flag is set before ViewMode is assigned, so ViewModeCallBack restyles the
            // control but does not save or reload.
            gstr2Upload.blnPreventLoadDataEvent = true;
            // If the new value is null, ViewMode keeps its previous value.
            if ((EvviTo.Core.Gstr2)e.NewValue != null)
                gstr2Upload.ViewMode = ((EvviTo.Core.Gstr2)e.NewValue).ViewMode;
            // The flag is cleared right away, so later user changes to the view mode reload again.
            gstr2Upload.blnPreventLoadDataEvent = false;
            // The summary is loaded only when the tab at index 0 is showing; other tabs do not
            // trigger it here.
            if (gstr2Upload.MainTab.SelectedIndex == 0)
            {
                gstr2Upload.SummaryLoadCallNo++;
                await gstr2Upload.LoadSummary();
            }
        }

        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus
        {
            get => (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty);
            set => SetValue(DataSourceReturnStatusProperty, value);
        }

        public ObservableCollection<DownloadTokenDetailModel> DataSourceTokenDetails
        {
            get => (ObservableCollection<DownloadTokenDetailModel>)GetValue(DataSourceTokenDetailsProperty);
            set => SetValue(DataSourceTokenDetailsProperty, value);
        }

        public EvviTo.Core.Gstr2 DataSourcePurchaseRegister
        {
            get => (EvviTo.Core.Gstr2)GetValue(DataSourcePurchaseRegisterProperty);
            set => SetValue(DataSourcePurchaseRegisterProperty, value);
        }

        #region Reconcilation
        public EvviTo.Core.MasterContext SearchTaxPayerDBContext
        {
            get => (EvviTo.Core.MasterContext)GetValue(SearchTaxPayerDBContextProperty);
            set => SetValue(SearchTaxPayerDBContextProperty, value);
        }

        /// <summary>
        /// Private dependency properties holding two B2B and two CDN reconciliation objects, so the
        /// reconciliation view can bind to them.
        /// </summary>
        private GSTR2B2BReconciliation RecB2BInvPR
        {
            get => (GSTR2B2BReconciliation)GetValue(RecB2BInvPRProperty);
            set => SetValue(RecB2BInvPRProperty, value);
        }

        private GSTR2B2BReconciliation RecB2BInvAP
        {
            get => (GSTR2B2BReconciliation)GetValue(RecB2BInvAPProperty);
            set => SetValue(RecB2BInvAPProperty, value);
        }

        private GSTR2CDNReconciliation RecCdnInvAP
        {
            get => (GSTR2CDNReconciliation)GetValue(RecCdnInvAPProperty);
            set => SetValue(RecCdnInvAPProperty, value);
        }

        private GSTR2CDNReconciliation RecCdnInvPR
        {
            get => (GSTR2CDNReconciliation)GetValue(RecCdnInvPRProperty);
            set => SetValue(RecCdnInvPRProperty, value);
        }

        /// <summary>
        /// Lists of reconciliation items for mismatched B2B and CDN entries.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ReconcilationListItem> lstMismatchedB2bInvs;
        private System.Collections.ObjectModel.ObservableCollection<ReconcilationListItem> lstMismatchedCdnInvs;
        #endregion

        public string SignType
        {
            get => (string)GetValue(SignTypeProperty);
            set => SetValue(SignTypeProperty, value);
        }

        /// <summary>
        /// Picks the label and the SignID value for the chosen sign type. The comparison ignores
        /// case and surrounding spaces, so " esign " counts as ESIGN.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2Upload gstr2Upload = (GSTR2Upload)d;
            // If the text of the new and old values is the same, the callback stops early. A null
            // value on either side compares as null, so it does not throw.
            if (e.NewValue?.ToString() == e.OldValue?.ToString()) return;
            switch (gstr2Upload.SignType?.ToUpper().Trim())
            {
                case "ESIGN":
                    gstr2Upload.signIDDesc = "Auth. Person Aadhar No.";
                    gstr2Upload.SignID = gstr2Upload.AuthPersonAadhaar;
                    break;
                case "EVC":
                    gstr2Upload.signIDDesc = "Auth. Person PAN";
                    gstr2Upload.SignID = gstr2Upload.AuthPersonPAN;
                    break;
                // Any other type, including a null SignType and "DSC", shows the PAN, the same as
                // EVC.
                default:
                    gstr2Upload.signIDDesc = "Auth. Person PAN";
                    gstr2Upload.SignID = gstr2Upload.AuthPersonPAN;
                    break;
            }
        }

        private string SignID
        {
            get => (string)GetValue(SignIDProperty);
            set => SetValue(SignIDProperty, value);
        }

        private string EVCOTP
        {
            get => (string)GetValue(EVCOTPProperty);
            set => SetValue(EVCOTPProperty, value);
        }

        public string AuthPersonPAN
        {
            get => (string)GetValue(AuthPersonPANProperty);
            set => SetValue(AuthPersonPANProperty, value);
        }

        /// <summary>
        /// Keeps SignID in step with a new PAN, but only when SignType is exactly "DSC" or "EVC".
        /// This check is case-sensitive, unlike the one in SignTypeCallBack.
        /// </summary>
        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2Upload gstr2Upload = (GSTR2Upload)d;
            if (gstr2Upload.SignType == "DSC" || gstr2Upload.SignType == "EVC")
                gstr2Upload.SignID = gstr2Upload.AuthPersonPAN;
        }

        public string AuthPersonAadhaar
        {
            get => (string)GetValue(AuthPersonAadhaarProperty);
            set => SetValue(AuthPersonAadhaarProperty, value);
        }

        /// <summary>
        /// Keeps SignID in step with a new Aadhaar number only when SignType is exactly "ESign",
        /// checked with case.
        /// </summary>
        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2Upload gstr2Upload = (GSTR2Upload)d;
            if (gstr2Upload.SignType == "ESign")
                gstr2Upload.SignID = gstr2Upload.AuthPersonAadhaar;
        } 
        public string SummaryAsOnDate
        {
            get => (string)GetValue(SummaryAsOnDateProperty);
            set => SetValue(SummaryAsOnDateProperty, value);
        }

        public string strGstr2ADownloadDate
        {
            get => (string)GetValue(strGstr2ADownloadDateProperty);
            set => SetValue(strGstr2ADownloadDateProperty, value);
        }

        /// <summary>
        /// A dependency-property wrapper written on one line, following the same pattern as the
        /// properties above.
        /// </summary>
        public string ReturnAckNo { get => (string)GetValue(ReturnAckNoProperty); set => SetValue(ReturnAckNoProperty, value); }
    }
}
