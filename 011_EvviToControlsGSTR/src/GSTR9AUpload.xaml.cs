/*
 * A WPF user control for uploading a GSTR-9A return. Its per-table return data, the GST login and
 * the financial year are held in dependency properties that the XAML binds to. When the financial
 * year changes, the callback derives the filing period from it. If the form has unsaved edits and
 * the period did not move, it saves the return status and then the GSTR-9A data. The constructor
 * sets up the license, the initial tab, the progress panel, the data context and the GST session
 * before the user does anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO.Compression;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9AUpload.xaml
    /// </summary>
    public partial class GSTR9AUpload : ApiUCBase
    {
        /// <summary>
        /// Starts at zero and is not reset anywhere in the code shown.
        /// </summary>
        private int FetchOTPAttempt = 0;
        private TimeSpan tSpan;
        /// <summary>
        /// True from construction onward; the constructor sets it again before InitializeComponent
        /// runs.
        /// </summary>
        private bool blnFormLoad = true;
        private bool OTPFetchInProgress;
        private string EvcOTPTxnID = null;
        bool blnPreventLoadDataEvent = false;
        int Gstr9AID = 0;
        private GSTSession _Session { get; set; }
        private Gstr9A _DataSource { get; set; }
        #region Declarations

        /// <summary>
        /// Fires every 1000 ms; it is created here but not started in the code shown.
        /// </summary>
        System.Timers.Timer timOTP = new System.Timers.Timer(1000);

        /// <summary>
        /// Starts at 300; with the one-second timer above, each tick accounts for one second.
        /// </summary>
        int SecondsElapsed = 300;

        #endregion
        #region GSTR9A Process


        #region Dependency Property
        /// <summary>
        /// This field is not public, so only code inside this class can refer to the registration,
        /// although the XAML can still bind to the name.
        /// </summary>
        static readonly DependencyProperty Table6_DetailsOfTaxableOutwordSuppliesProperty = DependencyProperty.Register("Table6_DetailsOfTaxableOutwordSupplies", typeof(EvviTo.Core.Gstr9A.Table6DetailsOfTaxableOutwordSupplies), typeof(GSTR9AUpload));
        /// <summary>
        /// Defaults to true through the PropertyMetadata, so the property reads true until
        /// something assigns it.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty =
           DependencyProperty.Register(nameof(IsWhatsAppEnabled), typeof(bool), typeof(GSTR9AUpload), new PropertyMetadata(true));

        /// <summary>
        /// WPF bindings call GetValue and SetValue directly and skip this wrapper, so logic placed
        /// in the getter or setter would not run for bound changes.
        /// </summary>
        public string FY
        {
            get { return (string)GetValue(FYProperty); }
            set { SetValue(FYProperty, value); }
        }

        /// <summary>
        /// When invoked, it rebuilds FilingPeriod as "03" followed by everything after the fifth
        /// character of FY. For example, "2019-20" gives Substring(5) = "20", so the period becomes
        /// "0320".
        /// </summary>
        private static async void FYCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var vm = (GSTR9AUpload)d;
            // Substring(5) throws for strings shorter than five characters. An FY of exactly five
            // characters passes this check and yields the period "03".
            if (vm.FY == null || vm.FY.Length < 5)
                return;
            string oldPeriod = vm.FilingPeriod;
            vm.FilingPeriod = $"03{vm.FY.Substring(5)}";
            // Saving happens only when there are edits and the derived period equals the previous
            // one. A year change that produces a new period leaves the edits unsaved here.
            if (vm.IsFormDataChanged && vm.FilingPeriod == oldPeriod)
            {
                // The return status is saved and awaited before the GSTR-9A data. Each save is
                // bracketed by its own begin and completed events, and `?.` skips any event that
                // has no subscribers.
                vm.SaveReturnStatusDataBegin?.Invoke(vm, null);
                await vm.SaveReturnStatusData();
                vm.SaveReturnStatusDataCompleted?.Invoke(vm, null);

                vm.SaveDataBegin?.Invoke(vm, null);
                await vm.SaveGSTR9AData();
                vm.SaveDataCompleted?.Invoke(vm, null);
            }
        }
        /// <see cref="GstUserIdProperty"/>
        public static readonly DependencyProperty GstUserIdProperty =
            DependencyProperty.Register(nameof(GstUserId), typeof(string), typeof(GSTR9AUpload));

        public string GstUserId
        {
            get { return (string)GetValue(GstUserIdProperty); }
            set { SetValue(GstUserIdProperty, value); }
        }

        /// <see cref="GstPasswordProperty"/>
        public static readonly DependencyProperty GstPasswordProperty =
            DependencyProperty.Register(nameof(GstPassword), typeof(string), typeof(GSTR9AUpload));

        public string GstPassword
        {
            get { return (string)GetValue(GstPasswordProperty); }
            set { SetValue(GstPasswordProperty, value); }
        }

        /// <summary>
        /// Like the other table wrappers below it, this property is private by default and only
        /// casts the stored value to its table type.
        /// </summary>
        EvviTo.Core.Gstr9A.Table6DetailsOfTaxableOutwordSupplies Table6_DetailsOfTaxableOutwordSupplies
        {
            get { return (EvviTo.Core.Gstr9A.Table6DetailsOfTaxableOutwordSupplies)GetValue(Table6_DetailsOfTaxableOutwordSuppliesProperty); }
            set { SetValue(Table6_DetailsOfTaxableOutwordSuppliesProperty, value); }
        }
        EvviTo.Core.Gstr9A.Table7DetailsOfInwardSuppliesTaxWithReverseCharge Table7_DetailsOfInwardSuppliesTaxWithReverseCharge
        {
            get { return (EvviTo.Core.Gstr9A.Table7DetailsOfInwardSuppliesTaxWithReverseCharge)GetValue(Table7_DetailsOfInwardSuppliesTaxWithReverseChargeProperty); }
            set { SetValue(Table7_DetailsOfInwardSuppliesTaxWithReverseChargeProperty, value); }
        }
        EvviTo.Core.Gstr9A.Table8DetailsOfInwardSuppliesTax Table8_DetailsOfInwardSupplies
        {
            get { return (EvviTo.Core.Gstr9A.Table8DetailsOfInwardSuppliesTax)GetValue(Table8_DetailsOfInwardSuppliesProperty); }
            set { SetValue(Table8_DetailsOfInwardSuppliesProperty, value); }
        }
        EvviTo.Core.Gstr9A.Table9DetailsOfTaxesPaid Table9_DetailsOfTaxesPaid
        {
            get { return (EvviTo.Core.Gstr9A.Table9DetailsOfTaxesPaid)GetValue(Table9_DetailsOfTaxesPaidProperty); }
            set { SetValue(Table9_DetailsOfTaxesPaidProperty, value); }
        }
        EvviTo.Core.Gstr9A.Table10PrevYearTranDeclaredInCurrentFY Table10_PrevYearTranDeclaredInCurrentFY
        {
            get { return (EvviTo.Core.Gstr9A.Table10PrevYearTranDeclaredInCurrentFY)GetValue(Table10_PrevYearTranDeclaredInCurrentFYProperty); }
            set { SetValue(Table10_PrevYearTranDeclaredInCurrentFYProperty, value); }
        }
        EvviTo.Core.Gstr9A.Table14DifferentialTaxPaid Table14_DifferentialTaxPaid
        {
            get { return (EvviTo.Core.Gstr9A.Table14DifferentialTaxPaid)GetValue(Table14_DifferentialTaxPaidProperty); }
            set { SetValue(Table14_DifferentialTaxPaidProperty, value); }
        }
        EvviTo.Core.Gstr9A.Table15OtherInfoDemandsAndRefunds Table15_OtherInfoDemandsAndRefunds
        {
            get { return (EvviTo.Core.Gstr9A.Table15OtherInfoDemandsAndRefunds)GetValue(Table15_OtherInfoDemandsAndRefundsProperty); }
            set { SetValue(Table15_OtherInfoDemandsAndRefundsProperty, value); }
        }
        EvviTo.Core.Gstr9A.Table16DetailsOfCreditReversedOrAvailed Table16_DetailsOfCreditReversedOrAvailed
        {
            get { return (EvviTo.Core.Gstr9A.Table16DetailsOfCreditReversedOrAvailed)GetValue(Table16_DetailsOfCreditReversedOrAvailedProperty); }
            set { SetValue(Table16_DetailsOfCreditReversedOrAvailedProperty, value); }
        }
        EvviTo.Core.Gstr9A.ItcCashBalanceDetails ItcCashBalDetails
        {
            get { return (EvviTo.Core.Gstr9A.ItcCashBalanceDetails)GetValue(ItcCashBalDetailsProperty); }
            set { SetValue(ItcCashBalDetailsProperty, value); }
        }

        private Style GroupAreaBackground
        {
            get { return (Style)GetValue(GroupAreaBackgroundProperty); }
            set { SetValue(GroupAreaBackgroundProperty, value); }
        }
        private string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set { SetValue(signIDDescProperty, value); }
        }
        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        #endregion
        /// <summary>
        /// The constructor does not initialize this, so it stays null until something assigns it.
        /// </summary>
        public IList<string> SchemaErrorList { get; set; }
        public GSTR9AUpload()
        {
            blnFormLoad = true;
            InitializeComponent();
            
            // Any failure while registering the Syncfusion license is swallowed, so construction
            // continues without it.
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch 
            {
            }

            ReturnStatus = "";
            // Selects the tab at index 2 as the initial tab.
            selectedTabIndex = 2;
            ValidationTab = System.Windows.Visibility.Hidden;
            this.ProgressPanel = new ProgressControlModel();
            // Bindings inside the layout root resolve against this control's own properties.
            GSTR9ALayoutRoot.DataContext = this;
            this.GstSession = new GSTSession(this, true, true);
            // Starts as an empty collection so that bindings see a list rather than null.
            GstrErrorDetails = new ObservableCollection<EvviTo.Core.ReturnStatusModel.ReturnStatusErrorDetail>();
        }
            #endregion
        }
}
