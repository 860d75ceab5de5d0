/*
 * Backs a WPF user control for uploading and filing GSTR4 data, driven by dependency properties
 * whose change callbacks call one another in a chain. Changing FY or Month recomputes FilingPeriod
 * and the derived ReturnPeriodForFiling. A FilingPeriod change first saves pending edits and then
 * loads return data followed by status data. A ViewMode change restyles the control and can run
 * that same save-and-load sequence. The private blnPreventLoadDataEvent flag lets DataSource and
 * DatabaseContext changes set ViewMode without starting a reload, and SignType decides whether
 * SignID follows the PAN or the Aadhaar value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Core;
using static EvviTo.Core.Gstr4;
using static EvviTo.Core.ReturnStatusModel;
using static EvviTo.Core.SharedModel;
using System.Collections.ObjectModel;
using System.Windows.Media;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr4Return.Gstr4Summary;

namespace EvviTo.Controls.GSTR
{
    /// <summary> Interaction logic for GSTR4Upload.xaml  /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        #region Class Variables  
        private List<string> lstUploadSchedules = new List<string>();
        private List<string> lstMarkAsUploadedSchedules = new List<string>();
        private List<string> lstUnmarkAsUploadedSchedules = new List<string>();
        private List<string> lstGenerateSchedules = new List<string>();
        private List<string> lstDownloadSchedules = new List<string>();
        private bool blnDataValidationCompleted = true;
        /// <summary>
        /// When true, a ViewMode change only restyles the control and skips the save-and-load
        /// sequence. DataSourceCallBack raises it while copying the view mode from a new data
        /// source, and DatabaseContextCallBack raises it before its own load.
        /// </summary>
        private bool blnPreventLoadDataEvent = false;
        /// <summary>
        /// Incremented in DataSourceCallBack just before each LoadSummary call made while the first
        /// tab is selected, so it counts those summary requests.
        /// </summary>
        int SummaryLoadCallNo = 0;
        private int ErrorSNo = 0;
        private int Gstr4ID = 0;
        private int Gstr4RetId = 0;
        #endregion

        #region Properties

        #region Summary
        /// <summary>
        /// The constructor assigns a fresh empty collection, so the instance created by this
        /// initializer is replaced during construction.
        /// </summary>
        public ObservableCollection<GSTRSummaryPanelModel> Summary { get; set; } = new ObservableCollection<GSTRSummaryPanelModel>();
        public ObservableCollection<TaxPaidEntrieSummary> TaxPaidSummary { get; set; } = new ObservableCollection<TaxPaidEntrieSummary>();
        #endregion

        #region DataPreventResetProperties
        public bool DownloadDataPresent { get; set; } = false;
        #endregion

        #region ReturnPeriodForFiling        
        /// <summary>
        /// Period used for filing. It equals FilingPeriod, except that the four prefixes handled by
        /// the FY and Month callbacks are rewritten to 06, 09, 12 and 03.
        /// </summary>
        private string ReturnPeriodForFiling
        {
            get { return (string)GetValue(ReturnPeriodForFilingProperty); }
            set { SetValue(ReturnPeriodForFilingProperty, value); }
        }

        #endregion

        #region GroupAreaBackground        
        /// <summary>
        /// Style for the group drop area. ViewModeCallBack picks it from application resources, and
        /// the as cast gives null if the found resource is not a Style.
        /// </summary>
        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }

        #endregion

        #region SchemaErrorList
        public IList<string> SchemaErrorList { get; set; }
        #endregion
        #region ValidationErrorList
        public ObservableCollection<ErrorModel> ValidationErrorList { get; set; }
        #endregion

        #region ITCCashBalance
        /// <summary>
        /// Registered without metadata, so it defaults to null and has no change callback.
        /// </summary>
        public static readonly DependencyProperty ITCCashBalanceProperty =
            DependencyProperty.Register("ITCCashBalance",
                typeof(ITCCashBalanceDetails), typeof(GSTR4Upload));

        public ITCCashBalanceDetails ITCCashBalance
        {
            get { return (ITCCashBalanceDetails)GetValue(ITCCashBalanceProperty); }
            set { SetValue(ITCCashBalanceProperty, value); }
        }
        #endregion

        #region TaxPayableSummary

        public ObservableCollection<TaxPayableSummary> TaxPayableSummary
        {
            get { return (ObservableCollection<TaxPayableSummary>)GetValue(TaxPayableSummaryProperty); }
            set { SetValue(TaxPayableSummaryProperty, value); }
        }
        #endregion
        #region FY
        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }
        /// <summary>
        /// Keeps FilingPeriod, ReturnPeriodForFiling, the license note and the session's FY in step
        /// with a new FY value, saving pending edits first when the period itself did not change.
        /// </summary>
        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sheetsControl = ((GSTR4Upload)d);
            // A length of at least 5 keeps Substring(0, 4) and Substring(5) below in range. For an
            // FY of "aaaa-bbbb" they give "aaaa" and "bbbb".
            if (sheetsControl.FY == null || sheetsControl.FY.Length < 5)
                return;

            // Captured before recomputation so the save step below can tell whether FilingPeriod
            // actually changed.
            string oldPeriod = sheetsControl.FilingPeriod;
            sheetsControl.FilingPeriod
                = Shared.GetReturnFilingPeriod(sheetsControl.Month, sheetsControl.FY);


            // For Quarterly, changed the return period from QLf to non QLf

            if (sheetsControl.FilingPeriod == "13" + sheetsControl.FY.Substring(0, 4))
            {
                // Example with FY "aaaa-bbbb": "13aaaa" becomes "06aaaa", "14aaaa" becomes
                // "09aaaa", "15aaaa" becomes "12aaaa", and "16bbbb" (the second part of FY)
                // becomes "03bbbb". Any other FilingPeriod is copied unchanged.
                sheetsControl.ReturnPeriodForFiling =
                    "06" + sheetsControl.FY.Substring(0, 4);
            }
            else if (sheetsControl.FilingPeriod == "14" + sheetsControl.FY.Substring(0, 4))
            {
                sheetsControl.ReturnPeriodForFiling =
                  "09" + sheetsControl.FY.Substring(0, 4);
            }
            else if (sheetsControl.FilingPeriod == "15" + sheetsControl.FY.Substring(0, 4))
            {
                sheetsControl.ReturnPeriodForFiling =
                  "12" + sheetsControl.FY.Substring(0, 4);
            }
            else if (sheetsControl.FilingPeriod == "16" + sheetsControl.FY.Substring(5))
            {
                sheetsControl.ReturnPeriodForFiling =
                     "03" + sheetsControl.FY.Substring(5);
            }
            else
            {
                sheetsControl.ReturnPeriodForFiling =
                    sheetsControl.FilingPeriod;
            }

            // Re-run here because the license check takes the FY as an input, together with the
            // license year and the current LicenseVersion.
            sheetsControl.LicenseVersion = Shared.CheckFYLicenseAvailable(
                    sheetsControl.LicenseYear,
                    sheetsControl.FY,
                    sheetsControl.LicenseVersion);

            // The note is shown when the license check returns false and set to Hidden otherwise,
            // which keeps its layout space reserved.
            if (!sheetsControl.LicenseVersion)
            {
                sheetsControl.txtNote.Visibility = Visibility.Visible;
            }
            else
            {
                sheetsControl.txtNote.Visibility = Visibility.Hidden;
            }



            // WPF raises a property-changed callback only when the value really changes. If
            // FilingPeriod stayed the same, FilingPeriodCallBack did not run, so pending edits are
            // saved here. If it changed, that callback handles the save.
            if (sheetsControl.IsFormDataChanged && sheetsControl.FilingPeriod == oldPeriod)
            {
                // Status data is saved before return data. Each save is awaited and wrapped in its
                // Begin/Completed events, so listeners see the two saves in order.
                sheetsControl.SaveReturnStatusDataBegin?.Invoke(sheetsControl, null);
                await sheetsControl.SaveReturnStatusData();
                sheetsControl.SaveReturnStatusDataCompleted?.Invoke(sheetsControl, null);

                sheetsControl.SaveDataBegin?.Invoke(sheetsControl, null);
                await sheetsControl.SaveGSTR4Data();
                sheetsControl.SaveDataCompleted?.Invoke(sheetsControl, null);
            }

            // Updated last, after any awaited saves, and only when a session exists.
            if (sheetsControl.GstSession != null)
            {
                sheetsControl.GstSession.ReturnFilingFY = sheetsControl.FY;
            }
        }
        #endregion

        #region Month
        public string Month
        {
            get { return (string)GetValue(MonthProperty); }
            set { SetValue(MonthProperty, value); }
        }
        /// <summary>
        /// Recomputes FilingPeriod from the new Month using the same prefix mapping as FYCallBack,
        /// but with no license or save steps. Setting FilingPeriod here can in turn start
        /// FilingPeriodCallBack's save-and-load sequence.
        /// </summary>
        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sheetsControl = ((GSTR4Upload)d);

            sheetsControl.FilingPeriod
                = Shared.GetReturnFilingPeriod(sheetsControl.Month, sheetsControl.FY);

            // For Quarterly, changed the return period from QLf to non QLf

            if (sheetsControl.FilingPeriod ==  "13" + sheetsControl.FY.Substring(0, 4))
            {
                sheetsControl.ReturnPeriodForFiling =
                       "06" + sheetsControl.FY.Substring(0, 4);
            }
            else if (sheetsControl.FilingPeriod == "14" + sheetsControl.FY.Substring(0, 4))
            {
                sheetsControl.ReturnPeriodForFiling =
                       "09" + sheetsControl.FY.Substring(0, 4);
            }
            else if (sheetsControl.FilingPeriod == "15" + sheetsControl.FY.Substring(0, 4))
            {
                sheetsControl.ReturnPeriodForFiling =
                       "12" + sheetsControl.FY.Substring(0, 4);
            }
            else if (sheetsControl.FilingPeriod == "16" + sheetsControl.FY.Substring(5))
            {
                sheetsControl.ReturnPeriodForFiling =
                        "03" + sheetsControl.FY.Substring(5);
            }
            else
            {
                sheetsControl.ReturnPeriodForFiling = sheetsControl.FilingPeriod;
            }
        }
        #endregion

        #region FilingPeriod
        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }
        public static readonly DependencyProperty FilingPeriodProperty =
            DependencyProperty.Register("FilingPeriod", typeof(string),
                typeof(GSTR4Upload), new PropertyMetadata(default(string),
                     FilingPeriodCallBack));
        /// <summary>
        /// Runs whenever FilingPeriod changes, whether the FY or Month callbacks set it or
        /// something sets it directly. Pending edits are saved before the reload for the new period
        /// starts.
        /// </summary>
        private static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sheetsControl = ((GSTR4Upload)d);
            if (sheetsControl.IsFormDataChanged)
            {
                sheetsControl.SaveReturnStatusDataBegin?.Invoke(sheetsControl, null);
                await sheetsControl.SaveReturnStatusData();
                sheetsControl.SaveReturnStatusDataCompleted?.Invoke(sheetsControl, null);

                sheetsControl.SaveDataBegin?.Invoke(sheetsControl, null);
                await sheetsControl.SaveGSTR4Data();
                sheetsControl.SaveDataCompleted?.Invoke(sheetsControl, null);
            }

            // With LoadEventOnlyOnButtonClick set, a period change only saves and does not load.
            if (!sheetsControl.LoadEventOnlyOnButtonClick)
            {
                sheetsControl.LoadDataBegin?.Invoke(sheetsControl, new EventArgs());
                // This call is awaited, so LoadDataCompleted is raised after the data has
                // actually arrived.
                await sheetsControl.LoadGSTR4DataAsync();
                sheetsControl.LoadDataCompleted?.Invoke(sheetsControl, new EventArgs());

                sheetsControl.LoadReturnStatusDataBegin?.Invoke(sheetsControl, new EventArgs());
                // Status data loads after the return data has finished loading, so the two loads
                // do not run at the same time.
                await sheetsControl.LoadReturnStatusDataAsync();
                sheetsControl.LoadReturnStatusDataCompleted?.Invoke(sheetsControl, new EventArgs());

            }
        }
        #endregion

        #region ViewMode
        public string ViewMode
        {
            get { return (string)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }
        private static readonly DependencyProperty ViewModeProperty =
            DependencyProperty.Register("ViewMode", typeof(string),
                typeof(GSTR4Upload), new PropertyMetadata(default(string), ViewModeCallBack));
        /// <summary>
        /// Applies the look for the selected view mode, then saves and reloads unless a data-source
        /// or context change has suppressed that step.
        /// </summary>
        private static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR4Upload sheetsControl = ((GSTR4Upload)d);
            // Compares string forms, so null old and new values count as equal and cause neither
            // restyling nor a reload.
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
            {
                return;
            }
            // "Download Data" and "Reconcilation Data" must match these literals exactly. Each
            // shows tax-payer actions and gets its own style and combo background, while any other
            // value, including null, falls back to the default style and hides them.
            switch (sheetsControl.ViewMode)
            {
                case "Download Data":
                    sheetsControl.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                    sheetsControl.HideTaxPayerAction = false;
                    sheetsControl.cboViewMode.Background = System.Windows.Media.Brushes.Yellow;
                    break;
                case "Reconcilation Data":
                    sheetsControl.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleBlue") as Style;
                    sheetsControl.HideTaxPayerAction = false;
                    sheetsControl.cboViewMode.Background = System.Windows.Media.Brushes.PaleTurquoise;
                    break;
                default:
                    sheetsControl.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                    sheetsControl.HideTaxPayerAction = true;
                    System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                    System.Windows.Media.Brush brush = (System.Windows.Media.Brush)bc.ConvertFromString("#FFBF93F3");
                    sheetsControl.cboViewMode.Background = brush;
                    break;
            }
            // Skipped while the flag is raised, so assigning a data source or database context
            // does not itself cause a save and reload through the view mode.
            if (!sheetsControl.blnPreventLoadDataEvent)
            {
                // The same order as the period callback: save status, save return data, then load
                // return data followed by status data.
                if (sheetsControl.IsFormDataChanged)
                {
                    sheetsControl.SaveReturnStatusDataBegin?.Invoke(sheetsControl, null);
                    await sheetsControl.SaveReturnStatusData();
                    sheetsControl.SaveReturnStatusDataCompleted?.Invoke(sheetsControl, null);

                    sheetsControl.SaveDataBegin?.Invoke(sheetsControl, null);
                    await sheetsControl.SaveGSTR4Data();
                    sheetsControl.SaveDataCompleted?.Invoke(sheetsControl, null);
                }
                if (!sheetsControl.LoadEventOnlyOnButtonClick)
                {
                    sheetsControl.LoadDataBegin?.Invoke(sheetsControl, new EventArgs());
                    await sheetsControl.LoadGSTR4DataAsync();
                    sheetsControl.LoadDataCompleted?.Invoke(sheetsControl, new EventArgs());

                    sheetsControl.LoadReturnStatusDataBegin?.Invoke(sheetsControl, new EventArgs());
                    await sheetsControl.LoadReturnStatusDataAsync();
                    sheetsControl.LoadReturnStatusDataCompleted?.Invoke(sheetsControl, new EventArgs());
                }
            }
        }
        #endregion

        #region DatabaseContext
        public GSTR4Context DatabaseContext
        {
            get { return (GSTR4Context)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }
        /// <summary>
        /// A new context triggers only a return-data load, and status data loads through
        /// DatabaseReturnStatusContextCallBack. The flag is raised first and stays set until
        /// DataSourceCallBack clears it, so ViewMode changes in between skip their own save and
        /// reload.
        /// </summary>
        private static async void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sheetsControl = ((GSTR4Upload)d);
            sheetsControl.blnPreventLoadDataEvent = true;
            sheetsControl.LoadDataBegin?.Invoke(sheetsControl, new EventArgs());
            await sheetsControl.LoadGSTR4DataAsync();
            sheetsControl.LoadDataCompleted?.Invoke(sheetsControl, new EventArgs());
        }

        #endregion

        #region DatabaseReturnStatusContext
        public ReturnStatusContext DatabaseReturnStatusContext
        {
            get { return (ReturnStatusContext)GetValue(DatabaseReturnStatusContextProperty); }
            set { SetValue(DatabaseReturnStatusContextProperty, value); }
        }
        public static readonly DependencyProperty DatabaseReturnStatusContextProperty =
            DependencyProperty.Register("DatabaseReturnStatusContext",
                typeof(ReturnStatusContext), typeof(GSTR4Upload),
                new PropertyMetadata(default(ReturnStatusContext), DatabaseReturnStatusContextCallBack));
        /// <summary>
        /// Loads only return status data, with no save step, wrapped in its Begin/Completed events.
        /// </summary>
        private static async void DatabaseReturnStatusContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sheetsControl = ((GSTR4Upload)d);
            sheetsControl.LoadReturnStatusDataBegin?.Invoke(sheetsControl, new EventArgs());
            await sheetsControl.LoadReturnStatusDataAsync();
            sheetsControl.LoadReturnStatusDataCompleted?.Invoke(sheetsControl, new EventArgs());
        }
        #endregion

        #region DataSource
        public Gstr4 DataSource
        {
            get { return (Gstr4)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource",
                typeof(Gstr4), typeof(GSTR4Upload), new PropertyMetadata(default(Gstr4),
                    DataSourceCallBack));

        /// <summary>
        /// Copies the view mode out of the new data source while reloads are suppressed, then
        /// clears the flag and refreshes the summary if the first tab is showing.
        /// </summary>
        private static void DataSourceCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sheetsControl = ((GSTR4Upload)d);
            sheetsControl.blnPreventLoadDataEvent = true;
            // A null data source leaves ViewMode unchanged. The flag is still cleared below.
            if ((Gstr4)e.NewValue != null)
            {
                sheetsControl.ViewMode = ((Gstr4)e.NewValue).ViewMode;
            }
            sheetsControl.blnPreventLoadDataEvent = false;

            // The summary is rebuilt only when the first tab is selected, and each rebuild bumps
            // SummaryLoadCallNo first.
            if (sheetsControl.MainTab.SelectedIndex == 0)
            {
                sheetsControl.SummaryLoadCallNo += 1;
                sheetsControl.LoadSummary();
            }
        }
        #endregion

        #region DataSourceReturn
        public Gstr4Return DataSourceReturn
        {
            get { return (Gstr4Return)GetValue(DataSourceReturnProperty); }
            set { SetValue(DataSourceReturnProperty, value); }
        }
        /// <summary>
        /// Registered without a change callback, unlike DataSource, so assigning it triggers no
        /// reload or summary.
        /// </summary>
        public static readonly DependencyProperty DataSourceReturnProperty =
            DependencyProperty.Register("DataSourceReturn",
                typeof(Gstr4Return), typeof(GSTR4Upload), new PropertyMetadata(default(Gstr4Return)));

        #endregion

        #region DataSourceReturnStatus 
        public ObservableCollection<ReturnStatusModel> DataSourceReturnStatus
        {
            get { return (ObservableCollection<ReturnStatusModel>)GetValue(DataSourceReturnStatusProperty); }
            set { SetValue(DataSourceReturnStatusProperty, value); }
        }

        #endregion

        #region GstrErrorDetails 
        public ObservableCollection<ReturnStatusErrorDetail> GstrErrorDetails
        {
            get { return (ObservableCollection<ReturnStatusErrorDetail>)GetValue(GstrErrorDetailsProperty); }
            set { SetValue(GstrErrorDetailsProperty, value); }
        }

        #endregion

        #region IsFormDataChanged 
        /// <summary>
        /// When true, changes to FY (with an unchanged period), FilingPeriod or ViewMode save
        /// status and return data before anything else.
        /// </summary>
        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }
        #endregion

        #region LogUploadDownloadJson 
        public bool LogUploadDownloadJson
        {
            get { return (bool)GetValue(LogUploadDownloadJsonProperty); }
            set { SetValue(LogUploadDownloadJsonProperty, value); }
        }
        public static readonly DependencyProperty LogUploadDownloadJsonProperty =
            DependencyProperty.Register("LogUploadDownloadJson",
                typeof(bool), typeof(GSTR4Upload),
                new PropertyMetadata(default(bool)));

        #endregion

        #region HideTaxPayerAction
        /// <summary>
        /// Set by ViewModeCallBack: false for the download and reconciliation modes, true for every
        /// other mode.
        /// </summary>
        public bool HideTaxPayerAction
        {
            get { return (bool)GetValue(HideTaxPayerActionProperty); }
            set { SetValue(HideTaxPayerActionProperty, value); }
        }
        #endregion

        #region LoadEventOnlyOnButtonClick
            /// <summary>
            /// When true, FilingPeriod and ViewMode changes skip their automatic loads. The context
            /// callbacks do not check it.
            /// </summary>
            public bool LoadEventOnlyOnButtonClick
        {
            get { return (bool)GetValue(LoadEventOnlyOnButtonClickProperty); }
            set { SetValue(LoadEventOnlyOnButtonClickProperty, value); }
        }
        #endregion

        #region selectedTabIndex
        public int selectedTabIndex
        {
            get { return (int)GetValue(selectedTabIndexProperty); }
            set { SetValue(selectedTabIndexProperty, value); }
        }
        #endregion

        #region LicenseVersion
        /// <summary>
        /// Holds the result of the FY license check. When false, txtNote is made visible.
        /// </summary>
        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }
        public static readonly DependencyProperty LicenseVersionProperty =
            DependencyProperty.Register("LicenseVersion", typeof(bool),
                typeof(GSTR4Upload), new PropertyMetadata(default(bool)));

        #endregion

        #region LicenseYear
        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }
        /// <summary>
        /// Repeats the license check and note toggle from FYCallBack, so the note reflects the
        /// latest value of either the license year or the FY.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sheetsControl = ((GSTR4Upload)d);

            sheetsControl.LicenseVersion = Shared.CheckFYLicenseAvailable(
                    sheetsControl.LicenseYear, 
                    sheetsControl.FY,
                    sheetsControl.LicenseVersion);

            if (!sheetsControl.LicenseVersion)
            {
                sheetsControl.txtNote.Visibility = Visibility.Visible;
            }
            else
            {
                sheetsControl.txtNote.Visibility = Visibility.Hidden;
            }
        }
        #endregion

        #region SignType
        public string SignType
        {
            get { return (string)GetValue(SignTypeProperty); }
            set { SetValue(SignTypeProperty, value); }
        }
        public static readonly DependencyProperty SignTypeProperty =
            DependencyProperty.Register("SignType", typeof(string),
                typeof(GSTR4Upload), new PropertyMetadata(default(string), SignTypeCallBack));
        /// <summary>
        /// Chooses which authorised-person value feeds SignID and sets the label text signIDDesc to
        /// match. ToUpper makes the match ignore case, so "ESign" and "ESIGN" both select the
        /// Aadhaar value, while "EVC", "DSC", null and any other value select the PAN.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sheetsControl = ((GSTR4Upload)d);
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
            {
                return;
            }
            switch (sheetsControl.SignType?.ToUpper())
            {
                case "ESIGN":
                    sheetsControl.signIDDesc = "Auth. Person Aadhar No.";
                    sheetsControl.SignID = sheetsControl.AuthPersonAadhaar;
                    break;
                case "EVC":
                    sheetsControl.signIDDesc = "Auth. Person PAN";
                    sheetsControl.SignID = sheetsControl.AuthPersonPAN;
                    break;
                default:
                    sheetsControl.signIDDesc = "Auth. Person PAN";
                    sheetsControl.SignID = sheetsControl.AuthPersonPAN;
                    break;
            }
        }
        #endregion

        #region SignID
        /// <summary>
        /// Value used for signing, copied from AuthPersonPAN or AuthPersonAadhaar according to
        /// SignType.
        /// </summary>
        private string SignID
        {
            get { return (string)GetValue(SignIDProperty); }
            set { SetValue(SignIDProperty, value); }
        }

        public static readonly DependencyProperty SignIDProperty =
            DependencyProperty.Register("SignID", typeof(string),
                typeof(GSTR4Upload), new PropertyMetadata(default(string)));
        #endregion

        #region EVCOTP
        private string EVCOTP
        {
            get { return (string)GetValue(EVCOTPProperty); }
            set { SetValue(EVCOTPProperty, value); }
        }
        public static readonly DependencyProperty EVCOTPProperty =
            DependencyProperty.Register("EVCOTP", typeof(string),
                typeof(GSTR4Upload), new PropertyMetadata(default(string)));

        #endregion

        #region AuthPersonPAN
        public string AuthPersonPAN
        {
            get { return (string)GetValue(AuthPersonPANProperty); }
            set { SetValue(AuthPersonPANProperty, value); }
        }
        public static readonly DependencyProperty AuthPersonPANProperty =
            DependencyProperty.Register("AuthPersonPAN", typeof(string),
                typeof(GSTR4Upload), new PropertyMetadata(default(string), AuthPANCallback));

        /// <summary>
        /// Keeps SignID in step with a changed PAN only when SignType is exactly "DSC" or "EVC".
        /// For any other sign type, SignID keeps its current value.
        /// </summary>
        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sheetsControl = (GSTR4Upload)d;
            if (sheetsControl.SignType == "DSC" || sheetsControl.SignType == "EVC")
            {
                sheetsControl.SignID = sheetsControl.AuthPersonPAN;
            }
        }
        #endregion

        #region AuthPersonAadhaar
        public string AuthPersonAadhaar
        {
            get { return (string)GetValue(AuthPersonAadhaarProperty); }
            set { SetValue(AuthPersonAadhaarProperty, value); }
        }
        private static readonly DependencyProperty AuthPersonAadhaarProperty =
            DependencyProperty.Register("AuthPersonAadhaar", typeof(string),
                typeof(GSTR4Upload), new PropertyMetadata(default(string), AuthPersonAadhaarCallBack));
        /// <summary>
        /// Copies a changed Aadhaar value into SignID only when SignType is exactly "ESign". This
        /// comparison is case-sensitive.
        /// </summary>
        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sheetsControl = ((GSTR4Upload)d);
            if (sheetsControl.SignType == "ESign")
            {
                sheetsControl.SignID = sheetsControl.AuthPersonAadhaar;
            }
        }
        #endregion

        #region SummaryAsOnDate
        public string SummaryAsOnDate
        {
            get { return (string)GetValue(SummaryAsOnDateProperty); }
            set { SetValue(SummaryAsOnDateProperty, value); }
        }

        #endregion

        #region ReturnAckNo
        public string ReturnAckNo
        {
            get { return (string)GetValue(ReturnAckNoProperty); }
            set { SetValue(ReturnAckNoProperty, value); }
        }
        public static readonly DependencyProperty ReturnAckNoProperty =
            DependencyProperty.Register("ReturnAckNo",
                typeof(string), typeof(GSTR4Upload), new PropertyMetadata(default(string)));

        #endregion

        #region ReturnStatus
        public string ReturnStatus
        {
            get { return (string)GetValue(ReturnStatusProperty); }
            set { SetValue(ReturnStatusProperty, value); }
        }

        #endregion

        #endregion

        #region Constructor

        public GSTR4Upload()
        {
            // Must run first, because the lines below use the named element GSTR4LayoutRoot that
            // it creates.
            InitializeComponent();
            try
            {
                // Any exception from license registration is caught and ignored, so construction
                // continues.
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch (Exception)
            { }
            selectedTabIndex = 3;
            this.ProgressPanel = new ProgressControlModel();
            Summary = new ObservableCollection<GSTRSummaryPanelModel>();
            // Pointing the layout root's DataContext at the control itself lets bindings under
            // that root resolve against this control's properties.
            GSTR4LayoutRoot.DataContext = this;
            // The session receives this control as an argument, and FYCallBack later writes
            // ReturnFilingFY into it.
            GstSession = new GSTSession(this, true, true);
            // Created here so both collections are non-null and empty once construction finishes.
            GstrErrorDetails = new ObservableCollection<ReturnStatusErrorDetail>();
            ValidationErrorList = new ObservableCollection<ErrorModel>();

        }
        #endregion

    }
}
