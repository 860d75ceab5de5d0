using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Syncfusion.Data.Extensions;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.UI.Xaml.Grid;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using System.Windows.Threading;
using EvviTo.Core;
using static EvviTo.Core.GSTR4A;
using EvviTo.API;


namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// One logger is shared by every instance of this screen, because the field is static.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR4AAnnualReconciliation));

        #region WhatsApp Property

        /// <summary>
        /// Defaults to false, so WhatsApp actions stay off until a binding or caller sets the
        /// property to true.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsWhatsAppEnabledProperty
           = System.Windows.DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(false));

        #endregion

        /// <summary>
        /// Defaults to null. Code that reads this context must handle the case where nothing has
        /// been assigned yet.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SearchTaxPayerDBContextProperty = System.Windows.DependencyProperty.Register("SearchTaxPayerDBContext", typeof(MasterContext), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        /// <summary>
        /// The period strings default to an empty string rather than null. Comparisons against them
        /// therefore get "" until a value is set.
        /// </summary>
        public static readonly System.Windows.DependencyProperty FYAutoFillProperty
           = System.Windows.DependencyProperty.Register("FYAutoFill", typeof(string), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Holds the financial year for the saved-data side. It is kept separately from FYAutoFill,
        /// so the two sides can hold different years.
        /// </summary>
        public static readonly System.Windows.DependencyProperty FYSavedDataProperty
           = System.Windows.DependencyProperty.Register("FYSavedData", typeof(string), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Holds the code of the first month in the chosen period. IsFromMonthItem compares list
        /// codes against this exact string.
        /// </summary>
        public static readonly System.Windows.DependencyProperty FromMonthAutoFillProperty
           = System.Windows.DependencyProperty.Register("FromMonthAutoFill", typeof(string), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Holds the code of the last month in the chosen period. IsToMonthItem compares list codes
        /// against this exact string.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ToMonthAutoFillProperty
           = System.Windows.DependencyProperty.Register("ToMonthAutoFill", typeof(string), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(string.Empty));

        /// <summary>
        /// The metadata default is null, not an empty collection. A shared collection instance as
        /// the default would be reused by every instance of the control, so each instance stays
        /// null until a collection is assigned.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DataSourceAutoFillB2BProperty = System.Windows.DependencyProperty.Register("DataSourceAutoFillB2B", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        /// <summary>
        /// WPF bindings and styles call SetValue directly and skip this wrapper. Any logic added to
        /// the getter or setter will not run for bound updates.
        /// </summary>
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillB2B
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillB2BProperty); }
            set { SetValue(DataSourceAutoFillB2BProperty, value); }
        }

        /// <summary>
        /// Holds the supplier-reported amended invoices. It uses the same row type as the original
        /// invoices so the same grids and exports can show either.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DataSourceAutoFillB2BAProperty = System.Windows.DependencyProperty.Register("DataSourceAutoFillB2BA", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillB2BA
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillB2BAProperty); }
            set { SetValue(DataSourceAutoFillB2BAProperty, value); }
        }
        /// <summary>
        /// Holds the supplier-reported credit/debit notes, using the shared row type.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DataSourceAutoFillCDNRProperty = System.Windows.DependencyProperty.Register("DataSourceAutoFillCDNR", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillCDNR
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillCDNRProperty); }
            set { SetValue(DataSourceAutoFillCDNRProperty, value); }
        }

        /// <summary>
        /// Holds the supplier-reported amended credit/debit notes, using the shared row type.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DataSourceAutoFillCDNRAProperty = System.Windows.DependencyProperty.Register("DataSourceAutoFillCDNRA", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillCDNRA
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillCDNRAProperty); }
            set { SetValue(DataSourceAutoFillCDNRAProperty, value); }
        }

        /// <summary>
        /// Holds the business's own purchase register, which every supplier-reported category is
        /// compared against.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DataSourcePurchaseRegProperty = System.Windows.DependencyProperty.Register("DataSourcePurchaseReg", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourcePurchaseReg
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourcePurchaseRegProperty); }
            set { SetValue(DataSourcePurchaseRegProperty, value); }
        }

        /// <summary>
        /// The match and only-one-side collections below follow a fixed pattern: four categories
        /// (B2b, B2ba, Cdnr, Cdnra), each with the same six outcome buckets. When adding a bucket,
        /// add it to every category so the categories stay parallel.
        /// </summary>
        public static readonly System.Windows.DependencyProperty B2bExactMatchProperty = System.Windows.DependencyProperty.Register("B2bExactMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bExactMatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bExactMatchProperty); }
            set { SetValue(B2bExactMatchProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty B2bPartialMatchProperty = System.Windows.DependencyProperty.Register("B2bPartialMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bPartialMatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bPartialMatchProperty); }
            set { SetValue(B2bPartialMatchProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty B2bProbableMatchProperty = System.Windows.DependencyProperty.Register("B2bProbableMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bProbableMatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bProbableMatchProperty); }
            set { SetValue(B2bProbableMatchProperty, value); }
        }

        /// <summary>
        /// The string passed to Register is the name WPF knows this property by. Here it differs
        /// from the B2bMismatch wrapper name, so look-ups by name must use the registered string.
        /// </summary>
        public static readonly System.Windows.DependencyProperty B2bMismatchProperty = System.Windows.DependencyProperty.Register("B2bMismatchhMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bMismatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bMismatchProperty); }
            set { SetValue(B2bMismatchProperty, value); }
        }

        /// <summary>
        /// Holds entries reported by suppliers that have no counterpart in the purchase register.
        /// </summary>
        public static readonly System.Windows.DependencyProperty B2bNotInPurchaseRegisterProperty = System.Windows.DependencyProperty.Register("B2bNotInPurchaseRegister", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bNotInPurchaseRegister
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bNotInPurchaseRegisterProperty); }
            set { SetValue(B2bNotInPurchaseRegisterProperty, value); }
        }

        /// <summary>
        /// Holds purchase-register entries that have no counterpart in the supplier-reported data.
        /// It is the mirror of B2bNotInPurchaseRegister.
        /// </summary>
        public static readonly System.Windows.DependencyProperty B2bNotInGstr4AProperty = System.Windows.DependencyProperty.Register("B2bNotInGstr4A", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bNotInGstr4A
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bNotInGstr4AProperty); }
            set { SetValue(B2bNotInGstr4AProperty, value); }
        }


        public static readonly System.Windows.DependencyProperty B2baExactMatchProperty = System.Windows.DependencyProperty.Register("B2baExactMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baExactMatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baExactMatchProperty); }
            set { SetValue(B2baExactMatchProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty B2baPartialMatchProperty = System.Windows.DependencyProperty.Register("B2baPartialMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baPartialMatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baPartialMatchProperty); }
            set { SetValue(B2baPartialMatchProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty B2baProbableMatchProperty = System.Windows.DependencyProperty.Register("B2baProbableMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baProbableMatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baProbableMatchProperty); }
            set { SetValue(B2baProbableMatchProperty, value); }
        }

        /// <summary>
        /// Here too the registered name differs from the wrapper name B2baMismatch. Name-based
        /// look-ups must use the registered string.
        /// </summary>
        public static readonly System.Windows.DependencyProperty B2baMismatchProperty = System.Windows.DependencyProperty.Register("B2baMismatchhMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baMismatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baMismatchProperty); }
            set { SetValue(B2baMismatchProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty B2baNotInPurchaseRegisterProperty = System.Windows.DependencyProperty.Register("B2baNotInPurchaseRegister", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baNotInPurchaseRegister
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baNotInPurchaseRegisterProperty); }
            set { SetValue(B2baNotInPurchaseRegisterProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty B2baNotInGstr4AProperty = System.Windows.DependencyProperty.Register("B2baNotInGstr4A", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baNotInGstr4A
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baNotInGstr4AProperty); }
            set { SetValue(B2baNotInGstr4AProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty CdnrExactMatchProperty = System.Windows.DependencyProperty.Register("CdnrExactMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrExactMatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrExactMatchProperty); }
            set { SetValue(CdnrExactMatchProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty CdnrPartialMatchProperty = System.Windows.DependencyProperty.Register("CdnrPartialMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrPartialMatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrPartialMatchProperty); }
            set { SetValue(CdnrPartialMatchProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty CdnrProbableMatchProperty = System.Windows.DependencyProperty.Register("CdnrProbableMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrProbableMatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrProbableMatchProperty); }
            set { SetValue(CdnrProbableMatchProperty, value); }
        }

        /// <summary>
        /// The registered name differs from the wrapper name CdnrMismatch. Name-based look-ups must
        /// use the registered string.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CdnrMismatchProperty = System.Windows.DependencyProperty.Register("CdnrMismatchhMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrMismatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrMismatchProperty); }
            set { SetValue(CdnrMismatchProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty CdnrNotInPurchaseRegisterProperty = System.Windows.DependencyProperty.Register("CdnrNotInPurchaseRegister", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrNotInPurchaseRegister
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrNotInPurchaseRegisterProperty); }
            set { SetValue(CdnrNotInPurchaseRegisterProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty CdnrNotInGstr4AProperty = System.Windows.DependencyProperty.Register("CdnrNotInGstr4A", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrNotInGstr4A
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrNotInGstr4AProperty); }
            set { SetValue(CdnrNotInGstr4AProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty CdnraExactMatchProperty = System.Windows.DependencyProperty.Register("CdnraExactMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraExactMatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraExactMatchProperty); }
            set { SetValue(CdnraExactMatchProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty CdnraPartialMatchProperty = System.Windows.DependencyProperty.Register("CdnraPartialMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraPartialMatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraPartialMatchProperty); }
            set { SetValue(CdnraPartialMatchProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty CdnraProbableMatchProperty = System.Windows.DependencyProperty.Register("CdnraProbableMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraProbableMatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraProbableMatchProperty); }
            set { SetValue(CdnraProbableMatchProperty, value); }
        }

        /// <summary>
        /// The registered name differs from the wrapper name CdnraMismatch. Name-based look-ups
        /// must use the registered string.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CdnraMismatchProperty = System.Windows.DependencyProperty.Register("CdnraMismatchhMatch", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraMismatch
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraMismatchProperty); }
            set { SetValue(CdnraMismatchProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty CdnraNotInPurchaseRegisterProperty = System.Windows.DependencyProperty.Register("CdnraNotInPurchaseRegister", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraNotInPurchaseRegister
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraNotInPurchaseRegisterProperty); }
            set { SetValue(CdnraNotInPurchaseRegisterProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty CdnraNotInGstr4AProperty = System.Windows.DependencyProperty.Register("CdnraNotInGstr4A", typeof(ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraNotInGstr4A
        {
            get { return (ObservableCollection<Core.AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraNotInGstr4AProperty); }
            set { SetValue(CdnraNotInGstr4AProperty, value); }
        }


        /// <summary>
        /// This context serves the supplier-reported side. It defaults to null until it is
        /// assigned.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DatabaseContextAutoFillProperty = System.Windows.DependencyProperty.Register("DatabaseContextAutoFill", typeof(GSTR4AContext), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public GSTR4AContext DatabaseContextAutoFill
        {
            get { return (GSTR4AContext)GetValue(DatabaseContextAutoFillProperty); }
            set { SetValue(DatabaseContextAutoFillProperty, value); }
        }

        /// <summary>
        /// This context serves the saved purchase-register side. It is a different context type
        /// from DatabaseContextAutoFill, so the two sides are read from and written to separately.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DatabaseContextSavedDataProperty = System.Windows.DependencyProperty.Register("DatabaseContextSavedData", typeof(AnnualPurchaseRegContext), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public AnnualPurchaseRegContext DatabaseContextSavedData
        {
            get { return (AnnualPurchaseRegContext)GetValue(DatabaseContextSavedDataProperty); }
            set { SetValue(DatabaseContextSavedDataProperty, value); }
        }


        /// <summary>
        /// Holds the summary rows for one category. There is one summary collection per category,
        /// parallel to the match buckets above.
        /// </summary>
        public static readonly System.Windows.DependencyProperty B2bReconciliationSummaryProperty = System.Windows.DependencyProperty.Register("B2bReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<ReconciliationSmryModel> B2bReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(B2bReconciliationSummaryProperty); }
            set { SetValue(B2bReconciliationSummaryProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty B2baReconciliationSummaryProperty = System.Windows.DependencyProperty.Register("B2baReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<ReconciliationSmryModel> B2baReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(B2baReconciliationSummaryProperty); }
            set { SetValue(B2baReconciliationSummaryProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty CdnrReconciliationSummaryProperty = System.Windows.DependencyProperty.Register("CdnrReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<ReconciliationSmryModel> CdnrReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(CdnrReconciliationSummaryProperty); }
            set { SetValue(CdnrReconciliationSummaryProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty CdnraReconciliationSummaryProperty = System.Windows.DependencyProperty.Register("CdnraReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null));
        public ObservableCollection<ReconciliationSmryModel> CdnraReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(CdnraReconciliationSummaryProperty); }
            set { SetValue(CdnraReconciliationSummaryProperty, value); }
        }

        /// <summary>
        /// Defaults to false. Any behaviour that depends on the licence stays in its false state
        /// until this is set.
        /// </summary>
        public static readonly System.Windows.DependencyProperty LicenseVersionProperty
           = System.Windows.DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(false));

        /// <summary>
        /// LicenseYearCallBack runs whenever the value changes through SetValue or a binding. It
        /// does not run for the initial null default, because nothing has changed at that point.
        /// </summary>
        public static readonly System.Windows.DependencyProperty LicenseYearProperty
           = System.Windows.DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR4AAnnualReconciliation), new PropertyMetadata(null, new PropertyChangedCallback(LicenseYearCallBack)));

        #region WhatsApp Properties

        /// <summary>
        /// This wrapper only forwards to the dependency property; bound updates skip it.
        /// </summary>
        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }

        #endregion

        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }

        /// <summary>
        /// Setting the same string again does not raise the change callback, because WPF only fires
        /// it when the value differs.
        /// </summary>
        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }

        public MasterContext SearchTaxPayerDBContext
        {
            get { return (MasterContext)GetValue(SearchTaxPayerDBContextProperty); }
            set { SetValue(SearchTaxPayerDBContextProperty, value); }
        }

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


        /// <summary>
        /// Used as a predicate to find the list item whose code is the chosen start month. The test
        /// is exact, case-sensitive string equality. While FromMonthAutoFill is still "", only an
        /// item whose code is also "" matches. If the property is null, no item with a non-null
        /// code matches.
        /// </summary>
        private bool IsFromMonthItem(ListCodeItem x)
        {
            return x.Code == FromMonthAutoFill;
        }

        /// <summary>
        /// The matching rule is the same as in IsFromMonthItem, applied to ToMonthAutoFill. If no
        /// code matches, a First-style search finds nothing and a Single-style search throws.
        /// </summary>
        private bool IsToMonthItem(ListCodeItem x)
        {
            return x.Code == ToMonthAutoFill;
        }
    }
}
