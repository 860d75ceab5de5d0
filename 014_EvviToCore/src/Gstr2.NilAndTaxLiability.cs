/*
 * Defines change-notifying data classes nested in Gstr2: an amendment record, a nil-supply row, a
 * tax-liability row and a tax-paid row. The last three are mapped by Entity Framework attributes
 * to their own tables. Each property setter follows one path: it compares the incoming value with
 * the backing field and returns early if they are equal; otherwise it stores the value and calls
 * OnPropertyChanged with the property's name, which forwards it to the handlers subscribed to
 * PropertyChanged. Subscription runs through a compare-and-swap loop on a private handler field,
 * so adding, removing and raising can happen on different threads without a lock.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace EvviTo.Core
{

    public partial class Gstr2
    {
        public partial class CreditDebitAmendment : INotifyPropertyChanged
        {
            /// <summary>
            /// NotMapped makes Entity Framework leave Flag out of the table, so it lives only in
            /// memory. It still raises PropertyChanged like the mapped properties.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return _flag; }
                set
                {
                    // The ordinal comparison is case-sensitive, so changing "y" to "Y" counts as a
                    // change and raises the event. Null and the empty string also count as
                    // different values. Assigning an identical string returns before any
                    // notification is raised.
                    if (string.Equals(_flag, value, StringComparison.Ordinal)) return;

                    // The value is stored before the notification goes out, so a handler that
                    // reads Flag back from the sender sees the new value. If a handler throws, the
                    // exception leaves the setter, but the new value has already been kept.
                    _flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            /// <summary>
            /// DefaultValue(0) is only metadata that designers and some serializers read. The
            /// attribute by itself assigns nothing to the property.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get { return _differentialPercentage; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and null versus 0 as different, so
                    // going from unset to 0 raises an event. Between two values it uses
                    // Double.Equals, so assigning NaN over NaN, or -0.0 over 0.0, returns early
                    // without notifying.
                    if (global::System.Nullable.Equals(_differentialPercentage, value)) return;

                    _differentialPercentage = value;
                    OnPropertyChanged("DifferentialPercentage");
                }
            }

            public string PlaceOfSupply
            {
                get { return _placeOfSupply; }
                set
                {
                    // Place of supply is free text. Any string, including null, is stored as
                    // given, and no format check happens here.
                    if (string.Equals(_placeOfSupply, value, StringComparison.Ordinal)) return;

                    _placeOfSupply = value;
                    OnPropertyChanged("PlaceOfSupply");
                }
            }

            public string ReverseCharge
            {
                get { return _reverseCharge; }
                set
                {
                    if (string.Equals(_reverseCharge, value, StringComparison.Ordinal)) return;

                    _reverseCharge = value;
                    OnPropertyChanged("ReverseCharge");
                }
            }

            public string DelinkFlag
            {
                get { return _delinkFlag; }
                set
                {
                    if (string.Equals(_delinkFlag, value, StringComparison.Ordinal)) return;

                    _delinkFlag = value;
                    OnPropertyChanged("DelinkFlag");
                }
            }

            public string InvoiceType
            {
                get { return _invoiceType; }
                set
                {
                    if (string.Equals(_invoiceType, value, StringComparison.Ordinal)) return;

                    _invoiceType = value;
                    OnPropertyChanged("InvoiceType");
                }
            }

            public string Gstr3BFilingStatus
            {
                get { return _gstr3BFilingStatus; }
                set
                {
                    if (string.Equals(_gstr3BFilingStatus, value, StringComparison.Ordinal)) return;

                    _gstr3BFilingStatus = value;
                    OnPropertyChanged("Gstr3BFilingStatus");
                }
            }

            /// <summary>
            /// The date is kept as a string, so the guard compares text rather than dates. For
            /// example, two different spellings of the same day count as a change and raise a
            /// notification.
            /// </summary>
            public string DateOfCancellationOfSupplier
            {
                get { return _dateOfCancellationOfSupplier; }
                set
                {
                    if (string.Equals(_dateOfCancellationOfSupplier, value, StringComparison.Ordinal)) return;

                    _dateOfCancellationOfSupplier = value;
                    OnPropertyChanged("DateOfCancellationOfSupplier");
                }
            }

            /// <summary>
            /// This is also a string date with no parsing. An empty string and null are stored as
            /// distinct values, and each assignment between them notifies.
            /// </summary>
            public string DateOfFilingGstr1Or5OfSupplier
            {
                get { return _dateOfFilingGstr1Or5OfSupplier; }
                set
                {
                    if (string.Equals(_dateOfFilingGstr1Or5OfSupplier, value, StringComparison.Ordinal)) return;

                    _dateOfFilingGstr1Or5OfSupplier = value;
                    OnPropertyChanged("DateOfFilingGstr1Or5OfSupplier");
                }
            }

            /// <summary>
            /// The filing period is plain text, compared ordinally like the other string
            /// properties.
            /// </summary>
            public string FilingPeriodOfGstr1Or5OfSupplier
            {
                get { return _filingPeriodOfGstr1Or5OfSupplier; }
                set
                {
                    if (string.Equals(_filingPeriodOfGstr1Or5OfSupplier, value, StringComparison.Ordinal)) return;

                    _filingPeriodOfGstr1Or5OfSupplier = value;
                    OnPropertyChanged("FilingPeriodOfGstr1Or5OfSupplier");
                }
            }

            /// <summary>
            /// This follows the same guard, store and notify pattern. Only an exact ordinal match
            /// with the current value suppresses the event.
            /// </summary>
            public string ReturnPeriodInWhichOriginalInvoiceIsVisible
            {
                get { return _returnPeriodInWhichOriginalInvoiceIsVisible; }
                set
                {
                    if (string.Equals(_returnPeriodInWhichOriginalInvoiceIsVisible, value, StringComparison.Ordinal)) return;

                    _returnPeriodInWhichOriginalInvoiceIsVisible = value;
                    OnPropertyChanged("ReturnPeriodInWhichOriginalInvoiceIsVisible");
                }
            }

            public string AmendmentType
            {
                get { return _amendmentType; }
                set
                {
                    if (string.Equals(_amendmentType, value, StringComparison.Ordinal)) return;

                    _amendmentType = value;
                    OnPropertyChanged("AmendmentType");
                }
            }

            /// <summary>
            /// The constructor sets nothing itself. Every later change arrives through the setters
            /// above, and each one raises its own event.
            /// </summary>
            public CreditDebitAmendment() { }

            #region INotifyPropertyChanged implement

            /// <summary>
            /// The event uses explicit add and remove accessors, so subscribers are kept in a
            /// private delegate field that is updated with Interlocked.CompareExchange instead of a
            /// lock.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // This takes a snapshot of the current invocation list. Delegates are
                    // immutable, so the snapshot cannot change while the loop builds a new list
                    // from it.
                    PropertyChangedEventHandler handler = _propertyChanged;
                    PropertyChangedEventHandler assumed;

                    do
                    {
                        assumed = handler;
                        // Combine returns a new multicast delegate. With no current subscribers it
                        // is just value; with a null value it is the existing list unchanged.
                        // Subscribing the same handler twice adds it twice, so it then runs twice
                        // per change.
                        PropertyChangedEventHandler ph = (PropertyChangedEventHandler)Delegate.Combine(assumed, value);
                        // CompareExchange writes the new list only if the field still holds the
                        // snapshot, and it returns whatever the field held before. Example: thread
                        // A snapshots {h1}, then thread B stores {h1,h2}. A's exchange fails and
                        // returns {h1,h2}, so A loops and stores {h1,h2,h3}, and no subscription
                        // is lost.
                        handler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, ph, assumed);
                    }
                    while (handler != assumed);
                }
                remove
                {
                    PropertyChangedEventHandler prop = _propertyChanged;
                    PropertyChangedEventHandler assumed;

                    do
                    {
                        assumed = prop;
                        // Remove drops the last occurrence of the handler. If the handler was
                        // never subscribed, it returns the same list and the exchange succeeds at
                        // once. Removing the only subscriber yields null, which OnPropertyChanged
                        // treats as nobody listening.
                        PropertyChangedEventHandler ph = (PropertyChangedEventHandler)Delegate.Remove(assumed, value);
                        prop = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, ph, assumed);
                    }
                    while (prop != assumed);
                }
            }

            /// <summary>
            /// This is public and virtual, so callers can raise a notification for any name, even
            /// one that matches no property, and derived classes can change how raising works.
            /// </summary>
            public virtual void OnPropertyChanged(String propertyName)
            {
                // Reading the field once into a local means a concurrent unsubscribe that sets the
                // field to null after the check cannot cause a NullReferenceException at the
                // invoke.
                PropertyChangedEventHandler ph = _propertyChanged;

                if (ph != null)
                {
                    // Handlers run synchronously on the setter's thread, in subscription order. A
                    // fresh PropertyChangedEventArgs is built on every raise.
                    ph.Invoke(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            #endregion

        } // CreditDebitAmendment Class ends..




        /// <summary>
        /// The Table attribute maps NilData rows to the FormGstr2NilData table instead of a name
        /// derived from the class.
        /// </summary>
        [Table("FormGstr2NilData")]
        public class NilData : INotifyPropertyChanged
        {

            private int _Id;
            /// <summary>
            /// Key makes Id the primary key. The setter notifies like the others, so assigning a
            /// key generated by the store after saving also raises PropertyChanged.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _Id; }
                set
                {
                    // Integers compare by value, so assigning the current number again raises
                    // nothing.
                    if (_Id == value) return;

                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }

            private int _Gstr2Id;
            public int Gstr2Id
            {
                get { return _Gstr2Id; }
                set
                {
                    if (_Gstr2Id == value) return;

                    _Gstr2Id = value;
                    OnPropertyChanged("Gstr2Id");
                }
            }

            /// <summary>
            /// ctlUploadFlag is held and compared like any other string, with no restriction on the
            /// values it accepts.
            /// </summary>
            private string _ctlUploadFlag;
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal)) return;

                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            private string _ActionFlag;
            public string ActionFlag
            {
                get { return _ActionFlag; }
                set
                {
                    if (string.Equals(_ActionFlag, value, StringComparison.Ordinal)) return;

                    _ActionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            private string _CheckSum;
            public string CheckSum
            {
                get { return _CheckSum; }
                set
                {
                    if (string.Equals(_CheckSum, value, StringComparison.Ordinal)) return;

                    _CheckSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// This field has no initializer, so despite DefaultValue(0) a new NilData reads null
            /// here until a value is assigned. Code that adds these amounts has to treat null
            /// separately from 0.
            /// </summary>
            private double? _IntraCompundingTaxableAmt;
            [DefaultValue(0)]
            public double? IntraCompundingTaxableAmt
            {
                get { return _IntraCompundingTaxableAmt; }
                set
                {
                    if (global::System.Nullable.Equals(_IntraCompundingTaxableAmt, value)) return;

                    _IntraCompundingTaxableAmt = value;
                    OnPropertyChanged("IntraCompundingTaxableAmt");
                }
            }

            /// <summary>
            /// The Intra amounts form a group of four: compounding taxable amount, exempted supply,
            /// non-GST supply and nil supply.
            /// </summary>
            private double? _IntraExemptedsupply;
            [DefaultValue(0)]
            public double? IntraExemptedsupply
            {
                get { return _IntraExemptedsupply; }
                set
                {
                    if (global::System.Nullable.Equals(_IntraExemptedsupply, value)) return;

                    _IntraExemptedsupply = value;
                    OnPropertyChanged("IntraExemptedsupply");
                }
            }

            private double? _IntraNonGSTSupply;
            [DefaultValue(0)]
            public double? IntraNonGSTSupply
            {
                get { return _IntraNonGSTSupply; }
                set
                {
                    if (global::System.Nullable.Equals(_IntraNonGSTSupply, value)) return;

                    _IntraNonGSTSupply = value;
                    OnPropertyChanged("IntraNonGSTSupply");
                }
            }

            private double? _IntraNilSupply;
            [DefaultValue(0)]
            public double? IntraNilSupply
            {
                get { return _IntraNilSupply; }
                set
                {
                    if (global::System.Nullable.Equals(_IntraNilSupply, value)) return;

                    _IntraNilSupply = value;
                    OnPropertyChanged("IntraNilSupply");
                }
            }

            /// <summary>
            /// The Inter group repeats the Intra group field for field, and each of its amounts is
            /// also null until set.
            /// </summary>
            private double? _InterCompundingTaxableAmt;
            [DefaultValue(0)]
            public double? InterCompundingTaxableAmt
            {
                get { return _InterCompundingTaxableAmt; }
                set
                {
                    if (global::System.Nullable.Equals(_InterCompundingTaxableAmt, value)) return;

                    _InterCompundingTaxableAmt = value;
                    OnPropertyChanged("InterCompundingTaxableAmt");
                }
            }

            private double? _InterExemptedsupply;
            [DefaultValue(0)]
            public double? InterExemptedsupply
            {
                get { return _InterExemptedsupply; }
                set
                {
                    if (global::System.Nullable.Equals(_InterExemptedsupply, value)) return;

                    _InterExemptedsupply = value;
                    OnPropertyChanged("InterExemptedsupply");
                }
            }

            private double? _InterNonGSTSupply;
            [DefaultValue(0)]
            public double? InterNonGSTSupply
            {
                get { return _InterNonGSTSupply; }
                set
                {
                    if (global::System.Nullable.Equals(_InterNonGSTSupply, value)) return;

                    _InterNonGSTSupply = value;
                    OnPropertyChanged("InterNonGSTSupply");
                }
            }

            private double? _InterNilSupply;
            [DefaultValue(0)]
            public double? InterNilSupply
            {
                get { return _InterNilSupply; }
                set
                {
                    if (global::System.Nullable.Equals(_InterNilSupply, value)) return;

                    _InterNilSupply = value;
                    OnPropertyChanged("InterNilSupply");
                }
            }

            /// <summary>
            /// The error message and code are plain strings with no link between them. Setting one
            /// never changes or clears the other.
            /// </summary>
            private string _ErrorMessage;
            public string ErrorMessage
            {
                get { return _ErrorMessage; }
                set
                {
                    if (string.Equals(_ErrorMessage, value, StringComparison.Ordinal)) return;

                    _ErrorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            private string _ErrorCode;
            public string ErrorCode
            {
                get { return _ErrorCode; }
                set
                {
                    if (string.Equals(_ErrorCode, value, StringComparison.Ordinal)) return;

                    _ErrorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// The constructor sets nothing, so every field keeps its type default: 0 for both ids
            /// and null for every string and amount.
            /// </summary>
            public NilData() { }

            #region INotifyPropertyChanged implement

            /// <summary>
            /// NonSerialized makes the runtime serializer skip the subscriber list. Serializing a
            /// row does not pull in its handlers' targets, and a deserialized copy starts with no
            /// listeners.
            /// </summary>
            [NonSerialized]
            PropertyChangedEventHandler _propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // This is the same lock-free add as in CreditDebitAmendment: snapshot,
                    // combine, then swap only if the field is unchanged, retrying otherwise.
                    PropertyChangedEventHandler handler = _propertyChanged;
                    PropertyChangedEventHandler assumed;

                    do
                    {
                        assumed = handler;
                        PropertyChangedEventHandler ph = (PropertyChangedEventHandler)Delegate.Combine(assumed, value);
                        handler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, ph, assumed);
                    }
                    while (handler != assumed);
                }
                remove
                {
                    // Removal mirrors the add loop. A handler that is not subscribed leaves the
                    // list as it was.
                    PropertyChangedEventHandler prop = _propertyChanged;
                    PropertyChangedEventHandler assumed;

                    do
                    {
                        assumed = prop;
                        PropertyChangedEventHandler ph = (PropertyChangedEventHandler)Delegate.Remove(assumed, value);
                        prop = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, ph, assumed);
                    }
                    while (prop != assumed);
                }
            }

            public virtual void OnPropertyChanged(String propertyName)
            {
                // The local copy keeps the null check and the invoke on the same delegate even if
                // another thread unsubscribes in between.
                PropertyChangedEventHandler ph = _propertyChanged;

                if (ph != null)
                {
                    ph.Invoke(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            #endregion
        } // NilData Class ends..





        /// <summary>
        /// Txi is mapped to the FormGstr2TaxLiability table. Its fields mirror the TaxPaid row
        /// below, apart from LineNo, which only TaxPaid has.
        /// </summary>
        [Table("FormGstr2TaxLiability")]
        public class Txi : INotifyPropertyChanged
        {
            private int _Id;
            [Key]
            public int Id
            {
                get { return _Id; }
                set
                {
                    if (_Id == value) return;

                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }

            private int _Gstr2Id;
            public int Gstr2Id
            {
                get { return _Gstr2Id; }
                set
                {
                    if (_Gstr2Id == value) return;

                    _Gstr2Id = value;
                    OnPropertyChanged("Gstr2Id");
                }
            }

            private string _ctlUploadFlag;
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal)) return;

                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            private string _ActionFlag;
            public string ActionFlag
            {
                get { return _ActionFlag; }
                set
                {
                    if (string.Equals(_ActionFlag, value, StringComparison.Ordinal)) return;

                    _ActionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            private string _CheckSum;
            public string CheckSum
            {
                get { return _CheckSum; }
                set
                {
                    if (string.Equals(_CheckSum, value, StringComparison.Ordinal)) return;

                    _CheckSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            private string _POS;
            public string POS
            {
                get { return _POS; }
                set
                {
                    // POS is an ordinal string like the other text properties, so a change in case
                    // alone notifies.
                    if (string.Equals(_POS, value, StringComparison.Ordinal)) return;

                    _POS = value;
                    OnPropertyChanged("POS");
                }
            }

            private string _SupplyType;
            public string SupplyType
            {
                get { return _SupplyType; }
                set
                {
                    if (string.Equals(_SupplyType, value, StringComparison.Ordinal)) return;

                    _SupplyType = value;
                    OnPropertyChanged("SupplyType");
                }
            }

            private double? _Rate;
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _Rate; }
                set
                {
                    // Rate is a nullable double, so null (no rate) and 0 are distinct. Moving
                    // between them raises an event.
                    if (global::System.Nullable.Equals(_Rate, value)) return;

                    _Rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            private double? _AdvanceReceivedAmt;
            [DefaultValue(0)]
            public double? AdvanceReceivedAmt
            {
                get { return _AdvanceReceivedAmt; }
                set
                {
                    if (global::System.Nullable.Equals(_AdvanceReceivedAmt, value)) return;

                    _AdvanceReceivedAmt = value;
                    OnPropertyChanged("AdvanceReceivedAmt");
                }
            }

            private double? _IGSTAmt;
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _IGSTAmt; }
                set
                {
                    // Each tax amount is set independently, and no setter checks or adjusts the
                    // others.
                    if (global::System.Nullable.Equals(_IGSTAmt, value)) return;

                    _IGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            private double? _CGSTAmt;
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return _CGSTAmt; }
                set
                {
                    if (global::System.Nullable.Equals(_CGSTAmt, value)) return;

                    _CGSTAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            private double? _SGSTAmt;
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _SGSTAmt; }
                set
                {
                    if (global::System.Nullable.Equals(_SGSTAmt, value)) return;

                    _SGSTAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }

            private double? _InvCessAmt;
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _InvCessAmt; }
                set
                {
                    if (global::System.Nullable.Equals(_InvCessAmt, value)) return;

                    _InvCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            private string _AdvAdApplicableTo;
            public string AdvAdApplicableTo
            {
                get { return _AdvAdApplicableTo; }
                set
                {
                    if (string.Equals(_AdvAdApplicableTo, value, StringComparison.Ordinal)) return;

                    _AdvAdApplicableTo = value;
                    OnPropertyChanged("AdvAdApplicableTo");
                }
            }

            /// <summary>
            /// TotalAmount is stored exactly as assigned. Setting IGSTAmt, CGSTAmt, SGSTAmt or
            /// InvCessAmt neither recomputes it nor checks it against their sum.
            /// </summary>
            private double? _TotalAmount;
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _TotalAmount; }
                set
                {
                    if (global::System.Nullable.Equals(_TotalAmount, value)) return;

                    _TotalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// The error fields are set and compared like NilData's, each with its own
            /// notification.
            /// </summary>
            private string _ErrorMessage;
            public string ErrorMessage
            {
                get { return _ErrorMessage; }
                set
                {
                    if (string.Equals(_ErrorMessage, value, StringComparison.Ordinal)) return;

                    _ErrorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            private string _ErrorCode;
            public string ErrorCode
            {
                get { return _ErrorCode; }
                set
                {
                    if (string.Equals(_ErrorCode, value, StringComparison.Ordinal)) return;

                    _ErrorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// Like NilData, a new Txi starts with ids at 0 and every string and amount null.
            /// </summary>
            public Txi() { }

            #region INotifyPropertyChanged implement

            /// <summary>
            /// This subscriber list is also skipped by the runtime serializer, so copies made that
            /// way start without listeners.
            /// </summary>
            [NonSerialized]
            PropertyChangedEventHandler _propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // This uses the same compare-and-swap add as the other classes, so concurrent
                    // subscriptions are all kept.
                    PropertyChangedEventHandler handler = _propertyChanged;
                    PropertyChangedEventHandler assumed;

                    do
                    {
                        assumed = handler;
                        PropertyChangedEventHandler ph = (PropertyChangedEventHandler)Delegate.Combine(assumed, value);
                        handler = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, ph, assumed);
                    }
                    while (handler != assumed);
                }
                remove
                {
                    PropertyChangedEventHandler prop = _propertyChanged;
                    PropertyChangedEventHandler assumed;

                    do
                    {
                        assumed = prop;
                        PropertyChangedEventHandler ph = (PropertyChangedEventHandler)Delegate.Remove(assumed, value);
                        prop = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, ph, assumed);
                    }
                    while (prop != assumed);
                }
            }

            public virtual void OnPropertyChanged(String propertyName)
            {
                // The handler list is read once before invoking, for the same reason as in the
                // other classes.
                PropertyChangedEventHandler ph = _propertyChanged;

                if (ph != null)
                {
                    ph.Invoke(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            #endregion

        } // Class TaxLiability ends...




        [Table("FormGstr2TaxPaid")]
        public partial class TaxPaid : INotifyPropertyChanged
        {
            /// <summary>
            /// Key marks Id as TaxPaid's primary key, and its setter skips assignments equal to the
            /// current value.
            /// </summary>
            private int _Id;
            [Key]
            public int Id
            {
                get { return _Id; }
                set
                {
                    if (_Id == value) return;

                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }

            private int _Gstr2Id;
            public int Gstr2Id
            {
                get { return _Gstr2Id; }
                set
                {
                    if (_Gstr2Id == value) return;

                    _Gstr2Id = value;
                    OnPropertyChanged("Gstr2Id");
                }
            }

            private string _ActionFlag;
            public string ActionFlag
            {
                get { return _ActionFlag; }
                set
                {
                    // The action flag is compared ordinally, so only an exact match with the
                    // current value suppresses the notification.
                    if (string.Equals(_ActionFlag, value, StringComparison.Ordinal)) return;

                    _ActionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            private string _CheckSum;
            public string CheckSum
            {
                get { return _CheckSum; }
                set
                {
                    if (string.Equals(_CheckSum, value, StringComparison.Ordinal)) return;
                    _CheckSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            private string _ctlUploadFlag;
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal)) return;
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            private string _POS;
            public string POS
            {
                get { return _POS; }
                set
                {
                    if (string.Equals(_POS, value, StringComparison.Ordinal)) return;
                    _POS = value;
                    OnPropertyChanged("POS");
                }
            }

            private string _SupplyType;
            public string SupplyType
            {
                get { return _SupplyType; }
                set
                {
                    if (string.Equals(_SupplyType, value, StringComparison.Ordinal)) return;
                    _SupplyType = value;
                    OnPropertyChanged("SupplyType");
                }
            }

            /// <summary>
            /// DefaultValue(0) matches int's own default, so a new TaxPaid already reads 0 here,
            /// unlike the nullable amounts, which read null.
            /// </summary>
            private int _LineNo;
            [DefaultValue(0)]
            public int LineNo
            {
                get { return _LineNo; }
                set
                {
                    // Reassigning the same line number returns early, so renumbering rows to the
                    // values they already hold raises no events.
                    if (_LineNo == value) return;

                    _LineNo = value;
                    OnPropertyChanged("LineNo");
                }
            }

            private double? _AdvanceReceivedAmt;
            [DefaultValue(0)]
            public double? AdvanceReceivedAmt
            {
                get { return _AdvanceReceivedAmt; }
                set
                {
                    // A null advance amount and 0 count as different values, so replacing one with
                    // the other notifies.
                    if (global::System.Nullable.Equals(_AdvanceReceivedAmt, value)) return;

                    _AdvanceReceivedAmt = value;
                    OnPropertyChanged("AdvanceReceivedAmt");
                }
            }

            /// <summary>
            /// These fields have no initializer, so on a new instance each nullable amount and each
            /// string starts as null.
            /// </summary>
            private double? _Rate;
            private double? _IGSTAmt;
            private double? _CGSTAmt;
            private double? _SGSTAmt;
            private double? _InvCessAmt;
            private string _AdvAdApplicableTo;
            private double? _TotalAmount;
            private string _ErrorMessage;
            private string _ErrorCode;

            /// <summary>
            /// The handler field is excluded from runtime serialization, the same as in the other
            /// row classes.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

        } // TaxPaid class Ends..

    }
}
