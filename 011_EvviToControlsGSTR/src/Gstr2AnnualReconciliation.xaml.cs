/*
 * Code-behind for a WPF user control that holds, as dependency properties, the inputs and results
 * of comparing two sets of B2B invoice and credit/debit note records. For each of the two sides
 * (AutoFill and SavedData) it holds a financial year, a month range, a database context and the
 * loaded collections. It also holds four result collections per record type and a summary
 * collection per type. The constructor loads the XAML, registers the Syncfusion license and makes
 * the control its own data context, so the XAML binds straight to these properties. The only logic
 * is the LicenseYear change callback, which recomputes LicenseVersion.
 */
#region namespaces 

using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;
using EvviTo.Controls.Common;
using System.Data.Entity.Infrastructure;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System.Windows.Forms;
using EventArgs = System.EventArgs;
using System.Windows.Markup;
using ComboBox = System.Windows.Controls.ComboBox;

#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr2AnnualReconciliation.xaml
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Every public property here wraps a dependency property, so its value lives in the WPF
        /// property system; setting it from code or through a binding takes the same path, and any
        /// change callback registered for that property runs in both cases.
        /// </summary>
        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        public event EventHandler FYAutoFillChanged;
        public event EventHandler FYSavedDataChanged;
        public event EventHandler SendWhatsApp;

        public MasterContext SearchTaxPayerDBContext
        {
            get { return (MasterContext)GetValue(SearchTaxPayerDBContextProperty); }
            set { SetValue(SearchTaxPayerDBContextProperty, value); }
        }

        public Gstr2AnnualReconciliation()
        {
            // InitializeComponent must run first because it builds the XAML tree, including
            // GSTR2LayoutRoot, which the last line of the constructor uses.
            InitializeComponent();

            // Any exception from license registration is caught and ignored, so a failure here
            // never stops the control from being built.
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch (Exception) { }

            ProgressPanel = new ProgressControlModel();
            // Making the control its own DataContext lets the XAML bind by path to the properties
            // below, such as the source and result collections.
            GSTR2LayoutRoot.DataContext = this;
        }

        /// <summary>
        /// LicenseYearCallBack reads this value whenever that callback runs, so a later change to
        /// this property does not by itself update LicenseVersion through that method.
        /// </summary>
        public string FYAutoFill
        {
            get { return (string)GetValue(FYAutoFillProperty); }
            set { SetValue(FYAutoFillProperty, value); }
        }

        public string FYSavedData
        {
            get { return (string)GetValue(FYSavedDataProperty); }
            set { SetValue(FYSavedDataProperty, value); }
        }

        /// <summary>
        /// The auto-fill side has its own month range, and the saved-data side has a separate pair
        /// below, so the two sides can be set to different periods.
        /// </summary>
        public string FromMonthAutoFill
        {
            get { return (string)GetValue(FromMonthAutoFillProperty); }
            set { SetValue(FromMonthAutoFillProperty, value); }
        }

        public string ToMonthAutoFill
        {
            get { return (string)GetValue(ToMonthAutoFillProperty); }
            set { SetValue(ToMonthAutoFillProperty, value); }
        }

        public string FromMonthSavedData
        {
            get { return (string)GetValue(FromMonthSavedDataProperty); }
            set { SetValue(FromMonthSavedDataProperty, value); }
        }

        public string ToMonthSavedData
        {
            get { return (string)GetValue(ToMonthSavedDataProperty); }
            set { SetValue(ToMonthSavedDataProperty, value); }
        }

        /// <summary>
        /// These are the input collections: B2B invoices and credit/debit notes for each of the two
        /// sides being compared.
        /// </summary>
        public ObservableCollection<B2BInv> DataSourceAutoFillB2B
        {
            get { return (ObservableCollection<B2BInv>)GetValue(DataSourceAutoFillB2BProperty); }
            set { SetValue(DataSourceAutoFillB2BProperty, value); }
        }

        public ObservableCollection<CreditDebit> DataSourceAutoFillCDN
        {
            get { return (ObservableCollection<CreditDebit>)GetValue(DataSourceAutoFillCDNProperty); }
            set { SetValue(DataSourceAutoFillCDNProperty, value); }
        }

        public ObservableCollection<B2BInv> DataSourceSavedDataB2B
        {
            get { return (ObservableCollection<B2BInv>)GetValue(DataSourceSavedDataB2BProperty); }
            set { SetValue(DataSourceSavedDataB2BProperty, value); }
        }

        public ObservableCollection<CreditDebit> DataSourceSavedDataCDN
        {
            get { return (ObservableCollection<CreditDebit>)GetValue(DataSourceSavedDataCDNProperty); }
            set { SetValue(DataSourceSavedDataCDNProperty, value); }
        }

        /// <summary>
        /// There are four B2B result collections, named for matched, mismatched and one-sided
        /// records; the CDN set below mirrors them with CreditDebit items.
        /// </summary>
        public ObservableCollection<B2BInv> B2BMatchData
        {
            get { return (ObservableCollection<B2BInv>)GetValue(B2BMatchDataProperty); }
            set { SetValue(B2BMatchDataProperty, value); }
        }

        public ObservableCollection<B2BInv> B2BMismatchData
        {
            get { return (ObservableCollection<B2BInv>)GetValue(B2BMismatchDataProperty); }
            set { SetValue(B2BMismatchDataProperty, value); }
        }

        public ObservableCollection<B2BInv> B2BNotInSavedData
        {
            get { return (ObservableCollection<B2BInv>)GetValue(B2BNotInSavedDataProperty); }
            set { SetValue(B2BNotInSavedDataProperty, value); }
        }

        public ObservableCollection<B2BInv> B2BNotInGSTAutoFillData
        {
            get { return (ObservableCollection<B2BInv>)GetValue(B2BNotInGSTAutoFillDataProperty); }
            set { SetValue(B2BNotInGSTAutoFillDataProperty, value); }
        }

        public ObservableCollection<CreditDebit> CDNMatchData
        {
            get { return (ObservableCollection<CreditDebit>)GetValue(CDNMatchDataProperty); }
            set { SetValue(CDNMatchDataProperty, value); }
        }

        public ObservableCollection<CreditDebit> CDNMismatchData
        {
            get { return (ObservableCollection<CreditDebit>)GetValue(CDNMismatchDataProperty); }
            set { SetValue(CDNMismatchDataProperty, value); }
        }

        public ObservableCollection<CreditDebit> CDNNotInSavedData
        {
            get { return (ObservableCollection<CreditDebit>)GetValue(CDNNotInSavedDataProperty); }
            set { SetValue(CDNNotInSavedDataProperty, value); }
        }

        public ObservableCollection<CreditDebit> CDNNotInGSTAutoFillData
        {
            get { return (ObservableCollection<CreditDebit>)GetValue(CDNNotInGSTAutoFillDataProperty); }
            set { SetValue(CDNNotInGSTAutoFillDataProperty, value); }
        }

        /// <summary>
        /// There is a separate GSTR2Context for each side, so each side's records can come from its
        /// own context.
        /// </summary>
        public GSTR2Context DatabaseContextAutoFill
        {
            get { return (GSTR2Context)GetValue(DatabaseContextAutoFillProperty); }
            set { SetValue(DatabaseContextAutoFillProperty, value); }
        }

        public GSTR2Context DatabaseContextSavedData
        {
            get { return (GSTR2Context)GetValue(DatabaseContextSavedDataProperty); }
            set { SetValue(DatabaseContextSavedDataProperty, value); }
        }

        /// <summary>
        /// LicenseYearCallBack assigns this property as well as callers. Its current value is
        /// passed back into the license check, so the new value can depend on the old one.
        /// </summary>
        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }
        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }

        /// <summary>
        /// The callback is static, as WPF property-changed callbacks are. The changed instance
        /// arrives as d and is cast back to this control so its other properties can be read. The
        /// event args are not consulted; the current LicenseYear is read from the control.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (Gstr2AnnualReconciliation)d;

           control.LicenseVersion =  Shared.CheckFYLicenseAvailable(control.LicenseYear,control.FYAutoFill,control.LicenseVersion);
        }

        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// These are the summary rows for the B2B comparison; CdnReconciliationSummary below holds
        /// the same model type for credit/debit notes.
        /// </summary>
        public ObservableCollection<ReconciliationSmryModel> B2bReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(B2bReconciliationSummaryProperty); }
            set { SetValue(B2bReconciliationSummaryProperty, value); }
        }


        public ObservableCollection<ReconciliationSmryModel> CdnReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(CdnReconciliationSummaryProperty); }
            set { SetValue(CdnReconciliationSummaryProperty, value); }
        }

       
    }
}
