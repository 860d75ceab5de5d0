/*
 * Holds one GSTR4 return: a header with client, GSTIN, filing period, view mode and two turnover
 * figures, plus one child collection per section of rows, and a nested B2BInv row type stored in
 * its own table. Both types follow the same setter pattern. Each setter compares the incoming
 * value with its backing field, returns at once when they match, and otherwise stores the value
 * and raises a notification through OnPropertyChanged with the property's exact name. The
 * data-annotation attributes tell a mapper that honours them which table, key and link column to
 * use, and which properties to leave out of storage. No state is shared between instances, and
 * setters may be called in any order.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace EvviTo.Core
{

    [Table("FormGstr4")]
    public partial class Gstr4 : INotifyPropertyChanged
    {
        #region Private variables
        // ReSharper disable once InconsistentNaming
        private int _Gstr4Id;
        // ReSharper disable once InconsistentNaming
        private int _ClientId;
        // ReSharper disable once InconsistentNaming
        private string _GSTIN;
        // ReSharper disable once InconsistentNaming
        private string _FilingPeriod;
        // ReSharper disable once InconsistentNaming
        private string _ViewMode;
        // ReSharper disable once InconsistentNaming
        private double? _GrossTurnOver;
        // ReSharper disable once InconsistentNaming
        private double? _CurrentGrossTurnOver;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<B2BInv> _B2BInvs;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<B2BAInv> _B2BAInvs;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<B2BUr> _B2BUrs;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<B2BUrA> _B2BUrAs;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<ImportService> _ImportServices;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<ImportServiceAmedment> _ImportServiceAmedments;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<CreditDebit> _CreditDebits;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<CreditDebitAmedment> _CreditDebitAmedments;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<CDNur> _CreditDebitsUnregister;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<CDNurA> _CDNURA;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<TXOS> _TaxOnOutwardSupply;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<TXOSA> _TaxOnOutwardSupplyAmedment;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<AdvTaxPaid> _AdvTaxPaidForReverseCharge;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<AdvTaxPaidAmedment> _AdvTaxPaidForReverseChargeAmedment;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<AdvTaxAdj> _AdvanceAdjusted;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<AdvTaxAdjAmedment> _AdvanceAdjustedAmedment;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<TDS> _TDS;
        // ReSharper disable once InconsistentNaming
        private ObservableCollection<ITCCashBalanceDetails> _ItcCashBalDetails;
        #endregion
        /// <summary>
        /// Primary key of the header row. Child rows such as B2BInv carry the same number in their
        /// own Gstr4Id to point back here.
        /// </summary>
        [Key]
        public int Gstr4Id
        {
            get { return _Gstr4Id; }
            set
            {
                // Plain value comparison on int. Writing back the current id, for example 5 over
                // 5, raises nothing, so bound views are not refreshed for no-op assignments.
                if (_Gstr4Id == value)
                {
                    return;
                }

                _Gstr4Id = value;
                OnPropertyChanged("Gstr4Id");
            }
        }

        /// <summary>
        /// Same compare, store, notify pattern as Gstr4Id. The comparison uses the int value, so
        /// only a real change in the client number reaches subscribers.
        /// </summary>
        public int ClientId
        {
            get { return _ClientId; }
            set
            {
                if (_ClientId == value)
                {
                    return;
                }

                _ClientId = value;
                OnPropertyChanged("ClientId");
            }
        }

        /// <summary>
        /// GSTIN is compared ordinally, so a change in letter case alone counts as a change.
        /// Writing "ab12" over "AB12" stores the new text and raises "GSTIN".
        /// </summary>
        public string GSTIN
        {
            get { return _GSTIN; }
            set
            {
                // string.Equals with Ordinal treats two nulls as equal but null and an empty
                // string as different. Clearing a null field to "" therefore still raises a
                // notification.
                if (string.Equals(_GSTIN, value, StringComparison.Ordinal))
                {
                    return;
                }

                _GSTIN = value;
                OnPropertyChanged("GSTIN");
            }
        }

        /// <summary>
        /// Free-form period text. It is compared ordinally like GSTIN, and nothing here checks its
        /// format before storing it.
        /// </summary>
        public string FilingPeriod
        {
            get { return _FilingPeriod; }
            set
            {
                if (string.Equals(_FilingPeriod, value, StringComparison.Ordinal))
                {
                    return;
                }

                _FilingPeriod = value;
                OnPropertyChanged("FilingPeriod");
            }
        }

        /// <summary>
        /// Stored and compared like the other strings. Nothing in this class reads ViewMode, so its
        /// meaning comes entirely from callers.
        /// </summary>
        public string ViewMode
        {
            get { return _ViewMode; }
            set
            {
                if (string.Equals(_ViewMode, value, StringComparison.Ordinal))
                {
                    return;
                }

                _ViewMode = value;
                OnPropertyChanged("ViewMode");
            }
        }

        /// <summary>
        /// DefaultValue is metadata for designers and serializers only; it does not assign
        /// anything. The backing field still starts as null until a value is set.
        /// </summary>
        [DefaultValue(0)]
        public double? GrossTurnOver
        {
            get { return _GrossTurnOver; }
            set
            {
                // Nullable.Equals treats null and 0 as different. Setting 0 on a fresh instance
                // moves the field from null to 0 and raises "GrossTurnOver" even though the
                // attribute names 0 as the default.
                if (Nullable.Equals(_GrossTurnOver, value))
                {
                    return;
                }

                _GrossTurnOver = value;
                OnPropertyChanged("GrossTurnOver");
            }
        }

        /// <summary>
        /// Same null-aware comparison as GrossTurnOver, kept in a separate field so the two
        /// turnover figures change and notify independently.
        /// </summary>
        [DefaultValue(0)]
        public double? CurrentGrossTurnOver
        {
            get { return _CurrentGrossTurnOver; }
            set
            {
                if (Nullable.Equals(_CurrentGrossTurnOver, value))
                {
                    return;
                }

                _CurrentGrossTurnOver = value;
                OnPropertyChanged("CurrentGrossTurnOver");
            }
        }

        /// <summary>
        /// ForeignKey names Gstr4Id as the column that ties these rows back to the header, matching
        /// the Gstr4Id property on B2BInv. Collections are virtual so a mapper that builds proxies
        /// can override them.
        /// </summary>
        [ForeignKey("Gstr4Id")]
        public virtual ObservableCollection<B2BInv> B2BInvs
        {
            get { return _B2BInvs; }
            set
            {
                // Equals on two collections compares references, because ObservableCollection does
                // not override Equals. Assigning a new collection holding the same items still
                // raises "B2BInvs". Adding to or removing from the current collection raises
                // nothing here; only the collection's own CollectionChanged reports that.
                if (Equals(_B2BInvs, value))
                {
                    return;
                }

                _B2BInvs = value;
                OnPropertyChanged("B2BInvs");
            }
        }

        /// <summary>
        /// Child collection with no ForeignKey attribute. How it links to the header is left to the
        /// mapper's conventions; it uses the same reference comparison as B2BInvs.
        /// </summary>
        public virtual ObservableCollection<B2BAInv> B2BAInvs
        {
            get { return _B2BAInvs; }
            set
            {
                if (Equals(_B2BAInvs, value))
                {
                    return;
                }

                _B2BAInvs = value;
                OnPropertyChanged("B2BAInvs");
            }
        }

        /// <summary>
        /// The property name differs in case from its field _B2BUrs. Bindings and listeners see
        /// only the string passed below, so that string must keep matching the property name
        /// exactly.
        /// </summary>
        public virtual ObservableCollection<B2BUr> B2burs
        {
            get { return _B2BUrs; }
            set
            {
                if (Equals(_B2BUrs, value))
                {
                    return;
                }

                _B2BUrs = value;
                // The string "B2burs" must match the property name letter for letter. Bindings
                // that look properties up by name would miss a notification sent as "B2BUrs".
                OnPropertyChanged("B2burs");
            }
        }
        /// <summary>
        /// Follows the B2burs spelling. The field _B2BUrAs and the notified name "B2burAs" differ
        /// in case, so only the notified string must track the property name.
        /// </summary>
        public virtual ObservableCollection<B2BUrA> B2burAs
        {
            get { return _B2BUrAs; }
            set
            {
                if (Equals(_B2BUrAs, value))
                {
                    return;
                }

                _B2BUrAs = value;
                OnPropertyChanged("B2burAs");
            }
        }

        /// <summary>
        /// Reference comparison again. Setting null over null raises nothing, while replacing null
        /// with an empty collection does raise "ImportServices".
        /// </summary>
        public virtual ObservableCollection<ImportService> ImportServices
        {
            get { return _ImportServices; }
            set
            {
                if (Equals(_ImportServices, value))
                {
                    return;
                }
                _ImportServices = value;
                OnPropertyChanged("ImportServices");
            }
        }
        /// <summary>
        /// Holds the amendment rows that pair with ImportServices. It is a separate collection and
        /// raises its own name, so the two lists refresh independently.
        /// </summary>
        public virtual ObservableCollection<ImportServiceAmedment> ImportServiceAmedments
        {
            get { return _ImportServiceAmedments; }
            set
            {
                if (Equals(_ImportServiceAmedments, value))
                {
                    return;
                }

                _ImportServiceAmedments = value;
                OnPropertyChanged("ImportServiceAmedments");
            }
        }
        /// <summary>
        /// Same setter pattern as the other child collections. The notification fires only when a
        /// different collection object, or null, is assigned.
        /// </summary>
        public virtual ObservableCollection<CreditDebit> CreditDebits
        {
            get { return _CreditDebits; }
            set
            {
                if (Equals(_CreditDebits, value))
                {
                    return;
                }

                _CreditDebits = value;
                OnPropertyChanged("CreditDebits");
            }
        }
        public virtual ObservableCollection<CreditDebitAmedment> CreditDebitAmedments
        {
            get { return _CreditDebitAmedments; }
            set
            {
                if (Equals(_CreditDebitAmedments, value))
                {
                    return;
                }

                _CreditDebitAmedments = value;
                OnPropertyChanged("CreditDebitAmedments");
            }
        }
        /// <summary>
        /// The property name CreditDebitsUnregister differs from the element type CDNur.
        /// Notifications use the property name, never the type name.
        /// </summary>
        public virtual ObservableCollection<CDNur> CreditDebitsUnregister
        {
            get { return _CreditDebitsUnregister; }
            set
            {
                if (Equals(_CreditDebitsUnregister, value))
                {
                    return;
                }

                _CreditDebitsUnregister = value;
                OnPropertyChanged("CreditDebitsUnregister");
            }
        }
        /// <summary>
        /// The property shares its spelling with the field _CDNURA. The notified string "CDNURA" is
        /// all capitals and must stay so to match.
        /// </summary>
        public virtual ObservableCollection<CDNurA> CDNURA
        {
            get { return _CDNURA; }
            set
            {
                if (Equals(_CDNURA, value))
                {
                    return;
                }

                _CDNURA = value;
                OnPropertyChanged("CDNURA");
            }
        }
        /// <summary>
        /// Collection of TXOS rows exposed under a descriptive property name. Notifications use
        /// that name, not the type name.
        /// </summary>
        public virtual ObservableCollection<TXOS> TaxOnOutwardSupply
        {
            get { return _TaxOnOutwardSupply; }
            set
            {
                if (Equals(_TaxOnOutwardSupply, value))
                {
                    return;
                }

                _TaxOnOutwardSupply = value;
                OnPropertyChanged("TaxOnOutwardSupply");
            }
        }
        public virtual ObservableCollection<TXOSA> TaxOnOutwardSupplyAmedment
        {
            get { return _TaxOnOutwardSupplyAmedment; }
            set
            {
                if (Equals(_TaxOnOutwardSupplyAmedment, value))
                {
                    return;
                }

                _TaxOnOutwardSupplyAmedment = value;
                OnPropertyChanged("TaxOnOutwardSupplyAmedment");
            }
        }
        /// <summary>
        /// Like the other collections, this starts null until a mapper or caller assigns it. Code
        /// that enumerates it must allow for that.
        /// </summary>
        public virtual ObservableCollection<AdvTaxPaid> AdvTaxPaidForReverseCharge
        {
            get { return _AdvTaxPaidForReverseCharge; }
            set
            {
                if (Equals(_AdvTaxPaidForReverseCharge, value))
                {
                    return;
                }

                _AdvTaxPaidForReverseCharge = value;
                OnPropertyChanged("AdvTaxPaidForReverseCharge");
            }
        }
        public virtual ObservableCollection<AdvTaxPaidAmedment> AdvTaxPaidForReverseChargeAmedment
        {
            get { return _AdvTaxPaidForReverseChargeAmedment; }
            set
            {
                if (Equals(_AdvTaxPaidForReverseChargeAmedment, value))
                {
                    return;
                }

                _AdvTaxPaidForReverseChargeAmedment = value;
                OnPropertyChanged("AdvTaxPaidForReverseChargeAmedment");
            }
        }
        /// <summary>
        /// Reference comparison as in B2BInvs. Mutating the current AdvanceAdjusted list in place
        /// does not raise a property notification.
        /// </summary>
        public virtual ObservableCollection<AdvTaxAdj> AdvanceAdjusted
        {
            get { return _AdvanceAdjusted; }
            set
            {
                if (Equals(_AdvanceAdjusted, value))
                {
                    return;
                }

                _AdvanceAdjusted = value;
                OnPropertyChanged("AdvanceAdjusted");
            }
        }
        public virtual ObservableCollection<AdvTaxAdjAmedment> AdvanceAdjustedAmedment
        {
            get { return _AdvanceAdjustedAmedment; }
            set
            {
                if (Equals(_AdvanceAdjustedAmedment, value))
                {
                    return;
                }

                _AdvanceAdjustedAmedment = value;
                OnPropertyChanged("AdvanceAdjustedAmedment");
            }
        }
        /// <summary>
        /// The backing field is _TDS but the property and its notification are TDSDetails.
        /// Listeners must watch "TDSDetails".
        /// </summary>
        public virtual ObservableCollection<TDS> TDSDetails
        {
            get { return _TDS; }
            set
            {
                if (Equals(_TDS, value))
                {
                    return;
                }

                _TDS = value;
                // Sends the property name, not the field or element type name, so bindings to
                // TDSDetails refresh.
                OnPropertyChanged("TDSDetails");
            }
        }
        /// <summary>
        /// The second collection, with B2BInvs, that explicitly names Gstr4Id as its link column
        /// back to this header.
        /// </summary>
        [ForeignKey("Gstr4Id")]
        public virtual ObservableCollection<ITCCashBalanceDetails> ItcCashBalDetails
        {
            get { return _ItcCashBalDetails; }
            set
            {
                if (Equals(_ItcCashBalDetails, value))
                {
                    return;
                }

                _ItcCashBalDetails = value;
                OnPropertyChanged("ItcCashBalDetails");
            }
        }

        /// <summary>
        /// The attribute targets the compiler-generated delegate field behind the event.
        /// Serializers that honour NonSerialized therefore skip the subscriber list.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter in Gstr4 funnels through this method. It is public and virtual, so outside
        /// code can raise a notification and derived types can change how it is raised.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate into a local first means a subscriber removed between the null
            // check and the call cannot turn the call into a null dereference.
            var handler = PropertyChanged;
            // With no subscribers the setters still store their values; only the notification is
            // skipped.
            if (handler != null)
            {
                // Passes this instance as the sender, so one handler attached to several Gstr4
                // objects can tell which one changed.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Nested type: B2BInv

        [Table("FormGSTR4B2BInv")]
        public partial class B2BInv : INotifyPropertyChanged
        {
            #region private variables

            // ReSharper disable once InconsistentNaming
            private int _Id;
            // ReSharper disable once InconsistentNaming
            private int _Gstr4Id;
            // ReSharper disable once InconsistentNaming
            private string _ctlUploadFlag;
            // ReSharper disable once InconsistentNaming
            private string _CTIN;
            // ReSharper disable once InconsistentNaming
            private int _CTINValidationFlag;
            // ReSharper disable once InconsistentNaming
            private string _CounterPartyFilingStatus;
            // ReSharper disable once InconsistentNaming
            private string _ActionFlag;
            // ReSharper disable once InconsistentNaming
            private string _ActionFlagValidationFlag;
            // ReSharper disable once InconsistentNaming
            private string _CheckSum;
            // ReSharper disable once InconsistentNaming
            private string _InvoiceNum;
            // ReSharper disable once InconsistentNaming
            private int _InvoiceNumValidationFlag;
            // ReSharper disable once InconsistentNaming
            private DateTime? _InvoiceDate;
            // ReSharper disable once InconsistentNaming
            private int _InvoiceDateValidationFlag;
            // ReSharper disable once InconsistentNaming
            private double? _InvoiceValue;
            // ReSharper disable once InconsistentNaming
            private int _InvoiceValueValidationFlag;
            // ReSharper disable once InconsistentNaming
            private string _POS;
            // ReSharper disable once InconsistentNaming
            private int _POSValidationFlag;
            // ReSharper disable once InconsistentNaming
            private string _ReverseCharge;
            // ReSharper disable once InconsistentNaming
            private int _ReverseChargeValidationFlag;
            // ReSharper disable once InconsistentNaming
            private string _InvoiceType;
            // ReSharper disable once InconsistentNaming
            private int _InvoiceTypeValidationFlag;
            // ReSharper disable once InconsistentNaming
            private string _UploadedBy;
            // ReSharper disable once InconsistentNaming
            private string _CounterPartyFlag;
            // ReSharper disable once InconsistentNaming
            private string _OriginalPeriod;
            // ReSharper disable once InconsistentNaming
            private int _LineNo;
            // ReSharper disable once InconsistentNaming
            private double? _TaxableValue;
            // ReSharper disable once InconsistentNaming
            private int _TaxableValueValidationFlag;
            // ReSharper disable once InconsistentNaming
            private double? _Rate;
            // ReSharper disable once InconsistentNaming
            private int _RateValidationFlag;

            #endregion
            /// <summary>
            /// Primary key of a B2BInv row in the FormGSTR4B2BInv table, independent of the
            /// header's Gstr4Id.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _Id; }
                set
                {
                    if (_Id == value)
                    {
                        return;
                    }

                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }
            /// <summary>
            /// Link back to the owning Gstr4 header. This is the column named by the ForeignKey
            /// attribute on Gstr4.B2BInvs.
            /// </summary>
            public int Gstr4Id
            {
                get { return _Gstr4Id; }
                set
                {
                    if (_Gstr4Id == value)
                    {
                        return;
                    }

                    _Gstr4Id = value;
                    OnPropertyChanged("Gstr4Id");
                }
            }
            /// <summary>
            /// Stored as text and compared ordinally. Nothing in this type interprets its value.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }
            /// <summary>
            /// Counterparty identifier, compared ordinally. Case-only edits count as changes and
            /// are notified.
            /// </summary>
            public string CTIN
            {
                get { return _CTIN; }
                set
                {
                    if (string.Equals(_CTIN, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _CTIN = value;
                    OnPropertyChanged("CTIN");
                }
            }
            /// <summary>
            /// NotMapped keeps this flag out of storage. A row loaded from the table always starts
            /// with 0 here until code sets it again.
            /// </summary>
            [NotMapped]
            public int CTINValidationFlag
            {
                get { return _CTINValidationFlag; }
                set
                {
                    if (_CTINValidationFlag == value)
                    {
                        return;
                    }

                    _CTINValidationFlag = value;
                    OnPropertyChanged("CTINValidationFlag");
                }
            }
            public string CounterPartyFilingStatus
            {
                get { return _CounterPartyFilingStatus; }
                set
                {
                    if (string.Equals(_CounterPartyFilingStatus, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _CounterPartyFilingStatus = value;
                    OnPropertyChanged("CounterPartyFilingStatus");
                }
            }
            public string ActionFlag
            {
                get { return _ActionFlag; }
                set
                {
                    if (string.Equals(_ActionFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _ActionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }
            /// <summary>
            /// Unlike the other validation flags this one is a string, so it is compared ordinally
            /// rather than as a number. It is still not mapped to a column.
            /// </summary>
            [NotMapped]
            public string ActionFlagValidationFlag
            {
                get { return _ActionFlagValidationFlag; }
                set
                {
                    if (string.Equals(_ActionFlagValidationFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _ActionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }
            /// <summary>
            /// Stored and notified like any other string. This type never computes or checks the
            /// value.
            /// </summary>
            public string CheckSum
            {
                get { return _CheckSum; }
                set
                {
                    if (string.Equals(_CheckSum, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _CheckSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }
            public string InvoiceNum
            {
                get { return _InvoiceNum; }
                set
                {
                    if (string.Equals(_InvoiceNum, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _InvoiceNum = value;
                    OnPropertyChanged("InvoiceNum");
                }
            }
            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get { return _InvoiceNumValidationFlag; }
                set
                {
                    if (_InvoiceNumValidationFlag == value)
                    {
                        return;
                    }

                    _InvoiceNumValidationFlag = value;
                    OnPropertyChanged("InvoiceNumValidationFlag");
                }
            }
            /// <summary>
            /// Nullable date, so an unset invoice date stays null rather than DateTime.MinValue.
            /// </summary>
            public DateTime? InvoiceDate
            {
                get { return _InvoiceDate; }
                set
                {
                    // The lifted == on DateTime? compares ticks only and ignores DateTimeKind. Two
                    // values with the same ticks but different Kind count as equal, so no
                    // notification is raised.
                    if (_InvoiceDate == value)
                    {
                        return;
                    }

                    _InvoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return _InvoiceDateValidationFlag; }
                set
                {
                    if (_InvoiceDateValidationFlag == value)
                    {
                        return;
                    }

                    _InvoiceDateValidationFlag = value;
                    OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }
            /// <summary>
            /// As on the header, DefaultValue(0) does not initialise the field. InvoiceValue starts
            /// as null.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get { return _InvoiceValue; }
                set
                {
                    // Null-aware comparison. Moving from null to 0, or from 0 to null, raises
                    // "InvoiceValue", while 1500.0 over 1500.0 does not.
                    if (Nullable.Equals(_InvoiceValue, value))
                    {
                        return;
                    }

                    _InvoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }
            /// <summary>
            /// In-memory flag paired with InvoiceValue and never persisted. Like the other int
            /// flags, it starts at 0.
            /// </summary>
            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get { return _InvoiceValueValidationFlag; }
                set
                {
                    if (_InvoiceValueValidationFlag == value)
                    {
                        return;
                    }

                    _InvoiceValueValidationFlag = value;
                    OnPropertyChanged("InvoiceValueValidationFlag");
                }
            }
            /// <summary>
            /// Compared ordinally and stored as given. Nothing in this type checks what the
            /// place-of-supply text contains.
            /// </summary>
            public string POS
            {
                get { return _POS; }
                set
                {
                    if (string.Equals(_POS, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _POS = value;
                    OnPropertyChanged("POS");
                }
            }
            [NotMapped]
            public int POSValidationFlag
            {
                get { return _POSValidationFlag; }
                set
                {
                    if (_POSValidationFlag == value)
                    {
                        return;
                    }

                    _POSValidationFlag = value;
                    OnPropertyChanged("POSValidationFlag");
                }
            }
            /// <summary>
            /// Kept as a string rather than a bool, so any text is accepted and compared ordinally.
            /// </summary>
            public string ReverseCharge
            {
                get { return _ReverseCharge; }
                set
                {
                    if (string.Equals(_ReverseCharge, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _ReverseCharge = value;
                    OnPropertyChanged("ReverseCharge");
                }
            }
            [NotMapped]
            public int ReverseChargeValidationFlag
            {
                get { return _ReverseChargeValidationFlag; }
                set
                {
                    if (_ReverseChargeValidationFlag == value)
                    {
                        return;
                    }

                    _ReverseChargeValidationFlag = value;
                    OnPropertyChanged("ReverseChargeValidationFlag");
                }
            }
            /// <summary>
            /// Another free-text field with a matching NotMapped int flag below it.
            /// </summary>
            public string InvoiceType
            {
                get { return _InvoiceType; }
                set
                {
                    if (string.Equals(_InvoiceType, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _InvoiceType = value;
                    OnPropertyChanged("InvoiceType");
                }
            }
            [NotMapped]
            public int InvoiceTypeValidationFlag
            {
                get { return _InvoiceTypeValidationFlag; }
                set
                {
                    if (_InvoiceTypeValidationFlag == value)
                    {
                        return;
                    }

                    _InvoiceTypeValidationFlag = value;
                    OnPropertyChanged("InvoiceTypeValidationFlag");
                }
            }
            /// <summary>
            /// Persisted string. It follows the same compare, store, notify steps as the other text
            /// fields.
            /// </summary>
            public string UploadedBy
            {
                get { return _UploadedBy; }
                set
                {
                    if (string.Equals(_UploadedBy, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _UploadedBy = value;
                    OnPropertyChanged("UploadedBy");
                }
            }
            public string CounterPartyFlag
            {
                get { return _CounterPartyFlag; }
                set
                {
                    if (string.Equals(_CounterPartyFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _CounterPartyFlag = value;
                    OnPropertyChanged("CounterPartyFlag");
                }
            }
            /// <summary>
            /// Period text kept per row, independent of the header's FilingPeriod. Changing one
            /// never updates the other.
            /// </summary>
            public string OriginalPeriod
            {
                get { return _OriginalPeriod; }
                set
                {
                    if (string.Equals(_OriginalPeriod, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _OriginalPeriod = value;
                    OnPropertyChanged("OriginalPeriod");
                }
            }
            /// <summary>
            /// An int already defaults to 0, so the attribute only repeats that for tools that read
            /// it.
            /// </summary>
            [DefaultValue(0)]
            public int LineNo
            {
                get { return _LineNo; }
                set
                {
                    if (_LineNo == value)
                    {
                        return;
                    }

                    _LineNo = value;
                    OnPropertyChanged("LineNo");
                }
            }
            /// <summary>
            /// Nullable like InvoiceValue. It stays null until assigned, despite DefaultValue(0).
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _TaxableValue; }
                set
                {
                    if (Nullable.Equals(_TaxableValue, value))
                    {
                        return;
                    }

                    _TaxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }
            /// <summary>
            /// Not stored, so any validation result set on a row is gone when that row is loaded
            /// again from storage.
            /// </summary>
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return _TaxableValueValidationFlag; }
                set
                {
                    if (_TaxableValueValidationFlag == value)
                    {
                        return;
                    }

                    _TaxableValueValidationFlag = value;
                    OnPropertyChanged("TaxableValueValidationFlag");
                }
            }
            /// <summary>
            /// Rate is compared with Nullable.Equals. Setting 18.0 over 18.0 raises nothing, while
            /// 18.0 over null raises "Rate".
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _Rate; }
                set
                {
                    if (Nullable.Equals(_Rate, value))
                    {
                        return;
                    }

                    _Rate = value;
                    OnPropertyChanged("Rate");
                }
            }
            /// <summary>
            /// The last of the NotMapped int flags. Each one follows the same compare, store,
            /// notify steps as the persisted properties.
            /// </summary>
            [NotMapped]
            public int RateValidationFlag
            {
                get { return _RateValidationFlag; }
                set
                {
                    if (_RateValidationFlag == value)
                    {
                        return;
                    }

                    _RateValidationFlag = value;
                    OnPropertyChanged("RateValidationFlag");
                }
            }

        }
        #endregion


    }

}
