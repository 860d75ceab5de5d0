/*
 * Backs a WPF control for an annual GSTR-4A reconciliation screen, holding its state in dependency
 * properties that XAML bindings and the hosting code read and write. The inputs are financial-year
 * and month strings, auto-fill sources for the B2B, B2BA, CDNR and CDNRA sections, and a purchase
 * register. Each section also has six result collections (exact, partial, probable, mismatch, not
 * in purchase register, not in GSTR-4A) and a summary list. The constructor builds the XAML tree,
 * gives the instance its own progress model and summary lists, then points the layout root's
 * DataContext at the control. A license callback recomputes LicenseVersion from LicenseYear and
 * FYAutoFill, and a grid paste handler grows the grid's source before a paste.
 */
#region Using Directives

using GenerateUDIN;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Data.OleDb;
using System.Linq.Expressions;
using Microsoft.CSharp.RuntimeBinder;
using System.Dynamic;
using Syncfusion.Windows.Tools.Controls;
using System.Net.Mail;
using System.Net.NetworkInformation;
using EvviTo.API;
using EvviTo.Core;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Threading;
#endregion

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Order matters here. InitializeComponent must run first so
        /// GSTR4AAnnualReconciliationLayoutRoot exists when its DataContext is set at the end. The
        /// summary lists are replaced before that assignment, so the first binding pass already
        /// sees this instance's collections.
        /// </summary>
        public GSTR4AAnnualReconciliation()
        {
            InitializeComponent();

            // The empty catch swallows any exception from license registration, so construction
            // always goes on to create the progress model and set the DataContext.
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }

            // A fresh ProgressControlModel per instance means two open reconciliation controls
            // never share progress state.
            ProgressPanel = new ProgressControlModel();
            // Each instance gets its own summary lists instead of the shared metadata defaults.
            B2bReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();
            B2baReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();
            CdnrReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();
            CdnraReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();
            // The DataContext is set on the layout root, not on the control itself. XAML inside
            // the root therefore binds to these dependency properties, while the control keeps the
            // DataContext it inherits from its host. That lets the host's own bindings on
            // properties such as FYAutoFill still resolve against the host's context.
            this.GSTR4AAnnualReconciliationLayoutRoot.DataContext = this;
        }

        #region ================================= DependencyProperty ==================================

        /// <summary>
        /// Defaults to false, so nothing reads as WhatsApp-enabled until a host sets it.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty =
            DependencyProperty.Register("IsWhatsAppEnabled", typeof(Boolean), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(false));

        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        /// <summary>
        /// Defaults to null; any code using this context must expect it to be unset until a host
        /// assigns it.
        /// </summary>
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty =
            DependencyProperty.Register("SearchTaxPayerDBContext", typeof(EvviTo.Core.MasterContext), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public MasterContext SearchTaxPayerDBContext
        {
            get { return (MasterContext)GetValue(SearchTaxPayerDBContextProperty); }
            set { SetValue(SearchTaxPayerDBContextProperty, value); }
        }

        public event EventHandler FYAutoFillChanged;

        /// <summary>
        /// Defaults to an empty string, not null. LicenseYearCallBack reads this value, but the
        /// registration has no changed callback of its own, so changing FYAutoFill alone never
        /// recomputes LicenseVersion.
        /// </summary>
        public static readonly DependencyProperty FYAutoFillProperty =
            DependencyProperty.Register("FYAutoFill", typeof(string), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(string.Empty));

        public string FYAutoFill
        {
            get { return (string)GetValue(FYAutoFillProperty); }
            // WPF bindings and styles write through SetValue directly and skip this CLR setter.
            // Any logic added here would run only for assignments made in code, never for bound
            // updates.
            set
            {
                SetValue(FYAutoFillProperty, value);
            }

        }
        public event EventHandler FYSavedDataChanged;
        /// <summary>
        /// Like FYAutoFill, this defaults to an empty string and has no changed callback, so
        /// updates only store the value.
        /// </summary>
        public static readonly DependencyProperty FYSavedDataProperty =
            DependencyProperty.Register("FYSavedData", typeof(string), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(string.Empty));

        public string FYSavedData
        {
            get { return (string)GetValue(FYSavedDataProperty); }
            set
            {
                SetValue(FYSavedDataProperty, value);
            }

        }

        /// <summary>
        /// Both month bounds are plain strings defaulting to empty, with no parsing, ordering check
        /// or range check in this control. For example, a FromMonthAutoFill later than
        /// ToMonthAutoFill is stored as given.
        /// </summary>
        public static readonly DependencyProperty FromMonthAutoFillProperty =
             DependencyProperty.Register("FromMonthAutoFill", typeof(string), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(string.Empty));
        public string FromMonthAutoFill
        {
            get { return (string)GetValue(FromMonthAutoFillProperty); }
            set { SetValue(FromMonthAutoFillProperty, value); }
        }

        public static readonly DependencyProperty ToMonthAutoFillProperty =
            DependencyProperty.Register("ToMonthAutoFill", typeof(string), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(string.Empty));
        public string ToMonthAutoFill
        {
            get { return (string)GetValue(ToMonthAutoFillProperty); }
            set { SetValue(ToMonthAutoFillProperty, value); }
        }

        #region B2b, B2ba, CDNR, CDNRA

        /// <summary>
        /// The four auto-fill sources and the purchase register all hold AnnualPurchaseRegisterInfo
        /// rows and default to null. A grid bound to one stays empty until the host assigns a
        /// collection. Assigning a new collection notifies bindings through the dependency
        /// property, while adding to an existing one notifies through ObservableCollection.
        /// </summary>
        public static readonly DependencyProperty DataSourceAutoFillB2BProperty =
           DependencyProperty.Register("DataSourceAutoFillB2B", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillB2B
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillB2BProperty); }
            set { SetValue(DataSourceAutoFillB2BProperty, value); }
        }

        public static readonly DependencyProperty DataSourceAutoFillB2BAProperty =
            DependencyProperty.Register("DataSourceAutoFillB2BA", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillB2BA
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillB2BAProperty); }
            set { SetValue(DataSourceAutoFillB2BAProperty, value); }
        }

        public static readonly DependencyProperty DataSourceAutoFillCDNRProperty =
            DependencyProperty.Register("DataSourceAutoFillCDNR", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillCDNR
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillCDNRProperty); }
            set { SetValue(DataSourceAutoFillCDNRProperty, value); }
        }

        public static readonly DependencyProperty DataSourceAutoFillCDNRAProperty =
            DependencyProperty.Register("DataSourceAutoFillCDNRA", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillCDNRA
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillCDNRAProperty); }
            set { SetValue(DataSourceAutoFillCDNRAProperty, value); }
        }

        /// <summary>
        /// A single collection, not split by B2B, B2BA, CDNR or CDNRA, unlike the four auto-fill
        /// sources above.
        /// </summary>
        public static readonly DependencyProperty DataSourcePurchaseRegProperty =
            DependencyProperty.Register("DataSourcePurchaseReg", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourcePurchaseReg
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourcePurchaseRegProperty); }
            set { SetValue(DataSourcePurchaseRegProperty, value); }
        }
        #endregion

        #region B2B
        /// <summary>
        /// The B2B results are spread over six collections, one per match outcome, all holding
        /// AnnualPurchaseRegisterInfo and defaulting to null. This control never fills or clears
        /// them; whoever assigns them decides which row lands in which bucket.
        /// </summary>
        public static readonly DependencyProperty B2bExactMatchProperty =
            DependencyProperty.Register("B2bExactMatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bExactMatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bExactMatchProperty); }
            set { SetValue(B2bExactMatchProperty, value); }
        }

        public static readonly DependencyProperty B2bPartialMatchProperty =
            DependencyProperty.Register("B2bPartialMatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bPartialMatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bPartialMatchProperty); }
            set { SetValue(B2bPartialMatchProperty, value); }
        }

        public static readonly DependencyProperty B2bProbableMatchProperty =
            DependencyProperty.Register("B2bProbableMatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bProbableMatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bProbableMatchProperty); }
            set { SetValue(B2bProbableMatchProperty, value); }
        }

        public static readonly DependencyProperty B2bMismatchProperty =
            DependencyProperty.Register("B2bMismatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bMismatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bMismatchProperty); }
            set { SetValue(B2bMismatchProperty, value); }
        }

        public static readonly DependencyProperty B2bNotInPurchaseRegisterProperty =
            DependencyProperty.Register("B2bNotInPurchaseRegister", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bNotInPurchaseRegister
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bNotInPurchaseRegisterProperty); }
            set { SetValue(B2bNotInPurchaseRegisterProperty, value); }
        }

        public static readonly DependencyProperty B2bNotInGstr4AProperty =
            DependencyProperty.Register("B2bNotInGstr4A", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bNotInGstr4A
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bNotInGstr4AProperty); }
            set { SetValue(B2bNotInGstr4AProperty, value); }
        }

        #endregion

        #region B2BA
        /// <summary>
        /// Same six-bucket layout as B2B, under B2ba names. Each property is a separate
        /// registration, so setting a B2B bucket never touches the matching B2BA bucket.
        /// </summary>
        public static readonly DependencyProperty B2baExactMatchProperty =
            DependencyProperty.Register("B2baExactMatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baExactMatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baExactMatchProperty); }
            set { SetValue(B2baExactMatchProperty, value); }
        }

        public static readonly DependencyProperty B2baPartialMatchProperty =
            DependencyProperty.Register("B2baPartialMatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baPartialMatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baPartialMatchProperty); }
            set { SetValue(B2baPartialMatchProperty, value); }
        }

        public static readonly DependencyProperty B2baProbableMatchProperty =
            DependencyProperty.Register("B2baProbableMatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baProbableMatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baProbableMatchProperty); }
            set { SetValue(B2baProbableMatchProperty, value); }
        }

        public static readonly DependencyProperty B2baMismatchProperty =
            DependencyProperty.Register("B2baMismatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baMismatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baMismatchProperty); }
            set { SetValue(B2baMismatchProperty, value); }
        }

        public static readonly DependencyProperty B2baNotInPurchaseRegisterProperty =
            DependencyProperty.Register("B2baNotInPurchaseRegister", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baNotInPurchaseRegister
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baNotInPurchaseRegisterProperty); }
            set { SetValue(B2baNotInPurchaseRegisterProperty, value); }
        }

        public static readonly DependencyProperty B2baNotInGstr4AProperty =
            DependencyProperty.Register("B2baNotInGstr4A", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baNotInGstr4A
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baNotInGstr4AProperty); }
            set { SetValue(B2baNotInGstr4AProperty, value); }
        }


        #endregion

        #region CDNR
        /// <summary>
        /// CDNR uses the same six outcomes and item type as the B2B section, each with its own
        /// null-default registration.
        /// </summary>
        public static readonly DependencyProperty CdnrExactMatchProperty =
            DependencyProperty.Register("CdnrExactMatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrExactMatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrExactMatchProperty); }
            set { SetValue(CdnrExactMatchProperty, value); }
        }

        public static readonly DependencyProperty CdnrPartialMatchProperty =
            DependencyProperty.Register("CdnrPartialMatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrPartialMatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrPartialMatchProperty); }
            set { SetValue(CdnrPartialMatchProperty, value); }
        }

        public static readonly DependencyProperty CdnrProbableMatchProperty =
            DependencyProperty.Register("CdnrProbableMatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrProbableMatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrProbableMatchProperty); }
            set { SetValue(CdnrProbableMatchProperty, value); }
        }

        public static readonly DependencyProperty CdnrMismatchProperty =
            DependencyProperty.Register("CdnrMismatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrMismatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrMismatchProperty); }
            set { SetValue(CdnrMismatchProperty, value); }
        }

        public static readonly DependencyProperty CdnrNotInPurchaseRegisterProperty =
            DependencyProperty.Register("CdnrNotInPurchaseRegister", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrNotInPurchaseRegister
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrNotInPurchaseRegisterProperty); }
            set { SetValue(CdnrNotInPurchaseRegisterProperty, value); }
        }

        public static readonly DependencyProperty CdnrNotInGstr4AProperty =
            DependencyProperty.Register("CdnrNotInGstr4A", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrNotInGstr4A
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrNotInGstr4AProperty); }
            set { SetValue(CdnrNotInGstr4AProperty, value); }
        }


        #endregion

        #region CDNRA
        /// <summary>
        /// CDNRA completes the fourth section with the same six outcomes, again null until assigned
        /// by the host.
        /// </summary>
        public static readonly DependencyProperty CdnraExactMatchProperty =
            DependencyProperty.Register("CdnraExactMatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraExactMatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraExactMatchProperty); }
            set { SetValue(CdnraExactMatchProperty, value); }
        }

        public static readonly DependencyProperty CdnraPartialMatchProperty =
            DependencyProperty.Register("CdnraPartialMatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraPartialMatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraPartialMatchProperty); }
            set { SetValue(CdnraPartialMatchProperty, value); }
        }

        public static readonly DependencyProperty CdnraProbableMatchProperty =
            DependencyProperty.Register("CdnraProbableMatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraProbableMatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraProbableMatchProperty); }
            set { SetValue(CdnraProbableMatchProperty, value); }
        }

        public static readonly DependencyProperty CdnraMismatchProperty =
            DependencyProperty.Register("CdnraMismatch", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraMismatch
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraMismatchProperty); }
            set { SetValue(CdnraMismatchProperty, value); }
        }

        public static readonly DependencyProperty CdnraNotInPurchaseRegisterProperty =
            DependencyProperty.Register("CdnraNotInPurchaseRegister", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraNotInPurchaseRegister
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraNotInPurchaseRegisterProperty); }
            set { SetValue(CdnraNotInPurchaseRegisterProperty, value); }
        }

        public static readonly DependencyProperty CdnraNotInGstr4AProperty =
            DependencyProperty.Register("CdnraNotInGstr4A", typeof(ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraNotInGstr4A
        {
            get { return (ObservableCollection<EvviTo.Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraNotInGstr4AProperty); }
            set { SetValue(CdnraNotInGstr4AProperty, value); }
        }


        #endregion

        /// <summary>
        /// The registration below declares GSTR4AContext as the property type, so SetValue rejects
        /// a value of another type. The cast in this getter therefore only ever sees null or a
        /// GSTR4AContext.
        /// </summary>
        public GSTR4AContext DatabaseContextAutoFill
        {
            get { return (GSTR4AContext)GetValue(DatabaseContextAutoFillProperty); }
            set { SetValue(DatabaseContextAutoFillProperty, value); }
        }

        /// <summary>
        /// Holds an AnnualPurchaseRegContext, a different type from the GSTR4AContext held by
        /// DatabaseContextAutoFill, so the two contexts cannot be swapped for one another.
        /// </summary>
        public AnnualPurchaseRegContext DatabaseContextSavedData
        {
            get { return (AnnualPurchaseRegContext)GetValue(DatabaseContextSavedDataProperty); }
            set { SetValue(DatabaseContextSavedDataProperty, value); }
        }

        public static readonly DependencyProperty DatabaseContextAutoFillProperty =
            DependencyProperty.Register("DatabaseContextAutoFill", typeof(GSTR4AContext), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));

        /// <summary>
        /// One summary list per section, holding ReconciliationSmryModel rows. The constructor
        /// replaces each with an empty collection, so a reader never finds null here unless a
        /// caller sets it to null.
        /// </summary>
        public ObservableCollection<ReconciliationSmryModel> B2bReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(B2bReconciliationSummaryProperty); }
            set { SetValue(B2bReconciliationSummaryProperty, value); }
        }

        /// <summary>
        /// The metadata default is created once, when the type registers the property, not per
        /// control. Any instance that kept it would share its rows with every other such instance.
        /// </summary>
        public static readonly DependencyProperty B2bReconciliationSummaryProperty =
            DependencyProperty.Register("B2bReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(new ObservableCollection<ReconciliationSmryModel>()));

        public ObservableCollection<ReconciliationSmryModel> B2baReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(B2baReconciliationSummaryProperty); }
            set { SetValue(B2baReconciliationSummaryProperty, value); }
        }

        public static readonly DependencyProperty B2baReconciliationSummaryProperty =
            DependencyProperty.Register("B2baReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(new ObservableCollection<ReconciliationSmryModel>()));

        public ObservableCollection<ReconciliationSmryModel> CdnrReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(CdnrReconciliationSummaryProperty); }
            set { SetValue(CdnrReconciliationSummaryProperty, value); }
        }

        public static readonly DependencyProperty CdnrReconciliationSummaryProperty =
            DependencyProperty.Register("CdnrReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(new ObservableCollection<ReconciliationSmryModel>()));

        public ObservableCollection<ReconciliationSmryModel> CdnraReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(CdnraReconciliationSummaryProperty); }
            set { SetValue(CdnraReconciliationSummaryProperty, value); }
        }

        public static readonly DependencyProperty CdnraReconciliationSummaryProperty =
            DependencyProperty.Register("CdnraReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(new ObservableCollection<ReconciliationSmryModel>()));



        /// <summary>
        /// This flag is written by LicenseYearCallBack and may also be set directly by a host. The
        /// next LicenseYear change overwrites whatever was set.
        /// </summary>
        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }

        /// <summary>
        /// Changes to this value are what LicenseYearCallBack reacts to, via its DependencyObject
        /// and changed-event signature.
        /// </summary>
        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }

        /// <summary>
        /// The callback is static, so it recovers the control from d before reading its values. It
        /// passes LicenseYear, FYAutoFill and the current LicenseVersion to
        /// Shared.CheckFYLicenseAvailable and stores the result back in LicenseVersion. Because
        /// only a LicenseYear change runs it, assignment order matters: set FYAutoFill before
        /// LicenseYear, or the check runs against the earlier financial year.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ourUC = (GSTR4AAnnualReconciliation)d;
            ourUC.LicenseVersion = Shared.CheckFYLicenseAvailable(ourUC.LicenseYear, ourUC.FYAutoFill, ourUC.LicenseVersion);
        }
        #endregion

        public event EventHandler SendWhatsApp;

        /// <summary>
        /// Before the grid pastes, this handler appends one new blank row per clipboard line to the
        /// grid's items source. That way pasted lines beyond the current last row have rows to land
        /// in. Neither e nor the paste itself is touched here.
        /// </summary>
        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                // Splitting on "\n" and subtracting one counts line breaks, not lines. For
                // example, "a\tb\r\nc\td\r\n" splits into three parts, giving two new rows.
                // "a\r\nb", with no trailing newline, gives only one. An empty clipboard splits
                // into one empty part, giving zero rows and no change.
                int countRows = Regex.Split(System.Windows.Clipboard.GetText(), "\n").Count() - 1;
                SfDataGrid sfGr = ((SfDataGrid)sender);
                // ItemsSource is typed as object, so it is held as dynamic and Add is bound at run
                // time. If the actual source has no Add method taking this row, a
                // RuntimeBinderException is thrown and caught below.
                dynamic itemsSource = sfGr.ItemsSource;
                // The row type comes from the grid's current item, not from the collection's
                // declared element type. With no current item, CurrentItem is null, GetType throws
                // before any row is added, and the exception is logged below.
                var collectionItemType = sfGr.CurrentItem.GetType();
                for (int i = 0; i < countRows; i++)
                {
                    // Activator.CreateInstance needs a public parameterless constructor on the row
                    // type. Each new row holds only that constructor's default values until the
                    // paste fills it.
                    var row = Activator.CreateInstance(collectionItemType);
                    // Rows are appended at the end of the source, whatever cell the paste starts
                    // from. For example, a three-line paste into the first row of a ten-row grid
                    // still adds two rows at the bottom.
                    itemsSource.Add(row);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and not rethrown. Rows added before the failure stay in
                // the source, and the grid's paste is not cancelled by this handler.
                Logger.Error(ex);
            }
        }
    }
}
