/*
 * Builds the GSTR9 upload user control and declares the state its other parts work on. The
 * constructor keeps blnFormLoad true through InitializeComponent and registers the grid license.
 * It then creates the progress model, the session and the error collection, and makes the control
 * the DataContext of GSTR9LayoutRoot so the XAML binds to the properties below. Most table models
 * are private wrappers over dependency properties, so bindings see their values. Loading the
 * instruction PDF is started but not awaited, so it finishes after the constructor returns.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Threading;
using EvviTo.Controls.GSTR;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        public GSTR9Upload()
        {
            this.blnFormLoad = true;
            InitializeComponent();
            try
            {
                // Any failure to register the license is swallowed, so construction carries on
                // without it.
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
            this.ReturnStatus = "";
            this.selectedTabIndex = 3;
            this.ValidationTab = Visibility.Hidden;
            ProgressPanel = new ProgressControlModel();
            // Values assigned before this point are already in place when the bindings first read
            // them.
            GSTR9LayoutRoot.DataContext = this;
            GstSession = new GSTSession(this, true, true);
            GstrErrorDetails = new ObservableCollection<Core.ReturnStatusModel.ReturnStatusErrorDetail>();
            // The returned Task is not awaited, and its exceptions are caught inside
            // LoadInstruction, so the constructor neither waits for it nor fails because of it.
            LoadInstruction();
        }


        /// <summary>
        /// The 20 ms delay yields, so the navigation runs after the constructor has returned. The
        /// path is built from the application base directory plus Templates\GSTR9Instruction.pdf.
        /// If the file is missing the viewer is left untouched, and any exception, including one
        /// from Navigate, is swallowed.
        /// </summary>
        private async Task LoadInstruction()
        {
            try
            {
                await Task.Delay(20);
                string pdfName = string.Format("{0}Templates\\GSTR9Instruction.pdf", AppDomain.CurrentDomain.BaseDirectory);
                if (System.IO.File.Exists(pdfName))
                {
                    pdfWebViewer.Navigate(pdfName);
                }
            }
            catch { }
        }
        /// <summary>
        /// The collection is created with the control, so Table8ASummary is never null unless the
        /// setter is given null. The setter swaps the instance directly, with no dependency
        /// property behind it.
        /// </summary>
        ObservableCollection<EvviTo.Core.Gstr9_8ASummaryPanelModel> _Table8ASummary = new ObservableCollection<Gstr9_8ASummaryPanelModel>();
        public ObservableCollection<EvviTo.Core.Gstr9_8ASummaryPanelModel> Table8ASummary
        {
            get { return _Table8ASummary; }
            set { _Table8ASummary = value; }
        }
        /// <summary>
        /// This and the table wrappers through ItcCashBalDetails store their values with GetValue
        /// and SetValue on the control's dependency properties. Each cast fails if a value of
        /// another type is set through the property.
        /// </summary>
        private Core.Gstr9.Get8ADetails Table8ADetails
        {
            get { return (Core.Gstr9.Get8ADetails)GetValue(Table8ADetailsProperty); }
            set { SetValue(Table8ADetailsProperty, value); }
        }
        private Core.Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable Table4_DetailsOfAdvInOutDuringFyTaxPayable
        {
            get { return (Core.Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable)GetValue(Table4_DetailsOfAdvInOutDuringFyTaxPayableProperty); }
            set { SetValue(Table4_DetailsOfAdvInOutDuringFyTaxPayableProperty, value); }
        }

        private Core.Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable Table5_DetailsOfOutSupplyDuringFyNoTaxPayable
        {
            get { return (Core.Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable)GetValue(Table5_DetailsOfOutSupplyDuringFyNoTaxPayableProperty); }
            set { SetValue(Table5_DetailsOfOutSupplyDuringFyNoTaxPayableProperty, value); }
        }

        private Core.Gstr9.Table6DetailsOfItcAvailedDuringFY Table6_DetailsOfItcAvailedDuringFY
        {
            get { return (Core.Gstr9.Table6DetailsOfItcAvailedDuringFY)GetValue(Table6_DetailsOfItcAvailedDuringFYProperty); }
            set { SetValue(Table6_DetailsOfItcAvailedDuringFYProperty, value); }
        }

        private Core.Gstr9.Table7DetailsOfItcReversedAndIneligibleItc Table7_DetailsOfItcReversedAndIneligibleItc
        {
            get { return (Core.Gstr9.Table7DetailsOfItcReversedAndIneligibleItc)GetValue(Table7_DetailsOfItcReversedAndIneligibleItcProperty); }
            set { SetValue(Table7_DetailsOfItcReversedAndIneligibleItcProperty, value); }
        }

        private Core.Gstr9.Table8OtherItcRelatedInfo Table8_OtherItcRelatedInfo
        {
            get { return (Core.Gstr9.Table8OtherItcRelatedInfo)GetValue(Table8_OtherItcRelatedInfoProperty); }
            set { SetValue(Table8_OtherItcRelatedInfoProperty, value); }
        }

        private Core.Gstr9.Table9DetailsOfTaxPaid Table9_DetailsOfTaxPaid
        {
            get { return (Core.Gstr9.Table9DetailsOfTaxPaid)GetValue(Table9_DetailsOfTaxPaidProperty); }
            set { SetValue(Table9_DetailsOfTaxPaidProperty, value); }
        }

        private Core.Gstr9.Table10PrevYearTranDeclaredInCurrentFY Table10_PrevYearTranDeclaredInCurrentFY
        {
            get { return (Core.Gstr9.Table10PrevYearTranDeclaredInCurrentFY)GetValue(Table10_PrevYearTranDeclaredInCurrentFYProperty); }
            set { SetValue(Table10_PrevYearTranDeclaredInCurrentFYProperty, value); }
        }

        private Core.Gstr9.Table14DifferentialTaxPaid Table14_DifferentialTaxPaid
        {
            get { return (Core.Gstr9.Table14DifferentialTaxPaid)GetValue(Table14_DifferentialTaxPaidProperty); }
            set { SetValue(Table14_DifferentialTaxPaidProperty, value); }
        }

        private Core.Gstr9.Table15OtherInfoDemandsAndRefunds Table15_OtherInfoDemandsAndRefunds
        {
            get { return (Core.Gstr9.Table15OtherInfoDemandsAndRefunds)GetValue(Table15_OtherInfoDemandsAndRefundsProperty); }
            set { SetValue(Table15_OtherInfoDemandsAndRefundsProperty, value); }
        }

        private Core.Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc
        {
            get { return (Core.Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc)GetValue(Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtcProperty); }
            set { SetValue(Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtcProperty, value); }
        }

        private Core.Gstr9.ItcCashBalanceDetails ItcCashBalDetails
        {
            get { return (Core.Gstr9.ItcCashBalanceDetails)GetValue(ItcCashBalDetailsProperty); }
            set { SetValue(ItcCashBalDetailsProperty, value); }
        }

        /// <summary>
        /// Data source to gstr9 uploader.
        /// </summary>
        private Core.Gstr9 _DataSource { get; set; }

        /// <summary>
        /// Session information.
        /// </summary>
        private GSTSession _Session { get; set; }

        /// <summary>
        /// Held as a dependency property so XAML can bind a Style to it.
        /// </summary>
        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }

        /// <summary>
        /// The name is kept as it stands. The value lives in a dependency property and is cast to
        /// string on read.
        /// </summary>
        private string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set { SetValue(signIDDescProperty, value); }
        }
        /// <summary>
        /// Indicates whether whatsapp service is enabled or not.
        /// </summary>
        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }
        /// <summary>
        /// A boolean held in a dependency property. Reading it before it is set gives the
        /// property's registered default.
        /// </summary>
        public bool IsColumnHiddenBeforeFY202526
        {
            get { return (bool)GetValue(IsColumnHiddenBeforeFY202526Property); }
            set { SetValue(IsColumnHiddenBeforeFY202526Property, value); }
        }

        public Core.MasterContext SearchTaxPayerDBContext
        {
            get { return (Core.MasterContext)GetValue(SearchTaxPayerDBContextProperty); }
            set { SetValue(SearchTaxPayerDBContextProperty, value); }
        }

        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }


        /// <summary>
        /// Interval is 1000 ms. System.Timers.Timer raises Elapsed on a thread-pool thread, so a
        /// handler that touches UI elements has to go through the Dispatcher.
        /// </summary>
        private System.Timers.Timer timOTP = new System.Timers.Timer(1000);
        /// <summary>
        /// Starts at 300. At one tick per second of timOTP, 300 ticks span 300 seconds, which is
        /// five minutes.
        /// </summary>
        private int SecondsElapsed = 300;
        /// <summary>
        /// Has no initializer, so it is null until something assigns it.
        /// </summary>
        public IList<string> SchemaErrorList { get; set; }
        private bool blnFormLoad { get; set; } = true;
    }
}
