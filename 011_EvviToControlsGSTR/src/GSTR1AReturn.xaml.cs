/*
 * Provides a WPF screen control for a GSTR-1A return, where values set by the host through
 * dependency properties flow on through change callbacks. Month and FY recompute FilingPeriod, and
 * each change of FilingPeriod raises LoadData so the host can reload. SignType picks the label and
 * identifier that go with it. The calculate and compare buttons only raise events, so the host
 * does the actual work. The file, download and submit buttons show an unavailable message. The
 * async methods fill or send DataSource through GSTR1AAPI and SharedAPI, using the GstSession that
 * the constructor creates.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using EvviTo.JsonModels;
using EvviTo.API;
using EvviTo.Core;
using System.Threading.Tasks;
using EvviTo;
using EvviTo.Controls.GSTR;
using EvviTo.Controls;
using System.Globalization;

using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.Data;
using System.Windows.Controls.Primitives;

namespace EvviTo.Controls.GSTR
{    
    /// <summary>
    /// Interaction logic for GSTR1AReturn.xaml
    /// </summary>
    public partial class GSTR1AReturn : ApiUCBase
    {
        /// <summary>
        /// Static, so every instance shares one logger. The catch blocks of the summary buttons use
        /// it to report exceptions through ProgressPanel.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR1AReturn));
        /// <summary>
        /// Raised by FilingPeriodCallBack whenever FilingPeriod takes a new value, so a change to
        /// Month or FY that alters the period reaches the host through this event.
        /// </summary>
        public event EventHandler LoadData;
        /// <summary>
        /// Raised with null event args at the start of the calculate click, before the null check
        /// on GSTR1ADataSource, so it fires even when nothing is computed.
        /// </summary>
        public event EventHandler StartingCalcSummary;
        public event EventHandler CalcSummaryCompleted;
        public event EventHandler ComparingSummaryCompleted;
        /// <summary>
        /// The default is looked up when the type is initialised, so Application.Current must
        /// already exist and hold the "GroupDropAreaStyleDefault" resource. FindResource throws if
        /// the key is missing.
        /// </summary>
        private static readonly DependencyProperty GroupAreaBackgroundProperty =
                                    DependencyProperty.Register("GroupAreaBackground", typeof(Style),
                                    typeof(GSTR1AReturn), new PropertyMetadata(Application.Current.FindResource("GroupDropAreaStyleDefault") as Style
                                    ));

        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }

        /// <summary>
        /// Written only by MonthCallBack. The constructor makes this control the DataContext, so
        /// private properties like this one can serve as binding sources.
        /// </summary>
        private static readonly DependencyProperty DueDateTextProperty =
                                    DependencyProperty.Register("DueDateText", typeof(string),
                                    typeof(GSTR1AReturn), new PropertyMetadata(string.Empty));
        private string DueDateText
        {
            get { return (string)GetValue(DueDateTextProperty); }
            set { SetValue(DueDateTextProperty, value); }
        }

        /// <summary>
        /// Label text for the sign identifier, chosen by SignTypeCallBack together with SignID.
        /// </summary>
        private static readonly DependencyProperty signIDDescProperty =
                                    DependencyProperty.Register("signIDDesc", typeof(string),
                                    typeof(GSTR1AReturn), new PropertyMetadata(string.Empty));
        private string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set
            {
                SetValue(signIDDescProperty, value);
            }
        }

        public static readonly DependencyProperty FYProperty =
                    DependencyProperty.Register("FY", typeof(string),
                    typeof(GSTR1AReturn), new PropertyMetadata(string.Empty, new PropertyChangedCallback(FYCallBack)
                    ));

        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        /// <summary>
        /// Recomputes the period from the current Month and FY. The null check matters because FY
        /// may be set while InitializeComponent runs, and the constructor creates GstSession only
        /// after that.
        /// </summary>
        private static void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AReturn usercontrol = (GSTR1AReturn)d;
            usercontrol.FilingPeriod = Shared.GetReturnFilingPeriod(usercontrol.Month, usercontrol.FY);
            if (usercontrol.GstSession != null)
            {
                usercontrol.GstSession.ReturnFilingFY = usercontrol.FY;
            }
        }

        public static readonly DependencyProperty LicenseYearProperty =
                    DependencyProperty.Register("LicenseYear", typeof(string),
                    typeof(GSTR1AReturn), new PropertyMetadata(null
                    ));

        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }

        public static readonly DependencyProperty LicenseVersionProperty =
                    DependencyProperty.Register("LicenseVersion", typeof(bool),
                    typeof(GSTR1AReturn), new PropertyMetadata(false
                    ));
        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set
            {
                SetValue(LicenseVersionProperty, value);
            }
        }

        /// <summary>
        /// Expected as a two-digit month string, because MonthCallBack parses it with the exact
        /// format "MM".
        /// </summary>
        public static readonly DependencyProperty MonthProperty =
                    DependencyProperty.Register("Month", typeof(string),
                    typeof(GSTR1AReturn), new PropertyMetadata(string.Empty, new PropertyChangedCallback(MonthCallBack)
                    ));

        public string Month
        {
            get { return (string)GetValue(MonthProperty); }
            set { SetValue(MonthProperty, value); }
        }

        /// <summary>
        /// ParseExact with "MM" needs exactly two digits, so "3" or a return to the empty string
        /// throws FormatException. For example, "03" parses to March, AddMonths(1) gives April, and
        /// the text becomes "Before 10th APR". "12" rolls over to "JAN".
        /// </summary>
        private static void MonthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AReturn usercontrol = (GSTR1AReturn)d;
            usercontrol.DueDateText = "Before 10th " +
                         DateTime.ParseExact(usercontrol.Month.ToString(), "MM", new CultureInfo("en-US")).AddMonths(1).ToString("MMM").ToUpper();
            // WPF runs the FilingPeriod callback only when the value actually changes, so LoadData
            // is not raised again for a recomputed period that is the same.
            usercontrol.FilingPeriod = Shared.GetReturnFilingPeriod(usercontrol.Month, usercontrol.FY);
        }
        public static readonly DependencyProperty FilingPeriodProperty =
                    DependencyProperty.Register("FilingPeriod", typeof(string),
                    typeof(GSTR1AReturn), new PropertyMetadata(string.Empty, new PropertyChangedCallback(FilingPeriodCallBack)
                    ));

        public string FilingPeriod
        {
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }
        private static void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AReturn usercontrol = (GSTR1AReturn)d;
            usercontrol.LoadData?.Invoke(usercontrol, new System.EventArgs());
        }
        public static readonly DependencyProperty SignTypeProperty =
                    DependencyProperty.Register("SignType", typeof(string),
                    typeof(GSTR1AReturn), new PropertyMetadata(string.Empty, new PropertyChangedCallback(SignTypeCallBack)
                    ));

        public string SignType
        {
            get { return (string)GetValue(SignTypeProperty); }
            set { 
                SetValue(SignTypeProperty, value); 
            }
        }
        /// <summary>
        /// The early return skips a reset when the text is unchanged. The switch upper-cases the
        /// value, so "ESign", "esign" and "ESIGN" all select Aadhaar. Null, "DSC" or any other
        /// value falls to PAN.
        /// </summary>
        private static void SignTypeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AReturn usercontrol = (GSTR1AReturn)d;
            if (e.NewValue?.ToString() == e.OldValue?.ToString())
                return;
            switch(usercontrol.SignType?.ToUpper())
            {
                case "ESIGN":
                    usercontrol.signIDDesc = "Auth. Person Aadhar No.";
                    usercontrol.SignID = usercontrol.AuthPersonAadhaar;
                    break;
                default:
                    usercontrol.signIDDesc = "Auth. Person PAN";
                    usercontrol.SignID = usercontrol.AuthPersonPAN;
                    break;
            }
        }
        /// <summary>
        /// The field is public but the wrapper is private, so outside code can reach the value only
        /// through GetValue and SetValue.
        /// </summary>
        public static readonly DependencyProperty SignIDProperty =
            DependencyProperty.Register("SignID", typeof(string),
            typeof(GSTR1AReturn), new PropertyMetadata(string.Empty
            ));

        private string SignID
        {
            get { return (string)GetValue(SignIDProperty); }
            set { SetValue(SignIDProperty, value); }
        }
        public static readonly DependencyProperty AuthPersonPANProperty =
            DependencyProperty.Register("AuthPersonPAN", typeof(string),
            typeof(GSTR1AReturn), new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPANCallback))
            );

        public string AuthPersonPAN
        {
            get { return (string)GetValue(AuthPersonPANProperty); }
            set { SetValue(AuthPersonPANProperty, value); 
            }
        }

        /// <summary>
        /// Copies the PAN into SignID only when SignType is exactly "DSC" (case-sensitive). Under
        /// any other sign type a PAN edit leaves SignID as it was.
        /// </summary>
        private static void AuthPANCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AReturn usercontrol = (GSTR1AReturn)d;
            if (usercontrol.SignType == "DSC")
            {
                usercontrol.SignID = usercontrol.AuthPersonPAN;
            }
        }
        private static readonly DependencyProperty AuthPersonAadhaarProperty =
            DependencyProperty.Register("AuthPersonAadhaar", typeof(string),
            typeof(GSTR1AReturn), new PropertyMetadata(string.Empty, new PropertyChangedCallback(AuthPersonAadhaarCallBack))
            );

        public string AuthPersonAadhaar
        {
            get { return (string)GetValue(AuthPersonAadhaarProperty); }
            set
            {
                SetValue(AuthPersonAadhaarProperty, value);
            }
        }

        /// <summary>
        /// Uses an exact, case-sensitive match on "ESign", unlike the upper-cased switch in
        /// SignTypeCallBack. A SignType of "ESIGN" shows the Aadhaar label but does not pick up
        /// later Aadhaar edits.
        /// </summary>
        private static void AuthPersonAadhaarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR1AReturn usercontrol = (GSTR1AReturn)d;
            if (usercontrol.SignType == "ESign")
            {
                usercontrol.SignID = usercontrol.AuthPersonAadhaar;
            }
        }

        public static readonly DependencyProperty SummaryAsOnDateProperty =
                                   DependencyProperty.Register("SummaryAsOnDate", typeof(string),
                                   typeof(GSTR1AReturn), new PropertyMetadata(null
                                   ));
        public string SummaryAsOnDate
        {
            get { return (string)GetValue(SummaryAsOnDateProperty); }
            set { SetValue(SummaryAsOnDateProperty, value); }
        }

        public static readonly DependencyProperty ReturnAckNoProperty =
                                   DependencyProperty.Register("ReturnAckNo", typeof(string),
                                   typeof(GSTR1AReturn), new PropertyMetadata(string.Empty
                                   ));

        public string ReturnAckNo
        {
            get { return (string)GetValue(ReturnAckNoProperty); }
            set { SetValue(ReturnAckNoProperty, value); }
        }

        /// <summary>
        /// The return summary the async methods work on. GetGSTR1AFileSummaryAsync creates it when
        /// null, but SubmitGSTR1AAsync reads it without a check.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
                    DependencyProperty.Register("DataSource", typeof(Gstr1Return),
                    typeof(GSTR1AReturn), new PropertyMetadata(null
                    ));

        public Gstr1Return DataSource
        {
            get { return (Gstr1Return)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public static readonly DependencyProperty GSTR1ADataSourceProperty =
                    DependencyProperty.Register("GSTR1ADataSource", typeof(Gstr1A),
                    typeof(GSTR1AReturn), new PropertyMetadata(null
                    ));

        public Gstr1A GSTR1ADataSource
        {
            get { return (Gstr1A)GetValue(GSTR1ADataSourceProperty); }
            set { SetValue(GSTR1ADataSourceProperty, value); }
        }
        /// <summary>
        /// Set to true by Schedule_RowValidated. Nothing in this class resets it to false.
        /// </summary>
        public static readonly DependencyProperty IsFormDataChangedProperty =
                                DependencyProperty.Register("IsFormDataChanged", typeof(bool),
                                typeof(GSTR1AReturn), new PropertyMetadata(false)
                                );

        public bool IsFormDataChanged
        {
            get { return (bool)GetValue(IsFormDataChangedProperty); }
            set { SetValue(IsFormDataChangedProperty, value); }
        }
        /// <summary>
        /// Passed to the download and submit API calls as their flag for logging the JSON sent and
        /// received.
        /// </summary>
        public static readonly DependencyProperty LogUploadDownloadJsonProperty =
                                DependencyProperty.Register("LogUploadDownloadJson", typeof(bool),
                                typeof(GSTR1AReturn), new PropertyMetadata(false)
                                );

        public bool LogUploadDownloadJson
        {
            get { return (bool)GetValue(LogUploadDownloadJsonProperty); }
            set { SetValue(LogUploadDownloadJsonProperty, value); }
        }

        /// <summary>
        /// Sets the DataContext before anything else so the layout binds against this control's own
        /// properties. The session is created last, which is why the callbacks and the Loaded
        /// handler check it for null.
        /// </summary>
        public GSTR1AReturn() : base()
        {
            InitializeComponent();
            GSTR1AReturnLayoutRoot.DataContext = this;
            base.GstSession = new GSTSession(this, true, true);
        }
        /// <summary>
        /// Copies period and FY into the session at load time, since values set during
        /// initialisation may have arrived before the session existed.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                GstSession.ReturnPeriod = FilingPeriod;
                GstSession.ReturnFilingFY = FY;
            }
        }
        /// <summary>
        /// Filing is not wired to the API here; the button only shows the unavailable message.
        /// </summary>
        private void btnFileGSTR1A_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(SharedAPI.ApiNAMsg);
        }
        /// <summary>
        /// The short delay yields to the dispatcher before the work. Summary values are mapped from
        /// DataSource into a new JSON object, the progress text is updated, and a result is
        /// returned with IsSuccess false, an empty reference and outcome "Not Available".
        /// </summary>
        public async Task<TxnRespWithRefAck> FileGSTR1ASummaryAsync(APISession ApiSession, string ReturnPeriod)
        {
            await Task.Delay(10);

            GSTR1AReturnJson gstr1AJson = new GSTR1AReturnJson();
            GSTR1AReturnTools.AssignSummarytoJson(DataSource, gstr1AJson);

            ProgressPanel.progressText = "Communicating with server...";
            return new TxnRespWithRefAck { IsSuccess = false, RefOrAckNo = "", TxnOutcome = "Not Available" };
        }
        private void btnDownloadData_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(SharedAPI.ApiNAMsg);
        }
        /// <summary>
        /// The FilingPeriod parameter hides the property of the same name, so everything here uses
        /// the value passed in.
        /// </summary>
        public async Task<TxnRespWithObj<Gstr1Return>> GetGSTR1AFileSummaryAsync(APISession ApiSession, string GSTIN, string FilingPeriod)
        {
            TxnRespWithObj<Gstr1Return> allTxnResp = new TxnRespWithObj<Gstr1Return>
            {
                IsSuccess = true,
                TxnOutcome = ""
            };
            if (DataSource == null)
                DataSource = new Gstr1Return();

            // The period is stamped before the request, so DataSource carries the requested period
            // even if the download fails.
            DataSource.FilingPeriod = FilingPeriod;

            ProgressPanel.progressText = "Converting Response....";
            var txnResp = await GSTR1AAPI.GetGstr1ASummaryAsync(ApiSession, GSTIN, FilingPeriod, LogUploadDownloadJson);
            allTxnResp.IsSuccess = txnResp.IsSuccess;

            if (txnResp.IsSuccess)
            {
                // Data is extracted only on success. On failure DataSource keeps its earlier
                // contents, and RespObj below still points to it.
                GSTR1AReturnTools.ExtractSummaryFromJSon(txnResp.RespObj, DataSource);
            }
            allTxnResp.RespObj = DataSource;
            // The outcome text follows only the API's IsSuccess flag, so callers can tell success
            // from failure without inspecting RespObj.
            if (allTxnResp.IsSuccess)
            {
                allTxnResp.TxnOutcome = $"Get / Download All Schedules Successful.";
            }
            else
            {
                allTxnResp.TxnOutcome = $"Get / Download Failed for Schedules.";
            }
            return allTxnResp;
        }

        /// <summary>
        /// Any validated row edit in a schedule grid marks the form as changed.
        /// </summary>
        private void Schedule_RowValidated(object sender, Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs e)
        {
            this.IsFormDataChanged = true;
        }
        /// <summary>
        /// Handlers of CalcSummaryCompleted run synchronously between the two InProgress writes, so
        /// the host's computation happens while the progress state is on. An exception thrown by a
        /// handler is caught below, InProgress is cleared, and the error is logged.
        /// </summary>
        private async void btnCalcSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(20);

                // ** before computing everything, display something.
                StartingCalcSummary?.Invoke(this, null);

                if (GSTR1ADataSource != null)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Computing...";
                    CalcSummaryCompleted?.Invoke(this, null);
                    InProgress = false;
                }
            }
            catch (System.Exception dbEx)
            {
                // Cleared here as well, because an exception skips the reset in the try block and
                // would otherwise leave the screen marked as busy.
                InProgress = false;
                Logger.DBError(dbEx, ProgressPanel);
            }
        }

        /// <summary>
        /// Unlike the calculate click, this one has no data-source check, so
        /// ComparingSummaryCompleted is raised on every click. The 20 ms delay lets the UI repaint
        /// first.
        /// </summary>
        private async void btnCompSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Delay(20);
                InProgress = true;
                // ** before computing everything, display something.
                ProgressPanel.progressText = "Comparing...";
                ComparingSummaryCompleted?.Invoke(this, null);
                InProgress = false;
            }
            catch (System.Exception dbEx)
            {
                InProgress = false;
                Logger.DBError(dbEx, ProgressPanel);
            }
        }

        /// <summary>
        /// Submission is not wired to the API here; the button only shows the unavailable message.
        /// </summary>
        private void btnSubmitGSTR1A_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(SharedAPI.ApiNAMsg);
        }

        /// <summary>
        /// Requires DataSource to be non-null, because its FilingPeriod is read for ret_period.
        /// GSTIN comes from the base class, and the control's own FilingPeriod property is sent as
        /// the period argument under return type "GSTR1A".
        /// </summary>
        public virtual async Task<TxnResp> SubmitGSTR1AAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            SubmitGSTR submitGSTR = new SubmitGSTR();
            submitGSTR.gstin = GSTIN;
            submitGSTR.ret_period = DataSource.FilingPeriod;

            ProgressPanel.progressText = "Communicating with server...";
            return await SharedAPI.SubmitReturnAsync(GstSession, "GSTR1A", FilingPeriod, submitGSTR, LogUploadDownloadJson);
        }
    }

}
