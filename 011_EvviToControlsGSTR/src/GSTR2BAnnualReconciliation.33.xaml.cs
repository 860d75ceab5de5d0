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
        /// WPF bindings and XAML read and write this value through GetValue/SetValue directly and
        /// skip this wrapper, so logic added to the getter or setter would not run for bound
        /// updates.
        /// </summary>
        public bool IsWhatsAppEnabled
        {
            get { return (bool)GetValue(IsWhatsAppEnabledProperty); }
            set { SetValue(IsWhatsAppEnabledProperty, value); }
        }
        /// <summary>
        /// A single static logger for this type, shared by every instance of the screen.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(GSTR2BAnnualReconciliation));
        /// <summary>
        /// Defaults to false, so this is false until someone explicitly sets it.
        /// </summary>
        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(false));
        public MasterContext SearchTaxPayerDBContext
        {
            get { return (MasterContext)GetValue(SearchTaxPayerDBContextProperty); }
            set { SetValue(SearchTaxPayerDBContextProperty, value); }
        }
        /// <summary>
        /// Defaults to null, so code reading SearchTaxPayerDBContext must handle the case where no
        /// context has been supplied yet.
        /// </summary>
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty = DependencyProperty.Register("SearchTaxPayerDBContext", typeof(MasterContext), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(null));
        #endregion

        #region Autofill Purchase Register and DataGrid fields
        public string FYAutoFill
        {
            get { return (string)GetValue(FYAutoFillProperty); }
            set { SetValue(FYAutoFillProperty, value); }
        }
        /// <summary>
        /// The registered name must stay "FYAutoFill" to match the wrapper, because XAML bindings
        /// look the property up by this string.
        /// </summary>
        public static readonly DependencyProperty FYAutoFillProperty = DependencyProperty.Register("FYAutoFill", typeof(string), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(string.Empty));
        public string FYSavedData
        {
            get { return (string)GetValue(FYSavedDataProperty); }
            set { SetValue(FYSavedDataProperty, value); }
        }
        /// <summary>
        /// Defaults to an empty string rather than null, so an unset year reads as "" and callers
        /// should test for empty, not null.
        /// </summary>
        public static readonly DependencyProperty FYSavedDataProperty = DependencyProperty.Register("FYSavedData", typeof(string), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(string.Empty));
        public string FromMonthAutoFill
        {
            get { return (string)GetValue(FromMonthAutoFillProperty); }
            set { SetValue(FromMonthAutoFillProperty, value); }
        }
        /// <summary>
        /// Like the other period fields, this defaults to an empty string until a month is chosen.
        /// </summary>
        public static readonly DependencyProperty FromMonthAutoFillProperty = DependencyProperty.Register("FromMonthAutoFill", typeof(string), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(string.Empty));
        public string ToMonthAutoFill
        {
            get { return (string)GetValue(ToMonthAutoFillProperty); }
            set { SetValue(ToMonthAutoFillProperty, value); }
        }
        public static readonly DependencyProperty ToMonthAutoFillProperty = DependencyProperty.Register("ToMonthAutoFill", typeof(string), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(string.Empty));
       
        
        #region Datagrid Autofill
        /// <summary>
        /// The grid sources below all use an empty PropertyMetadata, so their default is null, not
        /// an empty collection, and consumers must null-check before enumerating. Because the
        /// default is null, instances never share one mutable collection through the default value.
        /// </summary>
        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillB2B
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillB2BProperty); }
            set { SetValue(DataSourceAutoFillB2BProperty, value); }
        }
        public static readonly DependencyProperty DataSourceAutoFillB2BProperty = DependencyProperty.Register("DataSourceAutoFillB2B", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillB2BA
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillB2BAProperty); }
            set { SetValue(DataSourceAutoFillB2BAProperty, value); }
        }
        public static readonly DependencyProperty DataSourceAutoFillB2BAProperty = DependencyProperty.Register("DataSourceAutoFillB2BA", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillCDNR
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillCDNRProperty); }
            set { SetValue(DataSourceAutoFillCDNRProperty, value); }
        }
        public static readonly DependencyProperty DataSourceAutoFillCDNRProperty = DependencyProperty.Register("DataSourceAutoFillCDNR", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillCDNRA
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillCDNRAProperty); }
            set { SetValue(DataSourceAutoFillCDNRAProperty, value); }
        }
        public static readonly DependencyProperty DataSourceAutoFillCDNRAProperty = DependencyProperty.Register("DataSourceAutoFillCDNRA", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourceAutoFillImpgSez
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourceAutoFillImpgSezProperty); }
            set { SetValue(DataSourceAutoFillImpgSezProperty, value); }
        }
        public static readonly DependencyProperty DataSourceAutoFillImpgSezProperty = DependencyProperty.Register("DataSourceAutoFillImpgSez", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        /// <summary>
        /// This is the purchase-register source that the per-type portal sets (B2B, B2BA, CDNR,
        /// CDNRA, ImpgSez) are compared against to fill the match categories below.
        /// </summary>
        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> DataSourcePurchaseReg
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(DataSourcePurchaseRegProperty); }
            set { SetValue(DataSourcePurchaseRegProperty, value); }
        }
        public static readonly DependencyProperty DataSourcePurchaseRegProperty = DependencyProperty.Register("DataSourcePurchaseReg", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        #endregion

        #region Reconcilliation grid
        /// <summary>
        /// Each invoice type has Exact, Partial and Probable match sets, a Mismatch property,
        /// NotInPurchaseRegister and NotInGstr2B. Any new type should follow the same naming so
        /// XAML bindings stay predictable.
        /// </summary>
        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bExactMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bExactMatchProperty); }
            set { SetValue(B2bExactMatchProperty, value); }
        }
        public static readonly DependencyProperty B2bExactMatchProperty = DependencyProperty.Register("B2bExactMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bPartialMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bPartialMatchProperty); }
            set { SetValue(B2bPartialMatchProperty, value); }
        }
        public static readonly DependencyProperty B2bPartialMatchProperty = DependencyProperty.Register("B2bPartialMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bProbableMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bProbableMatchProperty); }
            set { SetValue(B2bProbableMatchProperty, value); }
        }
        public static readonly DependencyProperty B2bProbableMatchProperty = DependencyProperty.Register("B2bProbableMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        /// <summary>
        /// This property has no CLR wrapper and is registered as "B2bMismatchhMatch" with the
        /// doubled letter, so it can only be reached through GetValue/SetValue on
        /// B2bMismatchProperty or by binding to that exact registered name. If the string is
        /// renamed, existing bindings must be renamed with it.
        /// </summary>
        public static readonly DependencyProperty B2bMismatchProperty = DependencyProperty.Register("B2bMismatchhMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bNotInPurchaseRegister
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bNotInPurchaseRegisterProperty); }
            set { SetValue(B2bNotInPurchaseRegisterProperty, value); }
        }
        public static readonly DependencyProperty B2bNotInPurchaseRegisterProperty = DependencyProperty.Register("B2bNotInPurchaseRegister", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2bNotInGstr2B
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2bNotInGstr2BProperty); }
            set { SetValue(B2bNotInGstr2BProperty, value); }
        }
        public static readonly DependencyProperty B2bNotInGstr2BProperty = DependencyProperty.Register("B2bNotInGstr2B", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baExactMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baExactMatchProperty); }
            set { SetValue(B2baExactMatchProperty, value); }
        }
        public static readonly DependencyProperty B2baExactMatchProperty = DependencyProperty.Register("B2baExactMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baPartialMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baPartialMatchProperty); }
            set { SetValue(B2baPartialMatchProperty, value); }
        }
        public static readonly DependencyProperty B2baPartialMatchProperty = DependencyProperty.Register("B2baPartialMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baProbableMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baProbableMatchProperty); }
            set { SetValue(B2baProbableMatchProperty, value); }
        }
        public static readonly DependencyProperty B2baProbableMatchProperty = DependencyProperty.Register("B2baProbableMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        /// <summary>
        /// As with the B2B mismatch field, this has no wrapper, and XAML must bind to the
        /// registered name "B2baMismatchhMatch" exactly.
        /// </summary>
        public static readonly DependencyProperty B2baMismatchProperty = DependencyProperty.Register("B2baMismatchhMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baNotInPurchaseRegister
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baNotInPurchaseRegisterProperty); }
            set { SetValue(B2baNotInPurchaseRegisterProperty, value); }
        }
        public static readonly DependencyProperty B2baNotInPurchaseRegisterProperty = DependencyProperty.Register("B2baNotInPurchaseRegister", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> B2baNotInGstr2B
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(B2baNotInGstr2BProperty); }
            set { SetValue(B2baNotInGstr2BProperty, value); }
        }
        public static readonly DependencyProperty B2baNotInGstr2BProperty = DependencyProperty.Register("B2baNotInGstr2B", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrExactMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrExactMatchProperty); }
            set { SetValue(CdnrExactMatchProperty, value); }
        }
        public static readonly DependencyProperty CdnrExactMatchProperty = DependencyProperty.Register("CdnrExactMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrPartialMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrPartialMatchProperty); }
            set { SetValue(CdnrPartialMatchProperty, value); }
        }
        public static readonly DependencyProperty CdnrPartialMatchProperty = DependencyProperty.Register("CdnrPartialMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrProbableMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrProbableMatchProperty); }
            set { SetValue(CdnrProbableMatchProperty, value); }
        }
        public static readonly DependencyProperty CdnrProbableMatchProperty = DependencyProperty.Register("CdnrProbableMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        /// <summary>
        /// This has no CLR wrapper, and it is registered as "CdnrMismatchhMatch". Bindings must use
        /// that exact string.
        /// </summary>
        public static readonly DependencyProperty CdnrMismatchProperty = DependencyProperty.Register("CdnrMismatchhMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrNotInPurchaseRegister
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrNotInPurchaseRegisterProperty); }
            set { SetValue(CdnrNotInPurchaseRegisterProperty, value); }
        }
        public static readonly DependencyProperty CdnrNotInPurchaseRegisterProperty = DependencyProperty.Register("CdnrNotInPurchaseRegister", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnrNotInGstr2B
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnrNotInGstr2BProperty); }
            set { SetValue(CdnrNotInGstr2BProperty, value); }
        }
        public static readonly DependencyProperty CdnrNotInGstr2BProperty = DependencyProperty.Register("CdnrNotInGstr2B", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraExactMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraExactMatchProperty); }
            set { SetValue(CdnraExactMatchProperty, value); }
        }
        public static readonly DependencyProperty CdnraExactMatchProperty = DependencyProperty.Register("CdnraExactMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraPartialMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraPartialMatchProperty); }
            set { SetValue(CdnraPartialMatchProperty, value); }
        }
        public static readonly DependencyProperty CdnraPartialMatchProperty = DependencyProperty.Register("CdnraPartialMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraProbableMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraProbableMatchProperty); }
            set { SetValue(CdnraProbableMatchProperty, value); }
        }
        public static readonly DependencyProperty CdnraProbableMatchProperty = DependencyProperty.Register("CdnraProbableMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        /// <summary>
        /// This has no CLR wrapper, and it is registered as "CdnraMismatchhMatch". Bindings must
        /// use that exact string.
        /// </summary>
        public static readonly DependencyProperty CdnraMismatchProperty = DependencyProperty.Register("CdnraMismatchhMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraNotInPurchaseRegister
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraNotInPurchaseRegisterProperty); }
            set { SetValue(CdnraNotInPurchaseRegisterProperty, value); }
        }
        public static readonly DependencyProperty CdnraNotInPurchaseRegisterProperty = DependencyProperty.Register("CdnraNotInPurchaseRegister", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> CdnraNotInGstr2B
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(CdnraNotInGstr2BProperty); }
            set { SetValue(CdnraNotInGstr2BProperty, value); }
        }
        public static readonly DependencyProperty CdnraNotInGstr2BProperty = DependencyProperty.Register("CdnraNotInGstr2B", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> ImpgSezExactMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(ImpgSezExactMatchProperty); }
            set { SetValue(ImpgSezExactMatchProperty, value); }
        }
        public static readonly DependencyProperty ImpgSezExactMatchProperty = DependencyProperty.Register("ImpgSezExactMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> ImpgSezPartialMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(ImpgSezPartialMatchProperty); }
            set { SetValue(ImpgSezPartialMatchProperty, value); }
        }
        public static readonly DependencyProperty ImpgSezPartialMatchProperty = DependencyProperty.Register("ImpgSezPartialMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> ImpgSezProbableMatch
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(ImpgSezProbableMatchProperty); }
            set { SetValue(ImpgSezProbableMatchProperty, value); }
        }
        public static readonly DependencyProperty ImpgSezProbableMatchProperty = DependencyProperty.Register("ImpgSezProbableMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        /// <summary>
        /// This has no CLR wrapper, and it is registered as "ImpgSezMismatchhMatch". Bindings must
        /// use that exact string.
        /// </summary>
        public static readonly DependencyProperty ImpgSezMismatchProperty = DependencyProperty.Register("ImpgSezMismatchhMatch", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> ImpgSezNotInPurchaseRegister
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(ImpgSezNotInPurchaseRegisterProperty); }
            set { SetValue(ImpgSezNotInPurchaseRegisterProperty, value); }
        }
        public static readonly DependencyProperty ImpgSezNotInPurchaseRegisterProperty = DependencyProperty.Register("ImpgSezNotInPurchaseRegister", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> ImpgSezNotInGstr2B
        {
            get { return (ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>)GetValue(ImpgSezNotInGstr2BProperty); }
            set { SetValue(ImpgSezNotInGstr2BProperty, value); }
        }
        public static readonly DependencyProperty ImpgSezNotInGstr2BProperty = DependencyProperty.Register("ImpgSezNotInGstr2B", typeof(ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        #endregion

        #region Database Context
        /// <summary>
        /// This context supplies the portal-side data and defaults to null until it is assigned.
        /// Code that queries through it must run only after it is set.
        /// </summary>
        public GSTR2BContext DatabaseContextAutoFill
        {
            get { return (GSTR2BContext)GetValue(DatabaseContextAutoFillProperty); }
            set { SetValue(DatabaseContextAutoFillProperty, value); }
        }
        public static readonly DependencyProperty DatabaseContextAutoFillProperty = DependencyProperty.Register("DatabaseContextAutoFill", typeof(GSTR2BContext), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        /// <summary>
        /// This context holds the saved purchase-register data and also defaults to null until it
        /// is assigned.
        /// </summary>
        public AnnualPurchaseRegContext DatabaseContextSavedData
        {
            get { return (AnnualPurchaseRegContext)GetValue(DatabaseContextSavedDataProperty); }
            set { SetValue(DatabaseContextSavedDataProperty, value); }
        }
        public static readonly DependencyProperty DatabaseContextSavedDataProperty = DependencyProperty.Register("DatabaseContextSavedData", typeof(AnnualPurchaseRegContext), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        #endregion
        #region ReconciliationSummary
        /// <summary>
        /// There is one summary collection per invoice type, each defaulting to null. The summaries
        /// match the five grid-source groups above, so adding a type means adding a source, its
        /// match sets and a summary.
        /// </summary>
        public ObservableCollection<ReconciliationSmryModel> B2bReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(B2bReconciliationSummaryProperty); }
            set { SetValue(B2bReconciliationSummaryProperty, value); }
        }
        public static readonly DependencyProperty B2bReconciliationSummaryProperty = DependencyProperty.Register("B2bReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<ReconciliationSmryModel> B2baReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(B2baReconciliationSummaryProperty); }
            set { SetValue(B2baReconciliationSummaryProperty, value); }
        }
        public static readonly DependencyProperty B2baReconciliationSummaryProperty = DependencyProperty.Register("B2baReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<ReconciliationSmryModel> CdnrReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(CdnrReconciliationSummaryProperty); }
            set { SetValue(CdnrReconciliationSummaryProperty, value); }
        }
        public static readonly DependencyProperty CdnrReconciliationSummaryProperty = DependencyProperty.Register("CdnrReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<ReconciliationSmryModel> CdnraReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(CdnraReconciliationSummaryProperty); }
            set { SetValue(CdnraReconciliationSummaryProperty, value); }
        }
        public static readonly DependencyProperty CdnraReconciliationSummaryProperty = DependencyProperty.Register("CdnraReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());

        public ObservableCollection<ReconciliationSmryModel> ImpgSezReconciliationSummary
        {
            get { return (ObservableCollection<ReconciliationSmryModel>)GetValue(ImpgSezReconciliationSummaryProperty); }
            set { SetValue(ImpgSezReconciliationSummaryProperty, value); }
        }
        public static readonly DependencyProperty ImpgSezReconciliationSummaryProperty = DependencyProperty.Register("ImpgSezReconciliationSummary", typeof(ObservableCollection<ReconciliationSmryModel>), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata());
        #endregion
        #endregion
        #region Version
        /// <summary>
        /// Defaults to false until it is set from the licence details.
        /// </summary>
        public bool LicenseVersion
        {
            get { return (bool)GetValue(LicenseVersionProperty); }
            set { SetValue(LicenseVersionProperty, value); }
        }
        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(false));
        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }
        /// <summary>
        /// LicenseYearCallBack comes from the static import of LicenseInfo. WPF invokes it only
        /// when the effective value changes, so assigning the same year again does not re-run it.
        /// Because the default is null, the first non-null assignment always triggers it.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register("LicenseYear", typeof(string), typeof(GSTR2BAnnualReconciliation), new PropertyMetadata(null, new PropertyChangedCallback(LicenseYearCallBack)));
        #endregion
    }
}
