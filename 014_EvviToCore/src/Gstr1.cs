/*
 * Holds one GSTR1 form as an entity mapped by data annotations to the FormGSTR1 table: scalar
 * header values such as client, GSTIN, filing period and turnover, then many child collections
 * that each hold one kind of row. Every property works the same way. The getter returns a private
 * backing field. The setter stores the new value and calls OnPropertyChanged with the property's
 * name, but only when the value differs from the stored one. OnPropertyChanged passes that name to
 * anyone subscribed to PropertyChanged, so a bound view or tracker hears about each real change
 * once. Changes inside a child collection are reported by the ObservableCollection itself, not by
 * this class.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.Core;

namespace EvviTo.Core {
    [System.ComponentModel.DataAnnotations.Schema.Table("FormGSTR1")]
    public partial class Gstr1 : INotifyPropertyChanged {
        /// <summary>
        /// Holds the primary key. The [Key] attribute on the property marks it as the entity's key
        /// for Entity Framework's data annotations, and B2BInvs below names this property as its
        /// foreign key.
        /// </summary>
        private int _Gstr1Id;
        [Key]
        public int Gstr1Id {
            get { return _Gstr1Id; }
            set {
                // The guard keeps repeated writes of the same value silent. Setting Gstr1Id to 5
                // when it already holds 5 raises nothing, while changing 5 to 6 stores 6 and
                // raises one PropertyChanged. Every setter here stores first and notifies second,
                // so a listener that reads the property inside its handler already sees the new
                // value.
                if ( _Gstr1Id != value ) {
                    _Gstr1Id = value;
                    // The name is passed as a plain string, so renaming the property also means
                    // changing this literal. Otherwise listeners that match by name will never see
                    // the event.
                    OnPropertyChanged("Gstr1Id");
                }
            }
        }

        /// <summary>
        /// A plain int with no attribute here, so a form whose client was never assigned reads as 0
        /// rather than null.
        /// </summary>
        private int _ClientId;
        public int ClientId {
            get { return _ClientId; }
            set {
                if ( _ClientId != value ) {
                    _ClientId = value;
                    OnPropertyChanged("ClientId");
                }
            }
        }

        private string _FormName;
        public string FormName {
            get { return _FormName; }
            set {
                // For strings, != compares contents rather than references. Assigning a different
                // string object with the same text, or null over null, therefore raises no event.
                if ( _FormName != value ) {
                    _FormName = value;
                    OnPropertyChanged("FormName");
                }
            }
        }

        private string _GSTIN;
        /// <summary>
        /// No format or length is checked. Any string, including null, is stored as given and
        /// reported as a change if it differs.
        /// </summary>
        public string GSTIN {
            get { return _GSTIN; }
            set {
                if ( _GSTIN != value ) {
                    _GSTIN = value;
                    OnPropertyChanged("GSTIN");
                }
            }
        }

        private string _FilingPeriod;
        public string FilingPeriod {
            get { return _FilingPeriod; }
            set {
                if ( _FilingPeriod != value ) {
                    _FilingPeriod = value;
                    OnPropertyChanged("FilingPeriod");
                }
            }
        }

        private string _ViewMode;
        public string ViewMode {
            get { return _ViewMode; }
            set {
                if ( _ViewMode != value ) {
                    _ViewMode = value;
                    OnPropertyChanged("ViewMode");
                }
            }
        }

        private double? _GrossTurnOver;
        /// <summary>
        /// DefaultValue is metadata for designers, serializers and other tooling. It does not
        /// initialize the field, so GrossTurnOver still starts as null until something assigns it.
        /// </summary>
        [DefaultValue( 0 )]
        public double? GrossTurnOver {
            get { return _GrossTurnOver; }
            set {
                // Nullable.Equals treats two nulls as equal and null versus 0 as different. So
                // changing null to 0.0 raises an event, while writing null over null does not. Two
                // present values are compared as doubles, so writing 1.5 over 1.5 stays silent.
                if ( !Nullable.Equals( _GrossTurnOver, value ) ) {
                    _GrossTurnOver = value;
                    OnPropertyChanged("GrossTurnOver");
                }
            }
        }

        /// <summary>
        /// Has its own backing field, separate from GrossTurnOver. Nothing in this class derives
        /// one value from the other, so each must be set on its own.
        /// </summary>
        private double? _CurrentGrossTurnOver;
        [DefaultValue( 0 )]
        public double? CurrentGrossTurnOver {
            get { return _CurrentGrossTurnOver; }
            set {
                if ( !Nullable.Equals( _CurrentGrossTurnOver, value ) ) {
                    _CurrentGrossTurnOver = value;
                    OnPropertyChanged("CurrentGrossTurnOver");
                }
            }
        }

        private string _AppVersion;
        public string AppVersion {
            get { return _AppVersion; }
            set {
                if ( _AppVersion != value ) {
                    _AppVersion = value;
                    OnPropertyChanged("AppVersion");
                }
            }
        }

        /// <summary>
        /// A stored string property. It is separate from the GetHashCode method and plays no part
        /// in object hashing.
        /// </summary>
        private string _HashCode;
        public string HashCode {
            get { return _HashCode; }
            set {
                if ( _HashCode != value ) {
                    _HashCode = value;
                    OnPropertyChanged("HashCode");
                }
            }
        }

        private string _AppMode;
        public string AppMode {
            get { return _AppMode; }
            set {
                if ( _AppMode != value ) {
                    _AppMode = value;
                    OnPropertyChanged("AppMode");
                }
            }
        }

        /// <summary>
        /// The field has no initializer, so B2BInvs reads null until a collection is assigned or
        /// loaded. Code that adds invoices must create the collection first if it is null.
        /// </summary>
        private ObservableCollection<B2BInv> _B2BInvs;
        /// <summary>
        /// ForeignKey on this collection names Gstr1Id as the key linking each B2BInv row back to
        /// its parent form. Among the collections here, only this one names its key by attribute.
        /// </summary>
        [ForeignKey( "Gstr1Id" )]
        public virtual ObservableCollection<B2BInv> B2BInvs {
            get { return _B2BInvs; }
            set {
                // This is a reference comparison. Assigning a new collection instance raises
                // PropertyChanged even if it holds the same items. Adding or removing items in the
                // current instance never reaches this setter and is reported only through the
                // collection's own CollectionChanged event.
                if ( _B2BInvs != value ) {
                    _B2BInvs = value;
                    OnPropertyChanged("B2BInvs");
                }
            }
        }

        private ObservableCollection<B2BAInv> _B2BAInvs;
        /// <summary>
        /// Marking navigation collections virtual lets Entity Framework override them in proxy
        /// types for lazy loading and change tracking when proxies are enabled. Removing virtual
        /// from one of them would stop that collection from lazy loading.
        /// </summary>
        public virtual ObservableCollection<B2BAInv> B2BAInvs {
            get { return _B2BAInvs; }
            set {
                if ( _B2BAInvs != value ) {
                    _B2BAInvs = value;
                    OnPropertyChanged("B2BAInvs");
                }
            }
        }

        private ObservableCollection<B2CLInv> _B2CLInvs;
        public virtual ObservableCollection<B2CLInv> B2CLInvs {
            get { return _B2CLInvs; }
            set {
                if ( _B2CLInvs != value ) {
                    _B2CLInvs = value;
                    OnPropertyChanged("B2CLInvs");
                }
            }
        }

        private ObservableCollection<B2CLAInv> _B2CLAInvs;
        public virtual ObservableCollection<B2CLAInv> B2CLAInvs {
            get { return _B2CLAInvs; }
            set {
                if ( _B2CLAInvs != value ) {
                    _B2CLAInvs = value;
                    OnPropertyChanged("B2CLAInvs");
                }
            }
        }

        private ObservableCollection<B2CSInv> _B2CS;
        /// <summary>
        /// B2CS and B2CSA drop the Invs suffix used by the neighbouring properties. The
        /// notification strings use these exact names, so bindings must too.
        /// </summary>
        public virtual ObservableCollection<B2CSInv> B2CS {
            get { return _B2CS; }
            set {
                if ( _B2CS != value ) {
                    _B2CS = value;
                    OnPropertyChanged("B2CS");
                }
            }
        }

        private ObservableCollection<B2CSAInv> _B2CSA;
        public virtual ObservableCollection<B2CSAInv> B2CSA {
            get { return _B2CSA; }
            set {
                if ( _B2CSA != value ) {
                    _B2CSA = value;
                    OnPropertyChanged("B2CSA");
                }
            }
        }

        private ObservableCollection<NilSupply> _Nil;
        /// <summary>
        /// Like every collection here, replacing Nil with a different instance notifies, while
        /// assigning the instance it already holds does nothing.
        /// </summary>
        public virtual ObservableCollection<NilSupply> Nil {
            get { return _Nil; }
            set {
                if ( _Nil != value ) {
                    _Nil = value;
                    OnPropertyChanged("Nil");
                }
            }
        }

        private ObservableCollection<ExportInv> _Export;
        public virtual ObservableCollection<ExportInv> Export {
            get { return _Export; }
            set {
                if ( _Export != value ) {
                    _Export = value;
                    OnPropertyChanged("Export");
                }
            }
        }

        private ObservableCollection<ExportInvAmedment> _ExportAmedment;
        public virtual ObservableCollection<ExportInvAmedment> ExportAmedment {
            get { return _ExportAmedment; }
            set {
                if ( _ExportAmedment != value ) {
                    _ExportAmedment = value;
                    OnPropertyChanged("ExportAmedment");
                }
            }
        }

        private ObservableCollection<TaxLiability> _TaxLiabilities;
        public virtual ObservableCollection<TaxLiability> TaxLiabilities {
            get { return _TaxLiabilities; }
            set {
                if ( _TaxLiabilities != value ) {
                    _TaxLiabilities = value;
                    OnPropertyChanged("TaxLiabilities");
                }
            }
        }

        private ObservableCollection<TaxLiabilityAmedment> _TaxLiabilitiesAmedment;
        public virtual ObservableCollection<TaxLiabilityAmedment> TaxLiabilitiesAmedment {
            get { return _TaxLiabilitiesAmedment; }
            set {
                if ( _TaxLiabilitiesAmedment != value ) {
                    _TaxLiabilitiesAmedment = value;
                    OnPropertyChanged("TaxLiabilitiesAmedment");
                }
            }
        }

        private ObservableCollection<TaxPaid> _taxPaid;
        /// <summary>
        /// taxPaid and taxPaidAmedment start in lowercase. Reflection-based property lookup by name
        /// is case-sensitive by default, so bindings and the notification string must keep this
        /// exact casing.
        /// </summary>
        public virtual ObservableCollection<TaxPaid> taxPaid {
            get { return _taxPaid; }
            set {
                if ( _taxPaid != value ) {
                    _taxPaid = value;
                    OnPropertyChanged("taxPaid");
                }
            }
        }

        private ObservableCollection<TaxPaidAmedment> _taxPaidAmedment;
        public virtual ObservableCollection<TaxPaidAmedment> taxPaidAmedment {
            get { return _taxPaidAmedment; }
            set {
                if ( _taxPaidAmedment != value ) {
                    _taxPaidAmedment = value;
                    OnPropertyChanged("taxPaidAmedment");
                }
            }
        }

        private ObservableCollection<HsnSummary> _HsnSac;
        public virtual ObservableCollection<HsnSummary> HsnSac {
            get { return _HsnSac; }
            set {
                if ( _HsnSac != value ) {
                    _HsnSac = value;
                    OnPropertyChanged("HsnSac");
                }
            }
        }

        private ObservableCollection<HsnB2BSummaryDetail> _HsnB2BSummary;
        public virtual ObservableCollection<HsnB2BSummaryDetail> HsnB2BSummary {
            get { return _HsnB2BSummary; }
            set {
                if ( _HsnB2BSummary != value ) {
                    _HsnB2BSummary = value;
                    OnPropertyChanged("HsnB2BSummary");
                }
            }
        }


        private ObservableCollection<HsnB2CSummaryDetail> _HsnB2CSummary;
        public virtual ObservableCollection<HsnB2CSummaryDetail> HsnB2CSummary {
            get { return _HsnB2CSummary; }
            set {
                if ( _HsnB2CSummary != value ) {
                    _HsnB2CSummary = value;
                    OnPropertyChanged("HsnB2CSummary");
                }
            }
        }


        private ObservableCollection<CreditDebitRegistredDealer> _CreditDebitsRegDealer;
        /// <summary>
        /// Registered and unregistered credit/debit notes each have their own amendment collection.
        /// The four lists are independent, and nothing in this class copies or reconciles rows
        /// between an original list and its amendment list.
        /// </summary>
        public virtual ObservableCollection<CreditDebitRegistredDealer> CreditDebitsRegDealer {
            get { return _CreditDebitsRegDealer; }
            set {
                if ( _CreditDebitsRegDealer != value ) {
                    _CreditDebitsRegDealer = value;
                    OnPropertyChanged("CreditDebitsRegDealer");
                }
            }
        }

        private ObservableCollection<CreditDebitRegistredDealerAmendment> _CreditDebitsRegDealerAmedment;
        public virtual ObservableCollection<CreditDebitRegistredDealerAmendment> CreditDebitsRegDealerAmedment {
            get { return _CreditDebitsRegDealerAmedment; }
            set {
                if ( _CreditDebitsRegDealerAmedment != value ) {
                    _CreditDebitsRegDealerAmedment = value;
                    OnPropertyChanged("CreditDebitsRegDealerAmedment");
                }
            }
        }

        private ObservableCollection<CreditDebitUnRegistredDealer> _CreditDebitsUnRegDealer;
        public virtual ObservableCollection<CreditDebitUnRegistredDealer> CreditDebitsUnRegDealer {
            get { return _CreditDebitsUnRegDealer; }
            set {
                if ( _CreditDebitsUnRegDealer != value ) {
                    _CreditDebitsUnRegDealer = value;
                    OnPropertyChanged("CreditDebitsUnRegDealer");
                }
            }
        }
        private ObservableCollection<CreditDebitUnRegistredDealerAmedment> _CreditDebitsUnRegDealerAmedment;
        public virtual ObservableCollection<CreditDebitUnRegistredDealerAmedment> CreditDebitsUnRegDealerAmedment {
            get { return _CreditDebitsUnRegDealerAmedment; }
            set {
                if ( _CreditDebitsUnRegDealerAmedment != value ) {
                    _CreditDebitsUnRegDealerAmedment = value;
                    OnPropertyChanged("CreditDebitsUnRegDealerAmedment");
                }
            }
        }
        private ObservableCollection<DocumentIssued> _DocIssued;
        /// <summary>
        /// DocIssued follows the same replace-and-notify rule. Its element type differs from the
        /// invoice collections, but the setter logic is identical.
        /// </summary>
        public virtual ObservableCollection<DocumentIssued> DocIssued {
            get { return _DocIssued; }
            set {
                if ( _DocIssued != value ) {
                    _DocIssued = value;
                    OnPropertyChanged("DocIssued");
                }
            }
        }
        private ObservableCollection<GSTR1ADeclarationDetails> _Gstr1ADeclaration;
        public virtual ObservableCollection<GSTR1ADeclarationDetails> Gstr1ADeclaration {
            get { return _Gstr1ADeclaration; }
            set {
                if ( _Gstr1ADeclaration != value ) {
                    _Gstr1ADeclaration = value;
                    OnPropertyChanged("Gstr1ADeclaration");
                }
            }
        }


        private ObservableCollection<DBSupEcoSec9Of5Detail> _SupEcoSec9Of5Detail;
        /// <summary>
        /// The Sec9Of5 and Sec52 collections and their A variants are four separate lists with
        /// distinct element types, not filtered views of one another. Setting one never changes or
        /// notifies for the others.
        /// </summary>
        public virtual ObservableCollection<DBSupEcoSec9Of5Detail> SupEcoSec9Of5Detail {
            get { return _SupEcoSec9Of5Detail; }
            set {
                if ( _SupEcoSec9Of5Detail != value ) {
                    _SupEcoSec9Of5Detail = value;
                    OnPropertyChanged("SupEcoSec9Of5Detail");
                }
            }
        }

        private ObservableCollection<DBSupEcoSec52Detail> _SupEcoSec52Detail;
        public virtual ObservableCollection<DBSupEcoSec52Detail> SupEcoSec52Detail {
            get { return _SupEcoSec52Detail; }
            set {
                if ( _SupEcoSec52Detail != value ) {
                    _SupEcoSec52Detail = value;
                    OnPropertyChanged("SupEcoSec52Detail");
                }
            }
        }

        private ObservableCollection<DBSupEcoASec9Of5Detail> _SupEcoASec9Of5Detail;
        public virtual ObservableCollection<DBSupEcoASec9Of5Detail> SupEcoASec9Of5Detail {
            get { return _SupEcoASec9Of5Detail; }
            set {
                if ( _SupEcoASec9Of5Detail != value ) {
                    _SupEcoASec9Of5Detail = value;
                    OnPropertyChanged("SupEcoASec9Of5Detail");
                }
            }
        }

        private ObservableCollection<DBSupEcoASec52Detail> _SupEcoASec52Detail;
        public virtual ObservableCollection<DBSupEcoASec52Detail> SupEcoASec52Detail {
            get { return _SupEcoASec52Detail; }
            set {
                if ( _SupEcoASec52Detail != value ) {
                    _SupEcoASec52Detail = value;
                    OnPropertyChanged("SupEcoASec52Detail");
                }
            }
        }

        private ObservableCollection<DBEcomB2bDetail> _EcomB2bDetail;
        /// <summary>
        /// The e-commerce collections come in pairs of original and A-suffixed lists, each with its
        /// own field, element type and notification name. A change to one list raises an event only
        /// under that list's own name.
        /// </summary>
        public virtual ObservableCollection<DBEcomB2bDetail> EcomB2bDetail {
            get { return _EcomB2bDetail; }
            set {
                if ( _EcomB2bDetail != value ) {
                    _EcomB2bDetail = value;
                    OnPropertyChanged("EcomB2bDetail");
                }
            }
        }

        private ObservableCollection<DBEcomB2cDetail> _EcomB2cDetail;
        public virtual ObservableCollection<DBEcomB2cDetail> EcomB2cDetail {
            get { return _EcomB2cDetail; }
            set {
                if ( _EcomB2cDetail != value ) {
                    _EcomB2cDetail = value;
                    OnPropertyChanged("EcomB2cDetail");
                }
            }
        }


        private ObservableCollection<DBEcomUrpToBDetail> _EcomUrpToBDetail;
        public virtual ObservableCollection<DBEcomUrpToBDetail> EcomUrpToBDetail {
            get { return _EcomUrpToBDetail; }
            set {
                if ( _EcomUrpToBDetail != value ) {
                    _EcomUrpToBDetail = value;
                    OnPropertyChanged("EcomUrpToBDetail");
                }
            }
        }

        private ObservableCollection<DBEcomUrpToCDetail> _EcomUrpToCDetail;
        public virtual ObservableCollection<DBEcomUrpToCDetail> EcomUrpToCDetail {
            get { return _EcomUrpToCDetail; }
            set {
                if ( _EcomUrpToCDetail != value ) {
                    _EcomUrpToCDetail = value;
                    OnPropertyChanged("EcomUrpToCDetail");
                }
            }
        }

        private ObservableCollection<DBEcomB2baDetail> _EcomB2baDetail;
        public virtual ObservableCollection<DBEcomB2baDetail> EcomB2baDetail {
            get { return _EcomB2baDetail; }
            set {
                if ( _EcomB2baDetail != value ) {
                    _EcomB2baDetail = value;
                    OnPropertyChanged("EcomB2baDetail");
                }
            }
        }

        private ObservableCollection<DBEcomB2caDetail> _EcomB2caDetail;
        public virtual ObservableCollection<DBEcomB2caDetail> EcomB2caDetail {
            get { return _EcomB2caDetail; }
            set {
                if ( _EcomB2caDetail != value ) {
                    _EcomB2caDetail = value;
                    OnPropertyChanged("EcomB2caDetail");
                }
            }
        }

        private ObservableCollection<DBEcomUrpToBaDetail> _EcomUrpToBaDetail;
        public virtual ObservableCollection<DBEcomUrpToBaDetail> EcomUrpToBaDetail {
            get { return _EcomUrpToBaDetail; }
            set {
                if ( _EcomUrpToBaDetail != value ) {
                    _EcomUrpToBaDetail = value;
                    OnPropertyChanged("EcomUrpToBaDetail");
                }
            }
        }

        private ObservableCollection<DBEcomUrpToCaDetail> _EcomUrpToCaDetail;

        /// <summary>
        /// Same pattern as the other collections, spread over more lines. Its notification string
        /// matches the property name exactly, as every setter's string must.
        /// </summary>
        public virtual ObservableCollection<DBEcomUrpToCaDetail> EcomUrpToCaDetail {
            get {
                return _EcomUrpToCaDetail;
            }
            set {
                if ( _EcomUrpToCaDetail != value ) {
                    _EcomUrpToCaDetail = value;
                    OnPropertyChanged( "EcomUrpToCaDetail" );
                }
            }
        }

        /// <summary>
        /// The field: target applies NonSerialized to the event's backing delegate field.
        /// Formatters that honour the attribute then skip the subscriber list instead of trying to
        /// serialize listeners along with the form data.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public and virtual, so any caller can raise a notification for any name, even for a
        /// property that did not change, and a derived type can override it. Every setter above
        /// routes through this method with its own property name.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName) {
            // The delegate is copied to a local first. A subscriber removed on another thread
            // between the null check and the call then cannot turn the invocation into a
            // NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            // With no subscribers the event field is null and nothing is invoked, so setters still
            // store values normally before anything has subscribed.
            if ( handler != null ) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }

}
