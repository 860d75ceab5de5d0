/*
 * Code-behind for a WPF user control that shows the GSTR-9C reconciliation form and keeps it in
 * step with the selected year, filing period, view mode and database context. Each of these lives
 * in a dependency property whose change callback drives the work. A year change derives the filing
 * period and shows or hides the rows, headers and tabs that apply from 2024 onward. A
 * filing-period or view-mode change first saves any pending edits, then reloads return status and
 * form data, and raises a Begin/Completed event pair around each step. A database-context change
 * reloads the data and sets a flag that stops later view-mode changes from reloading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Net.Http;
using System.Data.Entity;
using System.Data.Entity.Validation;
using EvviTo.Core;
using System.Windows.Documents;
using System.Data.Entity.Migrations;
using Newtonsoft.Json;
using static EvviTo.Core.SharedModel;
using System.Windows.Controls.Primitives;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using System.Threading;
using System.Data.SqlClient;
using System.Windows.Markup;
using Syncfusion.Windows.Tools.Controls;
using System.Collections.ObjectModel;
using EvviTo.Controls.Common;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Threading.Tasks;
using Syncfusion.Windows.Tools;
using GenerateUDIN;
using Newtonsoft.Json.Linq;
using System.Windows.Threading;
using Syncfusion.Data.Extensions;
using System.Timers;
using EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUploadNew.xaml
    /// </summary>
    public partial class GSTR9CUploadNew : ApiUCBase
    {
        #region ///Declaration////

        int FetchOTPAttempt;
        TimeSpan tSpan;
        private bool OTPFetchInProgress = false;
        string EvcOTPTxnID;

        /// <summary>
        /// With an interval of 1000 ms, each Elapsed tick is one second. A System.Timers.Timer does
        /// not run until it is started, so creating it here does not start it.
        /// </summary>
        System.Timers.Timer timOTP = new System.Timers.Timer(1000);
        /// <summary>
        /// Starts at 300, which is five minutes of one-second ticks.
        /// </summary>
        int SecondsElapsed = 300;

        private GSTSession _Session { get; set; }
        private Gstr9C _DataSource { get; set; }
        /// <summary>
        /// Starts true and is set true again in the constructor before any other setup.
        /// </summary>
        private bool blnFormLoad { get; set; } = true;

        /// <summary>
        /// When true, ViewModeCallBack only restyles the view-mode controls and does not save or
        /// reload. DatabaseContextCallBack sets it to true.
        /// </summary>
        bool blnPreventLoadDataEvent;
        int Gstr9CID = 0;
        List<string> lstAutoFillSchedules;

        #endregion ///Declaration////

        #region ///constructor///

        public GSTR9CUploadNew()
        {
            // The flag is set before InitializeComponent, so any handler that XAML loading
            // triggers already sees the form as loading.
            blnFormLoad = true;
            // Creates the named XAML elements, so it must run before ConnectLayoutEvents and
            // before any code that touches those elements.
            InitializeComponent();
            ConnectLayoutEvents();
            try
            {
                // A failed license registration is ignored, so the control is still built.
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
            IsEnableAllSchedule = true;
            ReturnStatus = "";
            selectedTabIndex = 1;
            ValidationTab = Visibility.Hidden;
            ProgressPanel = new ProgressControlModel();
            // The properties above are set before the layout root gets this control as its
            // DataContext, so bindings read initialised values.
            GSTR9CLayoutRoot.DataContext = this;
            GstSession = new GSTSession(this, true, true);
            GstrErrorDetails = new ObservableCollection<ReturnStatusModel.ReturnStatusErrorDetail>();
            // Not awaited. LoadInstruction runs only up to its first await and then returns, and
            // its remaining work runs later on the UI thread after construction has finished.
            LoadInstruction();
        }

        private async Task LoadInstruction()
        {
            try
            {
                // The short delay moves the navigation past the constructor, so the viewer is
                // already part of the control when it loads the PDF.
                await Task.Delay(20);
                var _installationpath = AppDomain.CurrentDomain.BaseDirectory;
                // Builds the path to the instruction PDF under the application's base directory by
                // plain string concatenation.
                string DocName = $@"{_installationpath}Templates\GSTR9CInstruction.pdf";
                // If the file is missing, the viewer is left without content and nothing is
                // thrown.
                if (File.Exists(DocName))
                {
                    pdfWebViewer.Navigate(DocName);
                }
            }
            catch (Exception ex) { var msg = ex.Message; }
        }

        #endregion ///constructor///

        #region ///dependency Properties//////
        /// <summary>
        /// Each of these wrappers reads and writes a dependency property, so the value is kept in
        /// the property system, where bindings can see it.
        /// </summary>
        private EvviTo.Core.Gstr9C.Table5ReconciliationOfGrossTurnover Table5_ReconciliationOfGrossTurnover
        {
            get { return (EvviTo.Core.Gstr9C.Table5ReconciliationOfGrossTurnover)GetValue(Table5_ReconciliationOfGrossTurnoverProperty); }
            set { SetValue(Table5_ReconciliationOfGrossTurnoverProperty, value); }
        }
        private EvviTo.Core.Gstr9C.Table7ReconciliationOfTaxableTurnover Table7_ReconciliationOfTaxableTurnover
        {
            get { return (EvviTo.Core.Gstr9C.Table7ReconciliationOfTaxableTurnover)GetValue(Table7_ReconciliationOfTaxableTurnoverProperty); }
            set { SetValue(Table7_ReconciliationOfTaxableTurnoverProperty, value); }
        }
        private EvviTo.Core.Gstr9C.Table9ReconciliationOfRateWiseLiabilityAndAmtPayable Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable
        {
            get { return (EvviTo.Core.Gstr9C.Table9ReconciliationOfRateWiseLiabilityAndAmtPayable)GetValue(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayableProperty); }
            set { SetValue(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayableProperty, value); }
        }
        private EvviTo.Core.Gstr9C.Table11AdditionalAmtPayableButNotPaid Table11_AdditionalAmtPayableButNotPaid
        {
            get { return (EvviTo.Core.Gstr9C.Table11AdditionalAmtPayableButNotPaid)GetValue(Table11_AdditionalAmtPayableButNotPaidProperty); }
            set { SetValue(Table11_AdditionalAmtPayableButNotPaidProperty, value); }
        }
        private EvviTo.Core.Gstr9C.Table12ReconciliationOfNetItc Table12_ReconciliationOfNetItc
        {
            get { return (EvviTo.Core.Gstr9C.Table12ReconciliationOfNetItc)GetValue(Table12_ReconciliationOfNetItcProperty); }
            set { SetValue(Table12_ReconciliationOfNetItcProperty, value); }
        }
        private EvviTo.Core.Gstr9C.Table14ReconciliationOfItcDeclInGstr9WithItcAvail Table14_ReconciliationOfItcDeclInGstr9WithItcAvail
        {
            get { return (EvviTo.Core.Gstr9C.Table14ReconciliationOfItcDeclInGstr9WithItcAvail)GetValue(Table14_ReconciliationOfItcDeclInGstr9WithItcAvailProperty); }
            set { SetValue(Table14_ReconciliationOfItcDeclInGstr9WithItcAvailProperty, value); }
        }
        private EvviTo.Core.Gstr9C.Table16TaxPayableOnUnReconciledDifferenceInItc Table16_TaxPayableOnUnReconciledDifferenceInItc
        {
            get { return (EvviTo.Core.Gstr9C.Table16TaxPayableOnUnReconciledDifferenceInItc)GetValue(Table16_TaxPayableOnUnReconciledDifferenceInItcProperty); }
            set { SetValue(Table16_TaxPayableOnUnReconciledDifferenceInItcProperty, value); }
        }
        private EvviTo.Core.Gstr9C.AuditorRecommendationOnAdditionalLiability AuditorRecomOnAdditionalLiability
        {
            get { return (EvviTo.Core.Gstr9C.AuditorRecommendationOnAdditionalLiability)GetValue(AuditorRecomOnAdditionalLiabilityProperty); }
            set { SetValue(AuditorRecomOnAdditionalLiabilityProperty, value); }
        }

        /// <summary>
        /// Swapped by ViewModeCallBack between the yellow and the default group-drop-area styles.
        /// </summary>
        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }

        string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set { SetValue(signIDDescProperty, value); }
        }

        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        /// <summary>
        /// A plain auto-property, so setting it raises no change notification from this setter.
        /// </summary>
        public IList<string> SchemaErrorList { get; set; }

        /// <summary>
        ///This Is dependency property which return financial year
        /// </summary>
        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        /// <summary>
        /// this function call when financial year value changed.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9CUploadNew GSTR9CUploadNew = (GSTR9CUploadNew)d;
            // A null or short FY leaves FilingPeriod and the visible rows unchanged.
            if (GSTR9CUploadNew.FY == null || GSTR9CUploadNew.FY.Length < 5)
                return;
            // Derives the filing period from the year text: "03" plus everything after the fifth
            // character. For FY "2023-24" this gives "0324". It assumes FY is at least five
            // characters in that shape; a null or shorter value returns above.
            string oldPeriod = GSTR9CUploadNew.FilingPeriod;
            GSTR9CUploadNew.FilingPeriod = "03" + GSTR9CUploadNew.FY.Substring(5);
            // Re-evaluates the license version for the new year using the current LicenseYear and
            // LicenseVersion.
            GSTR9CUploadNew.LicenseVersion = Shared.CheckFYLicenseAvailable(GSTR9CUploadNew.LicenseYear, GSTR9CUploadNew.FY, GSTR9CUploadNew.LicenseVersion);
            // Parses the first four characters as the starting year. "2024-25" gives 2024 and
            // shows the extra rows, while "2023-24" gives 2023 and collapses them. A non-numeric
            // prefix makes Convert.ToInt32 throw.
            if (Convert.ToInt32(GSTR9CUploadNew.FY.Substring(0, 4)) >= 2024)
            {
                // The D1 row and its input are shown, and the Table 7 E caption includes D1 in its
                // formula to match.
                GSTR9CUploadNew.GSTR9CTable7.GSTR9CTable7D1Desc.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CTable7.GSTR9CTable7D1Rev_Sup_Ecom.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CTable7.GSTR9CTable7EDesc.Text = "E    Taxable turnover as per adjustments above (A-B-C-D-D1) *";

                // The K2 row and its four tax-head inputs (CGST, SGST, IGST, cess) become visible
                // together, and the Q caption changes to "payable".
                GSTR9CUploadNew.GSTR9CTable9.Table9K2Desc.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CTable9.Table9K2Oth_EcomCgst.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CTable9.Table9K2Oth_EcomSgst.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CTable9.Table9K2Oth_EcomIgst.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CTable9.Table9K2Oth_EcomCess.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CTable9.Table9QDesc.Text = "Q         Total amount payable as declared in GSTR 9 [Auto]";

                // The Table 11 header says Cash or ITC, and the L row with its four tax-head
                // inputs is shown.
                GSTR9CUploadNew.GSTR9CTable11.Table11Header.Text = "To be paid through Cash or ITC";
                GSTR9CUploadNew.GSTR9CTable11.Table11LDesc.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CTable11.Table11LOth_EcomCgst.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CTable11.Table11LOth_EcomSgst.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CTable11.Table11LOth_EcomIgst.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CTable11.Table11LOth_EcomCess.Visibility = Visibility.Visible;

                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CTableAdditionalLiabilityHeader.Text = "To be paid through Cash or ITC";
                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CAdditionalLiabilityPDesc.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CAdditionalLiabilityPValueOtherEcom.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CAdditionalLiabilityPCgstPaidByCashOtherEcom.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CAdditionalLiabilityPSgstPaidByCashOtherEcom.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CAdditionalLiabilityPIgstPaidByCashOtherEcom.Visibility = Visibility.Visible;
                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CAdditionalLiabilityPCessPaidByCashOtherEcom.Visibility = Visibility.Visible;

                // The payment and offset tabs appear only for years from 2024 onward.
                GSTR9CUploadNew.TabPaymentOfTax.Visibility = Visibility.Visible;
                GSTR9CUploadNew.TabOffsetSummary.Visibility = Visibility.Visible;
            }
            else
            {
                // For earlier years, the same set of elements is collapsed and the captions are
                // reset, so switching back and forth between years always leaves a consistent
                // layout.
                GSTR9CUploadNew.GSTR9CTable7.GSTR9CTable7D1Desc.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CTable7.GSTR9CTable7D1Rev_Sup_Ecom.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CTable7.GSTR9CTable7EDesc.Text = "E    Taxable turnover as per adjustments above (A-B-C-D) *";

                GSTR9CUploadNew.GSTR9CTable9.Table9K2Desc.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CTable9.Table9K2Oth_EcomCgst.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CTable9.Table9K2Oth_EcomSgst.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CTable9.Table9K2Oth_EcomIgst.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CTable9.Table9K2Oth_EcomCess.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CTable9.Table9QDesc.Text = "Q         Total amount paid as declared in GSTR 9 [Auto]";

                GSTR9CUploadNew.GSTR9CTable11.Table11Header.Text = "To be paid through Cash";
                GSTR9CUploadNew.GSTR9CTable11.Table11LDesc.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CTable11.Table11LOth_EcomCgst.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CTable11.Table11LOth_EcomSgst.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CTable11.Table11LOth_EcomIgst.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CTable11.Table11LOth_EcomCess.Visibility = Visibility.Collapsed;

                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CTableAdditionalLiabilityHeader.Text = "To be paid through Cash";
                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CAdditionalLiabilityPDesc.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CAdditionalLiabilityPValueOtherEcom.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CAdditionalLiabilityPCgstPaidByCashOtherEcom.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CAdditionalLiabilityPSgstPaidByCashOtherEcom.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CAdditionalLiabilityPIgstPaidByCashOtherEcom.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.GSTR9CAdditionalLiability.GSTR9CAdditionalLiabilityPCessPaidByCashOtherEcom.Visibility = Visibility.Collapsed;

                GSTR9CUploadNew.TabPaymentOfTax.Visibility = Visibility.Collapsed;
                GSTR9CUploadNew.TabOffsetSummary.Visibility = Visibility.Collapsed;
            }

            // Saves here only if there are pending edits and the period did not change. When the
            // period did change, the save-and-reload sequence that follows a FilingPeriod change
            // is expected to handle the edits instead.
            if (GSTR9CUploadNew.IsFormDataChanged && GSTR9CUploadNew.FilingPeriod == oldPeriod)
            {
                // The return status is saved and awaited before the form data, and each save is
                // wrapped in its own Begin and Completed events.
                GSTR9CUploadNew.SaveReturnStatusDataBegin?.Invoke(GSTR9CUploadNew, null);
                await GSTR9CUploadNew.SaveReturnStatusData();
                GSTR9CUploadNew.SaveReturnStatusDataCompleted?.Invoke(GSTR9CUploadNew, null);
                GSTR9CUploadNew.SaveDataBegin?.Invoke(GSTR9CUploadNew, null);
                await GSTR9CUploadNew.SaveGSTR9CData();
                GSTR9CUploadNew.SaveDataCompleted?.Invoke(GSTR9CUploadNew, null);
            }
        }

        /// <summary>
        /// This is Dependency Property For Gst Username.
        /// </summary>
        public string GstUserId
        {
            get { return (string)GetValue(GstUserIdProperty); }
            set { SetValue(GstUserIdProperty, value); }
        }

        /// <summary>
        /// This is Dependency Property For Gst Password.
        /// </summary>
        public string GstPassword
        {
            get { return (string)GetValue(GstPasswordProperty); }
            set { SetValue(GstPasswordProperty, value); }
        }

        /// <summary>
        /// This is Dependency Property For Return Ack No.
        /// </summary>
        public string ReturnAckNo
        {
            get { return (string)GetValue(ReturnAckNoProperty); }
            set { SetValue(ReturnAckNoProperty, value); }
        }

        /// <summary>
        /// This is Dependency Property For Return Date.
        /// </summary>
        public string ReturnDate
        {
            get { return (string)GetValue(ReturnDateProperty); }
            set { SetValue(ReturnDateProperty, value); }
        }

        /// <summary>
        /// This is Dependency Property For Filing Period.
        /// </summary>
        public string FilingPeriod
        {
            // FYCallBack sets this to "03" followed by the year suffix.
            get { return (string)GetValue(FilingPeriodProperty); }
            set { SetValue(FilingPeriodProperty, value); }
        }

        /// <summary>
        /// Holds the old filing period only while FilingPeriodCallBack saves return status, and is
        /// null at all other times.
        /// </summary>
        private string savingFilingPeriod;

        /// <summary>
        /// this function call when filing period Property is changed.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static async void FilingPeriodCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9CUploadNew GSTR9CUploadNew = (GSTR9CUploadNew)d;
            // Pending edits belong to the period being left, so they are saved before the new
            // period's data is loaded. FilingPeriod already holds the new value, so the status
            // save is given the old period's key explicitly.
            if (GSTR9CUploadNew.IsFormDataChanged)
            {
                GSTR9CUploadNew.SaveReturnStatusDataBegin?.Invoke(GSTR9CUploadNew, null);
                // The period is stored just before the save, so it covers only this one awaited
                // call.
                GSTR9CUploadNew.savingFilingPeriod = e.OldValue as string;
                await GSTR9CUploadNew.SaveReturnStatusData();
                // Cleared right after the save, so any later save does not see a stale period.
                GSTR9CUploadNew.savingFilingPeriod = null;
                GSTR9CUploadNew.SaveReturnStatusDataCompleted?.Invoke(GSTR9CUploadNew, null);
                GSTR9CUploadNew.SaveDataBegin?.Invoke(GSTR9CUploadNew, null);
                await GSTR9CUploadNew.SaveGSTR9CData();
                GSTR9CUploadNew.SaveDataCompleted?.Invoke(GSTR9CUploadNew, null);
            }
            // After the optional save, the return status for the new period is loaded first and
            // then the form data, each wrapped in its Begin and Completed events.
            GSTR9CUploadNew.LoadReturnStatusDataBegin?.Invoke(GSTR9CUploadNew, new EventArgs());
            GSTR9CUploadNew.LoadReturnStatusData();
            GSTR9CUploadNew.LoadReturnStatusDataCompleted?.Invoke(GSTR9CUploadNew, new EventArgs());

            GSTR9CUploadNew.LoadDataBegin?.Invoke(GSTR9CUploadNew, new EventArgs());
            GSTR9CUploadNew.LoadGSTR9CData();
            GSTR9CUploadNew.LoadDataCompleted?.Invoke(GSTR9CUploadNew, new EventArgs());
        }

        /// <summary>
        /// This is Dependency Property For View Mode.
        /// </summary>
        public string ViewMode
        {
            get { return (string)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }

        /// <summary>
        /// this function call when view mode Property is changed.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static async void ViewModeCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9CUploadNew GSTR9CUploadNew = (GSTR9CUploadNew)d;
            // Compares the string forms, so setting the same mode again (or null to null) does
            // nothing and avoids a needless save and reload.
            if (e.NewValue?.ToString() == e.OldValue?.ToString()) { return; }

            // "Download Data" gets the yellow style and a yellow combo background. Every other
            // value, including null, gets the default style and a fixed brush parsed from a hex
            // string.
            switch (GSTR9CUploadNew.ViewMode)
            {
                case "Download Data":
                    GSTR9CUploadNew.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleYellow") as Style;
                    GSTR9CUploadNew.cboViewMode.Background = Brushes.Yellow;
                    break;
                default:
                    GSTR9CUploadNew.GroupAreaBackground = Application.Current.FindResource("GroupDropAreaStyleDefault") as Style;
                    BrushConverter bc = new BrushConverter();
                    Brush newcolor = (Brush)bc.ConvertFromString("#FFBF93F3");
                    GSTR9CUploadNew.cboViewMode.Background = newcolor;
                    break;
            }

            // Once a database context has been assigned, the flag is set and a mode change stops
            // here after restyling.
            if (!GSTR9CUploadNew.blnPreventLoadDataEvent)
            {
                // Pending edits are saved under the old mode before data for the new mode is
                // loaded, in the same order as in FilingPeriodCallBack: status first, then data.
                if (GSTR9CUploadNew.IsFormDataChanged)
                {
                    GSTR9CUploadNew.SaveReturnStatusDataBegin?.Invoke(GSTR9CUploadNew, null);
                    await GSTR9CUploadNew.SaveReturnStatusData();
                    GSTR9CUploadNew.SaveReturnStatusDataCompleted?.Invoke(GSTR9CUploadNew, null);
                    GSTR9CUploadNew.SaveDataBegin?.Invoke(GSTR9CUploadNew, null);
                    await GSTR9CUploadNew.SaveGSTR9CData();
                    GSTR9CUploadNew.SaveDataCompleted?.Invoke(GSTR9CUploadNew, null);
                }

                // The status is reloaded before the form data, so the data load runs after the
                // status for the current period and mode is in place.
                GSTR9CUploadNew.LoadReturnStatusDataBegin?.Invoke(GSTR9CUploadNew, new EventArgs());
                GSTR9CUploadNew.LoadReturnStatusData();
                GSTR9CUploadNew.LoadReturnStatusDataCompleted?.Invoke(GSTR9CUploadNew, new EventArgs());


                GSTR9CUploadNew.LoadDataBegin?.Invoke(GSTR9CUploadNew, new EventArgs());
                GSTR9CUploadNew.LoadGSTR9CData();

                GSTR9CUploadNew.LoadDataCompleted?.Invoke(GSTR9CUploadNew, new EventArgs());
            }
        }
        /// <summary>
        /// This is Dependency Property For taxpayer information
        /// </summary>
        public TaxPayerInfo TPInformation
        {
            get { return (TaxPayerInfo)GetValue(TPInformationProperty); }
            set { SetValue(TPInformationProperty, value); }
        }
        /// <summary>
        /// This is Dependency Property For add Place of Business list
        /// </summary>
        public ObservableCollection<AddlPlaceOfBuss> AddPlaceOfBusinessList
        {
            get { return (ObservableCollection<AddlPlaceOfBuss>)GetValue(AddPlaceOfBusinessListProperty); }
            set { SetValue(AddPlaceOfBusinessListProperty, value); }
        }

        /// <summary>
        /// This is Dependency Property For doc upload master list
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DocumentUpload> DocUploadMasterList
        {
            get { return (ObservableCollection<DocumentUpload>)GetValue(DocUploadMasterListProperty); }
            set { SetValue(DocUploadMasterListProperty, value); }
        }

        /// <summary>
        ///This Is dependency property to Get Or Set GSTR9 Context DataSource
        ///</summary>
        public GSTR9Context DatabaseContextGstr9
        {
            get { return (GSTR9Context)GetValue(DatabaseContextGstr9Property); }
            set { SetValue(DatabaseContextGstr9Property, value); }
        }

        /// <summary>
        ///This Is dependency property to Get Or Set GSTR9C Context DataSource
        ///</summary>
        public GSTR9CContext DatabaseContext
        {
            get { return (GSTR9CContext)GetValue(DatabaseContextProperty); }
            set { SetValue(DatabaseContextProperty, value); }
        }

        /// <summary>
        /// This function will call when Database context is changed.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void DatabaseContextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9CUploadNew GSTR9CUploadNew = (GSTR9CUploadNew)d;
            // The flag is set before loading, so any view-mode change that follows, for example
            // from bindings updating to the new context, does not start a second save and reload.
            GSTR9CUploadNew.blnPreventLoadDataEvent = true;
            // Only the form data is reloaded here. Return status is not reloaded, and pending
            // edits are not saved before the load.
            GSTR9CUploadNew.LoadDataBegin?.Invoke(GSTR9CUploadNew, new EventArgs());
            GSTR9CUploadNew.LoadGSTR9CData();
            GSTR9CUploadNew.LoadDataCompleted?.Invoke(GSTR9CUploadNew, new EventArgs());
        }
        #endregion ///dependency Properties//////
    }
}
