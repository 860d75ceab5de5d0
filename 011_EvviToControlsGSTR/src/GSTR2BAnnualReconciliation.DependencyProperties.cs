/*
 * Registers the WPF dependency properties of the GSTR2BAnnualReconciliation control so that XAML
 * can bind to its settings, data sources and result sets. Most are collections of
 * AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo: six input sources, thirty reconciliation
 * result sets (five sections, six match categories each) and five summary collections of
 * ReconciliationSmryModel. Every field is static and registered once per type when the class is
 * first initialised, while each control instance keeps its own values in the dependency property
 * system. Only DataSourceAutoFillB2B and LicenseVersion have instance wrappers here; the rest are
 * reached through GetValue/SetValue with the field or through bindings that use the registered
 * name string.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        #region Common Regin
        /// <summary>
        /// One logger for the whole type, shared by every instance of the control and tagged with
        /// this class so its entries can be told apart from other controls.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR2BAnnualReconciliation));
        /// <summary>
        /// Defaults to false, so reading it through a (bool) cast never meets null even before any
        /// binding sets it.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(false));
        /// <summary>
        /// Defaults to null, so code must not use the context until a binding or caller has set a
        /// MasterContext. The dependency system checks the value type, so SetValue with any other
        /// type throws ArgumentException.
        /// </summary>
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty = DependencyProperty.Register("SearchTaxPayerDBContext", typeof(MasterContext), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(null));
        #endregion

        #region Autofill Purchase Register and DataGrid fields
        /// <summary>
        /// Unset reads return string.Empty rather than null. A caller can still set null
        /// explicitly, because string is a reference type, so code reading these values should not
        /// assume non-null.
        /// </summary>
        public static readonly DependencyProperty FYAutoFillProperty = DependencyProperty.Register("FYAutoFill", typeof(string), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty FYSavedDataProperty = DependencyProperty.Register("FYSavedData", typeof(string), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Uses the same empty-string default as the year fields. From and To are independent
        /// properties, so any relation between the two months is kept by whatever code sets them.
        /// </summary>
        public static readonly DependencyProperty FromMonthAutoFillProperty = DependencyProperty.Register("FromMonthAutoFill", typeof(string), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ToMonthAutoFillProperty = DependencyProperty.Register("ToMonthAutoFill", typeof(string), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(string.Empty));
       
        
        #region Datagrid Autofill
        /// <summary>
        /// The getter casts GetValue, which returns null until a value is set because the metadata
        /// has no default. WPF bindings call SetValue directly and bypass this wrapper, so logic
        /// placed in the setter would not run for bound updates; react to changes with a
        /// property-changed callback instead.
        /// </summary>
        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillB2B
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillB2BProperty); }
            set { SetValue(DataSourceAutoFillB2BProperty, value); }
        }
        /// <summary>
        /// The empty PropertyMetadata gives a null default. Supplying a collection instance as the
        /// default would give every control instance the same shared collection.
        /// </summary>
        public static readonly DependencyProperty DataSourceAutoFillB2BProperty = DependencyProperty.Register("DataSourceAutoFillB2B", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        /// <summary>
        /// The amendment, note and import sections use the same element type as B2B, so one grid
        /// template can show any of them. Without wrappers, they are read with
        /// (ObservableCollection&lt;...&gt;)GetValue(field).
        /// </summary>
        public static readonly DependencyProperty DataSourceAutoFillB2BAProperty = DependencyProperty.Register("DataSourceAutoFillB2BA", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty DataSourceAutoFillCDNRProperty = DependencyProperty.Register("DataSourceAutoFillCDNR", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty DataSourceAutoFillCDNRAProperty = DependencyProperty.Register("DataSourceAutoFillCDNRA", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty DataSourceAutoFillImpgSezProperty = DependencyProperty.Register("DataSourceAutoFillImpgSez", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        /// <summary>
        /// Holds the purchase register rows that the section collections above sit beside. It is
        /// null until assigned, like the others.
        /// </summary>
        public static readonly DependencyProperty DataSourcePurchaseRegProperty = DependencyProperty.Register("DataSourcePurchaseReg", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        #endregion

        #region Reconcilliation grid
        /// <summary>
        /// Results are split by section (B2b, B2ba, Cdnr, Cdnra, ImpgSez) and, within each section,
        /// into exact, partial, probable, mismatch, not-in-purchase-register and not-in-GSTR2B
        /// sets, which gives 5 × 6 = 30 properties. Each property is null until the code that fills
        /// the grids assigns a collection.
        /// </summary>
        public static readonly DependencyProperty B2bExactMatchProperty = DependencyProperty.Register("B2bExactMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty B2bPartialMatchProperty = DependencyProperty.Register("B2bPartialMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty B2bProbableMatchProperty = DependencyProperty.Register("B2bProbableMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        /// <summary>
        /// The registered name is "B2bMismatchhMatch", not the field name minus "Property". XAML
        /// binding paths must use that exact string, while code uses the field. Changing the string
        /// breaks bindings only at runtime, where they show up as binding errors rather than build
        /// errors.
        /// </summary>
        public static readonly DependencyProperty B2bMismatchProperty = DependencyProperty.Register("B2bMismatchhMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty B2bNotInPurchaseRegisterProperty = DependencyProperty.Register("B2bNotInPurchaseRegister", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty B2bNotInGstr2BProperty = DependencyProperty.Register("B2bNotInGstr2B", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty B2baExactMatchProperty = DependencyProperty.Register("B2baExactMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty B2baPartialMatchProperty = DependencyProperty.Register("B2baPartialMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty B2baProbableMatchProperty = DependencyProperty.Register("B2baProbableMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        /// <summary>
        /// Registered as "B2baMismatchhMatch"; bindings for this set must use that spelling.
        /// </summary>
        public static readonly DependencyProperty B2baMismatchProperty = DependencyProperty.Register("B2baMismatchhMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty B2baNotInPurchaseRegisterProperty = DependencyProperty.Register("B2baNotInPurchaseRegister", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty B2baNotInGstr2BProperty = DependencyProperty.Register("B2baNotInGstr2B", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty CdnrExactMatchProperty = DependencyProperty.Register("CdnrExactMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty CdnrPartialMatchProperty = DependencyProperty.Register("CdnrPartialMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty CdnrProbableMatchProperty = DependencyProperty.Register("CdnrProbableMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        /// <summary>
        /// Registered as "CdnrMismatchhMatch"; the same binding-name rule as the B2b mismatch set
        /// applies.
        /// </summary>
        public static readonly DependencyProperty CdnrMismatchProperty = DependencyProperty.Register("CdnrMismatchhMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty CdnrNotInPurchaseRegisterProperty = DependencyProperty.Register("CdnrNotInPurchaseRegister", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty CdnrNotInGstr2BProperty = DependencyProperty.Register("CdnrNotInGstr2B", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty CdnraExactMatchProperty = DependencyProperty.Register("CdnraExactMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty CdnraPartialMatchProperty = DependencyProperty.Register("CdnraPartialMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty CdnraProbableMatchProperty = DependencyProperty.Register("CdnraProbableMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        /// <summary>
        /// Registered as "CdnraMismatchhMatch"; bindings must match this string exactly.
        /// </summary>
        public static readonly DependencyProperty CdnraMismatchProperty = DependencyProperty.Register("CdnraMismatchhMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty CdnraNotInPurchaseRegisterProperty = DependencyProperty.Register("CdnraNotInPurchaseRegister", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty CdnraNotInGstr2BProperty = DependencyProperty.Register("CdnraNotInGstr2B", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty ImpgSezExactMatchProperty = DependencyProperty.Register("ImpgSezExactMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty ImpgSezPartialMatchProperty = DependencyProperty.Register("ImpgSezPartialMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty ImpgSezProbableMatchProperty = DependencyProperty.Register("ImpgSezProbableMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        /// <summary>
        /// Registered as "ImpgSezMismatchhMatch"; it follows the same pattern as the other four
        /// sections' mismatch properties.
        /// </summary>
        public static readonly DependencyProperty ImpgSezMismatchProperty = DependencyProperty.Register("ImpgSezMismatchhMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty ImpgSezNotInPurchaseRegisterProperty = DependencyProperty.Register("ImpgSezNotInPurchaseRegister", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty ImpgSezNotInGstr2BProperty = DependencyProperty.Register("ImpgSezNotInGstr2B", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        #endregion

        #region Database Context
        /// <summary>
        /// The two contexts are registered with different types, GSTR2BContext and
        /// AnnualPurchaseRegContext. Assigning one to the other's property fails the type check in
        /// SetValue and throws ArgumentException. Both are null until set.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextAutoFillProperty = DependencyProperty.Register("DatabaseContextAutoFill", typeof(GSTR2BContext), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty DatabaseContextSavedDataProperty = DependencyProperty.Register("DatabaseContextSavedData", typeof(AnnualPurchaseRegContext), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        #endregion
        #region ReconciliationSummary
        /// <summary>
        /// These properties hold ReconciliationSmryModel rows, one collection per section, rather
        /// than the invoice-level AnnualPurchaseRegisterInfo rows used by the grids above.
        /// </summary>
        public static readonly DependencyProperty B2bReconciliationSummaryProperty = DependencyProperty.Register("B2bReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty B2baReconciliationSummaryProperty = DependencyProperty.Register("B2baReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty CdnrReconciliationSummaryProperty = DependencyProperty.Register("CdnrReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty CdnraReconciliationSummaryProperty = DependencyProperty.Register("CdnraReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        public static readonly DependencyProperty ImpgSezReconciliationSummaryProperty = DependencyProperty.Register("ImpgSezReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        #endregion
        #endregion
        #region Version
        /// <summary>
        /// Reads and writes go through the LicenseVersionProperty field declared just after it.
        /// Static fields are initialised before any instance exists, so the declaration order does
        /// not matter.
        /// </summary>
        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }
        /// <summary>
        /// Defaults to false, which keeps the (bool) cast in the getter valid on a fresh control.
        /// </summary>
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(false));
        /// <summary>
        /// WPF calls the static LicenseYearCallBack each time the effective value changes,
        /// including changes made by bindings, with the control and the old and new values. The
        /// default is null, so the first non-null year triggers the callback, while setting the
        /// same string again does not, because the values compare equal. The method must be static,
        /// since a static field initializer references it.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(null, new PropertyChangedCallback(LicenseYearCallBack)));
        #endregion
    }
}
