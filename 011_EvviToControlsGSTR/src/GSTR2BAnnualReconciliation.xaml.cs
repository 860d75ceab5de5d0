using System.Windows;
using System.Windows.Controls;
using Syncfusion.Licensing;
using EvviTo.Core;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Syncfusion.UI.Xaml.Grid;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using System.Data.Entity;
using Syncfusion.XlsIO;
using EvviTo.API;
using Syncfusion.Windows.Controls;
using System.Windows.Media.Animation;
using System.Security.Cryptography.X509Certificates;
using Syncfusion.DocIO.DLS;
using EvviTo.Controls.Common;
using System.Windows.Markup;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        // This property is use to enable or disable WhatsApp
        public bool IsWhatsAppEnabled
        {
            // The getter casts the stored value, so the registered default for this property must
            // be a bool. An unset null default would make this unboxing throw.
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set
            {
                // WPF bindings and styles call SetValue directly and skip this setter, so any
                // logic added here would not run for bound values. The same holds for every
                // property wrapper in this class.
                SetValue(IsWhatsAppEnabledProperty, value);
            }
        }

        //This method is use to register license and initialize componet fpr GSTR2BAnnualReconciliation
        public GSTR2BAnnualReconciliation()
        {
            // InitializeComponent runs first so that the named layout root exists before the data
            // context is set on it below.
            InitializeComponent();
            try
            {
                // Any exception from license registration is discarded, so the control is still
                // built and shown whether or not registration succeeds.
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
            // The progress model is created here so that bindings to it have an object before any
            // load starts.
            ProgressPanel = new ProgressControlModel();
            // The data context goes on the layout root and not on the control itself, so bindings
            // a parent places on this control's dependency properties still resolve against the
            // parent's context while the inner XAML binds to this control.
            GSTR2BAnnualReconciliationLayoutRoot.DataContext = this;
        }
        /// <summary>
        /// This holds the master database context for looking up taxpayers. It is set from outside
        /// the control and is null until a caller assigns it.
        /// </summary>
        public EvviTo.Core.MasterContext SearchTaxPayerDBContext
        {
            get
            {
                // Returns null when nothing has been assigned, so callers must check it before
                // querying.
                return (EvviTo.Core.MasterContext)GetValue(SearchTaxPayerDBContextProperty);
            }
            set
            {
                SetValue(SearchTaxPayerDBContextProperty, value);
            }
        }

        //This property is use to get or set the property for Year
        public string FYAutoFill
        {
            // Returns null until a year is bound or set. Code that builds a period from it has to
            // handle that case.
            get { return (string)GetValue(FYAutoFillProperty); }
            set
            {
                SetValue(FYAutoFillProperty, value);
            }
        }

        //This property is use to get or set the property for Year
        public string FYSavedData
        {
            // This year is kept separate from the auto-filled year, so the saved register and the
            // statement can be loaded for different years unless the caller keeps them equal.
            get { return (string)GetValue(FYSavedDataProperty); }
            set
            {
                SetValue(FYSavedDataProperty, value);
            }
        }

        //This property is use to get or set the property for Month
        public string FromMonthAutoFill
        {
            // The month range is stored as strings. Any ordering check between the start and end
            // month has to parse them first.
            get { return (string)GetValue(FromMonthAutoFillProperty); }
            set
            {
                SetValue(FromMonthAutoFillProperty, value);
            }
        }

        //This property is use to get or set the property for Month
        public string ToMonthAutoFill
        {
            get { return (string)GetValue(ToMonthAutoFillProperty); }
            set
            {
                SetValue(ToMonthAutoFillProperty, value);
            }
        }

        //This property is use to get or set the property for Data Source Table For All Section
        public ObservableCollection<AnnualPurchaseRegisterInfo> DataSourceAutoFillB2BA
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillB2BAProperty); }
            set
            {
                SetValue(DataSourceAutoFillB2BAProperty, value);
            }
        }

        //This property is use to get or set the property for Data Source Table For All Section
        public ObservableCollection<AnnualPurchaseRegisterInfo> DataSourceAutoFillCDNR
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillCDNRProperty); }
            set
            {
                SetValue(DataSourceAutoFillCDNRProperty, value);
            }
        }

        //This property is use to get or set the property for Data Source Table For All Section
        public ObservableCollection<AnnualPurchaseRegisterInfo> DataSourceAutoFillCDNRA
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillCDNRAProperty); }
            set
            {
                SetValue(DataSourceAutoFillCDNRAProperty, value);
            }
        }

        //This property is use to get or set the property for Data Source Table For All Section
        public ObservableCollection<AnnualPurchaseRegisterInfo> DataSourceAutoFillImpgSez
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillImpgSezProperty); }
            set
            {
                SetValue(DataSourceAutoFillImpgSezProperty, value);
            }
        }


        //This property is use to get or set the property for Data Source Table For All Section
        public ObservableCollection<AnnualPurchaseRegisterInfo> DataSourcePurchaseReg
        {
            // This is the purchase register side of the comparison. It is compared against each
            // auto-filled section collection above.
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)GetValue(DataSourcePurchaseRegProperty); }
            set
            {
                SetValue(DataSourcePurchaseRegProperty, value);
            }
        }
        //Start - This property is use to group B2B
        // This property is use to hold B2B Exact Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> B2bExactMatch
        {
            // The six B2B groups split the comparison results into exact, partial, probable,
            // mismatch, missing from the purchase register and missing from the statement. A
            // record's side decides its group: a statement record with no register entry goes to
            // "not in purchase register", and the reverse goes to "not in GSTR-2B".
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(B2bExactMatchProperty); }
            set
            {
                SetValue(B2bExactMatchProperty, value);
            }
        }

        // This property is use to hold B2B Partial Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> B2bPartialMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(B2bPartialMatchProperty); }
            set
            {
                SetValue(B2bPartialMatchProperty, value);
            }
        }

        // This property is use to hold B2B Probable Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> B2bProbableMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(B2bProbableMatchProperty); }
            set
            {
                SetValue(B2bProbableMatchProperty, value);
            }
        }

        // This property is use to hold B2B Mismatch record
        public ObservableCollection<AnnualPurchaseRegisterInfo> B2bMismatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(B2bMismatchProperty); }
            set
            {
                SetValue(B2bMismatchProperty, value);
            }
        }

        // This property is use to hold B2B Not in Purchase Register record
        public ObservableCollection<AnnualPurchaseRegisterInfo> B2bNotInPurchaseRegister
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(B2bNotInPurchaseRegisterProperty); }
            set
            {
                SetValue(B2bNotInPurchaseRegisterProperty, value);
            }
        }

        // This property is use to hold B2B Not in GSTR-2B record
        public ObservableCollection<AnnualPurchaseRegisterInfo> B2bNotInGstr2B
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(B2bNotInGstr2BProperty); }
            set
            {
                SetValue(B2bNotInGstr2BProperty, value);
            }
        }
        // Start - This property is use to group B2Ba
        // This property is use to hold B2Ba Exact Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> B2baExactMatch
        {
            // The amendment groups follow the same six-way split as B2B and are kept apart from
            // the original B2B results.
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(B2baExactMatchProperty); }
            set
            {
                SetValue(B2baExactMatchProperty, value);
            }
        }

        // This property is use to hold B2Ba Partial Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> B2baPartialMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(B2baPartialMatchProperty); }
            set
            {
                SetValue(B2baPartialMatchProperty, value);
            }
        }

        // This property is use to hold B2Ba Probable Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> B2baProbableMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(B2baProbableMatchProperty); }
            set
            {
                SetValue(B2baProbableMatchProperty, value);
            }
        }

        // This property is use to hold B2Ba Mismatch record
        public ObservableCollection<AnnualPurchaseRegisterInfo> B2baMismatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(B2baMismatchProperty); }
            set
            {
                SetValue(B2baMismatchProperty, value);
            }
        }

        // This property is use to hold B2Ba Not in Purchase Register record
        public ObservableCollection<AnnualPurchaseRegisterInfo> B2baNotInPurchaseRegister
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(B2baNotInPurchaseRegisterProperty); }
            set
            {
                SetValue(B2baNotInPurchaseRegisterProperty, value);
            }
        }

        // This property is use to hold B2Ba Not in GSTR-2B record
        public ObservableCollection<AnnualPurchaseRegisterInfo> B2baNotInGstr2B
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(B2baNotInGstr2BProperty); }
            set
            {
                SetValue(B2baNotInGstr2BProperty, value);
            }
        }

        // Start - This property is use to group CDNR
        // This property is use to hold CDNR Exact Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> CdnrExactMatch
        {
            // The credit and debit note groups use the same six-way split. Grouping is per
            // section, so a note never shares a collection with the invoices.
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(CdnrExactMatchProperty); }
            set
            {
                SetValue(CdnrExactMatchProperty, value);
            }
        }

        // This property is use to hold CDNR Partial Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> CdnrPartialMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(CdnrPartialMatchProperty); }
            set
            {
                SetValue(CdnrPartialMatchProperty, value);
            }
        }

        // This property is use to hold CDNR Probable Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> CdnrProbableMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(CdnrProbableMatchProperty); }
            set
            {
                SetValue(CdnrProbableMatchProperty, value);
            }
        }

        // This property is use to hold CDNR Mismatch record
        public ObservableCollection<AnnualPurchaseRegisterInfo> CdnrMismatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(CdnrMismatchProperty); }
            set
            {
                SetValue(CdnrMismatchProperty, value);
            }
        }

        // This property is use to hold CDNR Not in Purchase Register record
        public ObservableCollection<AnnualPurchaseRegisterInfo> CdnrNotInPurchaseRegister
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(CdnrNotInPurchaseRegisterProperty); }
            set
            {
                SetValue(CdnrNotInPurchaseRegisterProperty, value);
            }
        }

        // This property is use to hold CDNR Not in GSTR-2B record
        public ObservableCollection<AnnualPurchaseRegisterInfo> CdnrNotInGstr2B
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(CdnrNotInGstr2BProperty); }
            set
            {
                SetValue(CdnrNotInGstr2BProperty, value);
            }
        }
        // Start - This property is use to group CDNRA
        // This property is use to hold CDNRA Exact Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> CdnraExactMatch
        {
            // The amended credit and debit note groups keep the same split and stay apart from the
            // unamended notes.
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(CdnraExactMatchProperty); }
            set
            {
                SetValue(CdnraExactMatchProperty, value);
            }
        }

        // This property is use to hold cdnra Partial Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> CdnraPartialMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(CdnraPartialMatchProperty); }
            set
            {
                SetValue(CdnraPartialMatchProperty, value);
            }
        }

        // This property is use to hold CDNRA Probable Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> CdnraProbableMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(CdnraProbableMatchProperty); }
            set
            {
                SetValue(CdnraProbableMatchProperty, value);
            }
        }

        // This property is use to hold CDNRA Mismatch record
        public ObservableCollection<AnnualPurchaseRegisterInfo> CdnraMismatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(CdnraMismatchProperty); }
            set
            {
                SetValue(CdnraMismatchProperty, value);
            }
        }

        // This property is use to hold CDNRA Not in Purchase Register record
        public ObservableCollection<AnnualPurchaseRegisterInfo> CdnraNotInPurchaseRegister
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(CdnraNotInPurchaseRegisterProperty); }
            set
            {
                SetValue(CdnraNotInPurchaseRegisterProperty, value);
            }
        }

        // This property is use to hold CDNRA Not in GSTR-2B record
        public ObservableCollection<AnnualPurchaseRegisterInfo> CdnraNotInGstr2B
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(CdnraNotInGstr2BProperty); }
            set
            {
                SetValue(CdnraNotInGstr2BProperty, value);
            }
        }
        // Start - This property is use to group IMPG and SEZ
        // This property is use to hold IMPG and SEZ Exact Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> ImpgSezExactMatch
        {
            // The import and SEZ supplies form one set of six groups, so both kinds of supply
            // appear together in each result grid.
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(ImpgSezExactMatchProperty); }
            set
            {
                SetValue(ImpgSezExactMatchProperty, value);
            }
        }

        // This property is use to hold IMPG and SEZ Partial Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> ImpgSezPartialMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(ImpgSezPartialMatchProperty); }
            set
            {
                SetValue(ImpgSezPartialMatchProperty, value);
            }
        }

        // This property is use to hold IMPG and SEZ Probable Match record
        public ObservableCollection<AnnualPurchaseRegisterInfo> ImpgSezProbableMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(ImpgSezProbableMatchProperty); }
            set
            {
                SetValue(ImpgSezProbableMatchProperty, value);
            }
        }

        // This property is use to hold IMPG and SEZ Mismatch record
        public ObservableCollection<AnnualPurchaseRegisterInfo> ImpgSezMismatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(ImpgSezMismatchProperty); }
            set
            {
                SetValue(ImpgSezMismatchProperty, value);
            }
        }

        // This property is use to hold IMPG and SEZ Not in Purchase Register record
        public ObservableCollection<AnnualPurchaseRegisterInfo> ImpgSezNotInPurchaseRegister
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(ImpgSezNotInPurchaseRegisterProperty); }
            set
            {
                SetValue(ImpgSezNotInPurchaseRegisterProperty, value);
            }
        }

        // This property is use to hold IMPG and SEZ Not in GSTR-2B record
        public ObservableCollection<AnnualPurchaseRegisterInfo> ImpgSezNotInGstr2B
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterInfo>)
                    GetValue(ImpgSezNotInGstr2BProperty); }
            set
            {
                SetValue(ImpgSezNotInGstr2BProperty, value);
            }
        }
        /// <summary>
        /// This is the context for the auto-filled statement data. It is a different context type
        /// from the saved purchase register context below, so the two sides are read through
        /// separate connections.
        /// </summary>
        public EvviTo.Core.GSTR2BContext DatabaseContextAutoFill
        {
            get
            {
                // This is null until it is assigned. Each Entity Framework context tracks its own
                // entities, so records from it cannot be attached to the saved data context
                // directly.
                return (EvviTo.Core.GSTR2BContext)GetValue(DatabaseContextAutoFillProperty);
            }
            set
            {
                SetValue(DatabaseContextAutoFillProperty, value);
            }
        }
        /// <summary>
        /// This context holds the saved annual purchase register data. It is set from outside the
        /// control, and ownership and disposal stay with the caller that assigns it.
        /// </summary>
        public EvviTo.Core.AnnualPurchaseRegContext DatabaseContextSavedData
        {
            get
            {
                return (EvviTo.Core.AnnualPurchaseRegContext)GetValue(DatabaseContextSavedDataProperty);
            }
            set
            {
                SetValue(DatabaseContextSavedDataProperty, value);
            }
        }
    }
}
