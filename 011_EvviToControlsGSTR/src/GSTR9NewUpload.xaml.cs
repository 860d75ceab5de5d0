/*
 * Code-behind for a WPF user control that edits and uploads a GSTR9 return, holding each return
 * table in a dependency property so the XAML can bind to it. The constructor sets the initial view
 * state, makes the control itself the layout root's data context, opens a GST session and starts
 * loading an instruction PDF without waiting for it. When the financial year changes, the callback
 * derives the filing period and license version, may save pending status and return data, and
 * shows or hides the fill-from-GSTR1 button. The fields at the end hold OTP countdown and retry
 * state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using EvviTo.Controls;
using System.Windows.Controls.Primitives;
using System.Threading;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using Syncfusion.UI.Xaml.Grid;
using System.Threading.Tasks;
using Syncfusion.UI.Xaml.Grid.Converter;
using System.IO;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Data.Entity.Core.Objects;
using EvviTo.API;
using EvviTo.Core.ViewModel;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Controls;
using EvviTo.Controls.Common;
using Newtonsoft.Json;
using EvviTo.Core.BusinessLogic;
using Newtonsoft.Json.Linq;
using Syncfusion.XlsIO;
using System.Windows.Media.Animation;
using EvviTo.CompileQueries;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload : ApiUCBase
    {
        TimeSpan tSpan;
        /// <summary>
        /// Backed by a dependency property, so XAML bindings and styles see every change made
        /// through this wrapper.
        /// </summary>
        public bool IsWhatsAppEnabled
        {
            get
            {
                return (bool)GetValue(IsWhatsAppEnabledProperty);
            }
            set
            {
                SetValue(IsWhatsAppEnabledProperty, value);
            }
        }
        string EvcOTPTxnID = null;
        bool blnFormLoad { get; set; } = true;
        private GSTSession _Session { get; set; }
        private Gstr9 _DataSource { get; set; }
        private bool blnPreventLoadDataEvent = false;
        bool IsSummaryMatch = false;
        int Gstr9ID;

        public IList<string> SchemaErrorList { get; set; }

        /// <summary>
        /// The order matters: the data context and the collections are set only after
        /// InitializeComponent has created GSTR9LayoutRoot and pdfWebViewer.
        /// </summary>
        public GSTR9NewUpload()
        {
            blnFormLoad = true;

            InitializeComponent();

            try
            {
                // Any registration failure is swallowed, so the control still builds.
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
   
            ReturnStatus = "";
            // Opens the control on the tab at index 3.
            selectedTabIndex = 3;
            ValidationTab = Visibility.Hidden;
            ProgressPanel = new ProgressControlModel();
            // Bindings inside GSTR9LayoutRoot resolve against this control's own properties, such
            // as ProgressPanel and GstrErrorDetails.
            GSTR9LayoutRoot.DataContext = this;
            GstSession = new GSTSession(this, true, true);
            GstrErrorDetails = new ObservableCollection<Core.ReturnStatusModel.ReturnStatusErrorDetail>();
            // Not awaited: LoadInstruction returns at its first await, so the constructor finishes
            // before the PDF is opened.
            this.LoadInstruction();

        }
        /// <summary>
        /// Waits 20 ms, then shows Templates\GSTR9Instruction.pdf from the application base folder
        /// in pdfWebViewer; every exception is caught, so a bad path or viewer error never reaches
        /// the caller.
        /// </summary>
        private async Task LoadInstruction()
        {
            try
            {
                await Task.Delay(20);
                string InstructionPath = string.Format("{0}Templates\\GSTR9Instruction.pdf", AppDomain.CurrentDomain.BaseDirectory);
                // When the file is missing, the viewer is left as it is.
                if (File.Exists(InstructionPath))
                    pdfWebViewer.Navigate(InstructionPath);
            }
            catch
            {

            }
        }
        /// <summary>
        /// This wrapper and the table wrappers after it each cast GetValue to one Gstr9 table type,
        /// giving the code typed access to values that bindings also reach.
        /// </summary>
        Gstr9.Get8ADetails Table8ADetails
        {
            get
            {
                return (Gstr9.Get8ADetails)GetValue(Table8ADetailsProperty);
            }
            set
            {
                SetValue(Table8ADetailsProperty, value);
            }
        }

        Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable Table4_DetailsOfAdvInOutDuringFyTaxPayable
        {
            get
            {
                return (Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable)GetValue(Table4_DetailsOfAdvInOutDuringFyTaxPayableProperty);
            }
            set
            {
                SetValue(Table4_DetailsOfAdvInOutDuringFyTaxPayableProperty, value);
            }
        }

        Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable Table5_DetailsOfOutSupplyDuringFyNoTaxPayable
        {
            get
            {
                return (Gstr9.Table5DetailsOfOutSupplyDuringFyNoTaxPayable)GetValue(Table5_DetailsOfOutSupplyDuringFyNoTaxPayableProperty);
            }
            set
            {
                SetValue(Table5_DetailsOfOutSupplyDuringFyNoTaxPayableProperty, value);
            }
        }

        Gstr9.Table6DetailsOfItcAvailedDuringFY Table6_DetailsOfItcAvailedDuringFY
        {
            get
            {
                return (Gstr9.Table6DetailsOfItcAvailedDuringFY)GetValue(Table6_DetailsOfItcAvailedDuringFYProperty);
            }
            set
            {
                SetValue(Table6_DetailsOfItcAvailedDuringFYProperty, value);
            }
        }

        Gstr9.Table7DetailsOfItcReversedAndIneligibleItc Table7_DetailsOfItcReversedAndIneligibleItc
        {
            get
            {
                return (Gstr9.Table7DetailsOfItcReversedAndIneligibleItc)GetValue(Table7_DetailsOfItcReversedAndIneligibleItcProperty);
            }
            set
            {
                SetValue(Table7_DetailsOfItcReversedAndIneligibleItcProperty, value);
            }
        }

        Gstr9.Table8OtherItcRelatedInfo Table8_OtherItcRelatedInfo
        {
            get
            {
                return (Gstr9.Table8OtherItcRelatedInfo)GetValue(Table8_OtherItcRelatedInfoProperty);
            }
            set
            {
                SetValue(Table8_OtherItcRelatedInfoProperty, value);
            }
        }

        Gstr9.Table9DetailsOfTaxPaid Table9_DetailsOfTaxPaid
        {
            get
            {
                return (Gstr9.Table9DetailsOfTaxPaid)GetValue(Table9_DetailsOfTaxPaidProperty);
            }
            set
            {
                SetValue(Table9_DetailsOfTaxPaidProperty, value);
            }
        }

        Gstr9.Table10PrevYearTranDeclaredInCurrentFY Table10_PrevYearTranDeclaredInCurrentFY
        {
            get
            {
                return (Gstr9.Table10PrevYearTranDeclaredInCurrentFY)GetValue(Table10_PrevYearTranDeclaredInCurrentFYProperty);
            }
            set
            {
                SetValue(Table10_PrevYearTranDeclaredInCurrentFYProperty, value);
            }
        }
        Gstr9.Table14DifferentialTaxPaid Table14_DifferentialTaxPaid
        {
            get
            {
                return (Gstr9.Table14DifferentialTaxPaid)GetValue(Table14_DifferentialTaxPaidProperty);
            }
            set
            {
                SetValue(Table14_DifferentialTaxPaidProperty, value);
            }
        }

        Gstr9.Table15OtherInfoDemandsAndRefunds Table15_OtherInfoDemandsAndRefunds
        {
            get
            {
                return (Gstr9.Table15OtherInfoDemandsAndRefunds)GetValue(Table15_OtherInfoDemandsAndRefundsProperty);
            }
            set
            {
                SetValue(Table15_OtherInfoDemandsAndRefundsProperty, value);
            }
        }

        Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc
        {
            get
            {
                return (Gstr9.Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc)GetValue(Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtcProperty);
            }
            set
            {
                SetValue(Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtcProperty, value);
            }
        }

        /// <summary>
        /// Holds the ITC and cash balance details in the same typed way as the tables.
        /// </summary>
        Gstr9.ItcCashBalanceDetails ItcCashBalDetails
        {
            get
            {
                return (Gstr9.ItcCashBalanceDetails)GetValue(ItcCashBalDetailsProperty);
            }
            set
            {
                SetValue(ItcCashBalDetailsProperty, value);
            }
        }

        Style GroupAreaBackground
        {
            get
            {
                return (Style)GetValue(GroupAreaBackgroundProperty);
            }
            set
            {
                SetValue(GroupAreaBackgroundProperty, value);
            }
        }

        string signIDDesc
        {
            get
            {
                return (string)GetValue(signIDDescProperty);
            }
            set
            {
                SetValue(signIDDescProperty, value);
            }
        }

        /// <summary>
        /// The database context used to search taxpayers, kept as a dependency property so it can
        /// be bound.
        /// </summary>
        public MasterContext SearchTaxPayerDBContext
        {
            get
            {
                return (MasterContext)GetValue(SearchTaxPayerDBContextProperty);
            }
            set
            {
                SetValue(SearchTaxPayerDBContextProperty, value);
            }
        }

        /// <summary>
        /// Year text in the form "2023-2024"; FYCallBack relies on this shape for the period and
        /// the button check.
        /// </summary>
        public string FY
        {
            get
            {
                return (string)GetValue(FYProperty);
            }
            set
            {
                SetValue(FYProperty, value);
            }
        }

        /// <summary>
        /// Has the PropertyChangedCallback signature and is static, so it reaches the instance by
        /// casting d. Because it is async void, awaited saves finish after the property change has
        /// returned, and exceptions are not returned to the caller.
        /// </summary>
        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR9NewUpload GSTR9NewUpload = ((GSTR9NewUpload)d);
            // The period is always "03" followed by the FY text from index 5 on; for FY
            // "2023-2024" that gives "032024". A null or shorter FY keeps the period, so the
            // button check below still runs.
            string oldPeriod = GSTR9NewUpload.FilingPeriod;
            GSTR9NewUpload.FilingPeriod = GSTR9NewUpload.FY?.Length >= 5 ? "03" + GSTR9NewUpload.FY.Substring(5) : oldPeriod;
            // The license version is recomputed for the new year on every change, whether or not
            // anything is saved.
            GSTR9NewUpload.LicenseVersion = Shared.CheckFYLicenseAvailable(GSTR9NewUpload.LicenseYear, GSTR9NewUpload.FY, GSTR9NewUpload.LicenseVersion);
            // Saves only when unsaved changes exist and the derived period did not move. Going
            // from "2022-2023" to "2023-2024" gives "032024" against the old "032023", so nothing
            // is saved here; a null FY keeps the period and does save.
            if (GSTR9NewUpload.IsFormDataChanged && GSTR9NewUpload.FilingPeriod == oldPeriod)
            {
                // Status data is saved before the return data, and each save is wrapped in its own
                // begin and completed events, so listeners can track the two steps apart.
                GSTR9NewUpload.SaveReturnStatusDataBegin?.Invoke(GSTR9NewUpload, null);
                await GSTR9NewUpload.SaveReturnStatusData();
                GSTR9NewUpload.SaveReturnStatusDataCompleted?.Invoke(GSTR9NewUpload, null);
                GSTR9NewUpload.SaveDataBegin?.Invoke(GSTR9NewUpload, null);
                await GSTR9NewUpload.SaveGSTR9Data();
                GSTR9NewUpload.SaveDataCompleted?.Invoke(GSTR9NewUpload, null);
            }

            // The first four characters are read as the start year: "2022-2023" gives 2022 and
            // shows the button, while "2021-2022" hides it, as does an empty FY.
            if (!string.IsNullOrEmpty(GSTR9NewUpload.FY) && Convert.ToInt32(GSTR9NewUpload.FY.Substring(0, 4)) >= 2022)
            {
                GSTR9NewUpload.btnFillFromGSTR1.Visibility = Visibility.Visible;
            }
            else
            {
                GSTR9NewUpload.btnFillFromGSTR1.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// One-second interval; a System.Timers.Timer is not started on creation, and it raises
        /// Elapsed on a thread-pool thread, so any UI update from a handler must go through the
        /// dispatcher.
        /// </summary>
        System.Timers.Timer timOTP = new System.Timers.Timer(1000);
        /// <summary>
        /// Starts at 300 seconds, which is five minutes.
        /// </summary>
        private Int32 SecondsElapsed = 300;
        private Int32 FetchOTPAttempt = 0;
        /// <summary>
        /// Set while an OTP request is running, so the flag can be checked to avoid overlapping
        /// fetches.
        /// </summary>
        private bool OTPFetchInProgress = false;
    }
}
