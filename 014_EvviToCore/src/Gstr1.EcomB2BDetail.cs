/*
 * Defines two change-notifying records nested in the Gstr1 class: a small one holding an
 * original-month string with its validation flag, and the Entity Framework entity mapped to the
 * FormGSTR1EcomB2bDetail table, which holds one detail line of identifiers, invoice fields and a
 * rate slab of taxable and tax amounts. Every property follows one pattern: a private backing
 * field, a getter that returns it, and a setter that returns early when the new value equals the
 * stored one, and otherwise stores it and then raises a property-changed notification carrying the
 * property's name. Many of the entity's stored values have a byte mismatch flag and an int
 * validation flag beside them, marked NotMapped so they live only in memory and are neither read
 * from nor written to the table. No setter computes one value from another; each field changes
 * only when assigned directly, and each assignment that changes a value produces exactly one
 * notification.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class Gstr1: INotifyPropertyChanged
    {
        public partial class DBSupEcoASec52Detail : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing value for OrginalMonth. It is null until first set, and assigning null again
            /// returns early without notifying, because null == null is true for strings.
            /// </summary>
            private string _orginalMonth;
            /// <summary>
            /// An int rather than a bool, so it can carry any integer code rather than just on or
            /// off. It starts at 0 on every new instance.
            /// </summary>
            private int _orginalMonthValidationFlag;
            /// <summary>
            /// Backing delegate for the PropertyChanged event. NonSerialized keeps the subscriber
            /// list out of the object's serialized form, so serializing this record does not also
            /// try to serialize whatever objects are listening; after deserialization the field is
            /// null and no handlers are attached until code subscribes again.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChangedHandlers;
            #region 
            /// <summary>
            /// Notifies under the literal name "OrginalMonth". That string must match the property
            /// name exactly, spelling included, or listeners that filter on the property name will
            /// not see the change.
            /// </summary>
            public string OrginalMonth
            {
                get { return _orginalMonth; }
                set
                {
                    // String == compares by ordinal value, not reference, so assigning an equal
                    // string built elsewhere is ignored, while a difference in case alone counts
                    // as a change and notifies.
                    if (_orginalMonth == value)
                        return;
                    _orginalMonth = value;
                    // Raised only after the field is updated, so a handler that reads OrginalMonth
                    // during the notification already sees the new value.
                    OnPropertyChanged("OrginalMonth");
                }
            }

            /// <summary>
            /// NotMapped tells Entity Framework to leave this flag out of any table mapping, so it
            /// exists only in memory and is not saved with the record.
            /// </summary>
            [NotMapped]
            public int OrginalMonthValidationFlag
            {
                get { return _orginalMonthValidationFlag; }
                set
                {
                    // The early return means assigning the same value twice raises one
                    // notification, and a handler that writes the current value back cannot
                    // trigger itself again.
                    if (_orginalMonthValidationFlag == value)
                        return;
                    _orginalMonthValidationFlag = value;
                    OnPropertyChanged("OrginalMonthValidationFlag");
                }
            }
            #endregion Orginal Month

            #region INotifyPropertyChangedMembers

            /// <summary>
            /// Explicit add and remove accessors route subscriptions into the NonSerialized field
            /// instead of a field-like event, which is what lets the handlers stay out of
            /// serialization. += builds a multicast delegate; removing a handler that was never
            /// added leaves the list unchanged.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { _propertyChangedHandlers += value; }
                remove { _propertyChangedHandlers -= value; }
            }

            /// <summary>
            /// Virtual, so a derived type can override how notifications go out. Every setter in
            /// this class calls it with its own property name after storing the new value.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate into a local before the null test means that if the last
                // handler is removed on another thread between the test and the call, the
                // invocation still uses the earlier, non-null list instead of failing.
                PropertyChangedEventHandler handler = _propertyChangedHandlers;
                // With no subscribers the field is null and the method does nothing, so setting
                // properties on an unobserved instance costs only the comparison and the
                // assignment.
                if (handler != null)
                {
                    // Each subscriber receives this instance as sender and a fresh args object.
                    // Handlers run synchronously on the caller's thread in subscription order, so
                    // an exception thrown by one skips the rest and propagates out of the property
                    // setter that changed the value.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            #endregion INotifyPropertyChangedMembers
        }

        [Table("FormGSTR1EcomB2bDetail")]
        public partial class DBEcomB2bDetail : INotifyPropertyChanged
        {
            private int _Id;
            /// <summary>
            /// Key makes Id the primary key that Entity Framework uses to tell this table's rows
            /// apart.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return _Id;
                }
                set
                {
                    if (_Id == value)
                        return;
                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }

            private int _Gstr1Id;
            /// <summary>
            /// Required on a non-nullable int cannot fail for a missing value, since the field
            /// always holds a number: a row whose Gstr1Id was never assigned still passes this
            /// check with 0.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get
                {
                    return _Gstr1Id;
                }
                set
                {
                    if (_Gstr1Id == value)
                        return;
                    _Gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }

            /// <summary>
            /// The explicit = null restates the default for a string field. Without NotMapped this
            /// value is stored with the row, but it has no companion flags.
            /// </summary>
            private string _ctlUploadFlag = null;
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    if (_ctlUploadFlag == value)
                        return;
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// RTIN is stored with the row; the three properties after it are NotMapped and hold
            /// per-field check results for it in memory only.
            /// </summary>
            private string _RTIN = null;
            public string RTIN
            {
                get { return _RTIN; }
                set
                {
                    if (_RTIN == value)
                        return;
                    _RTIN = value;
                    OnPropertyChanged("RTIN");
                }
            }

            /// <summary>
            /// Mismatch state for RTIN as a byte, so it ranges from 0 to 255. Because it is
            /// NotMapped, Entity Framework does not fill it when the row is loaded, and a loaded
            /// instance starts at 0 whatever value was set before saving.
            /// </summary>
            private byte _RTINMismatchFlag;
            [NotMapped]
            public byte RTINMismatchFlag
            {
                get { return _RTINMismatchFlag; }
                set
                {
                    if (_RTINMismatchFlag == value)
                        return;
                    _RTINMismatchFlag = value;
                    OnPropertyChanged("RTINMismatchFlag");
                }
            }

            /// <summary>
            /// Validation state for RTIN, kept separate from the byte mismatch flag: either can
            /// change without touching the other, and each raises its own notification under its
            /// own name.
            /// </summary>
            private int _RTINValidationFlag;
            [NotMapped]
            public int RTINValidationFlag
            {
                get { return _RTINValidationFlag; }
                set
                {
                    if (_RTINValidationFlag == value)
                        return;
                    _RTINValidationFlag = value;
                    OnPropertyChanged("RTINValidationFlag");
                }
            }

            /// <summary>
            /// Trade name held beside RTIN in memory only; being NotMapped, a value placed here is
            /// not saved, and after the row is reloaded it is null again.
            /// </summary>
            private string _RTINTradeName = null;
            [NotMapped]
            public string RTINTradeName
            {
                get { return _RTINTradeName; }
                set
                {
                    if (_RTINTradeName == value)
                        return;
                    _RTINTradeName = value;
                    OnPropertyChanged("RTINTradeName");
                }
            }

            /// <summary>
            /// STIN follows the same arrangement as RTIN: a stored string with mismatch, validation
            /// and trade-name companions that are kept in memory only.
            /// </summary>
            private string _STIN = null;
            public string STIN
            {
                get { return _STIN; }
                set
                {
                    if (_STIN == value)
                        return;
                    _STIN = value;
                    OnPropertyChanged("STIN");
                }
            }

            private byte _STINMismatchFlag;
            [NotMapped]
            public byte STINMismatchFlag
            {
                get { return _STINMismatchFlag; }
                set
                {
                    if (_STINMismatchFlag == value)
                        return;
                    _STINMismatchFlag = value;
                    OnPropertyChanged("STINMismatchFlag");
                }
            }

            private int _STINValidationFlag;
            [NotMapped]
            public int STINValidationFlag
            {
                get { return _STINValidationFlag; }
                set
                {
                    if (_STINValidationFlag == value)
                        return;
                    _STINValidationFlag = value;
                    OnPropertyChanged("STINValidationFlag");
                }
            }

            private string _STINTradeName = null;
            [NotMapped]
            public string STINTradeName
            {
                get { return _STINTradeName; }
                set
                {
                    if (_STINTradeName == value)
                        return;
                    _STINTradeName = value;
                    OnPropertyChanged("STINTradeName");
                }
            }

            /// <summary>
            /// Stored string with no companion flags. Comparison is ordinal, so changing "a" to "A"
            /// counts as a change and raises a notification.
            /// </summary>
            private string _ActionFlag = null;
            public string ActionFlag
            {
                get { return _ActionFlag; }
                set
                {
                    if (_ActionFlag == value)
                        return;
                    _ActionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// Nullable double, where null means no value rather than zero. Lifted == treats null
            /// == null as equal and null == 0 as unequal, so moving from null to 0 notifies; NaN
            /// never equals itself, so assigning NaN notifies every time, even when NaN is already
            /// stored.
            /// </summary>
            private double? _SupplierInvoiceVal;
            public double? SupplierInvoiceVal
            {
                get
                {
                    return _SupplierInvoiceVal;
                }
                set
                {
                    if (_SupplierInvoiceVal == value)
                        return;
                    _SupplierInvoiceVal = value;
                    OnPropertyChanged("SupplierInvoiceVal");
                }
            }

            /// <summary>
            /// Validation and mismatch flags for SupplierInvoiceVal are both NotMapped; they reset
            /// to 0 on each load and are not written back when the row is saved.
            /// </summary>
            private int _SupplierInvoiceValValidationFlag;
            [NotMapped]
            public int SupplierInvoiceValValidationFlag
            {
                get { return _SupplierInvoiceValValidationFlag; }
                set
                {
                    if (_SupplierInvoiceValValidationFlag == value)
                        return;
                    _SupplierInvoiceValValidationFlag = value;
                    OnPropertyChanged("SupplierInvoiceValValidationFlag");
                }
            }

            private byte _SupplierInvoiceValMismatchFlag;
            [NotMapped]
            public byte SupplierInvoiceValMismatchFlag
            {
                get { return _SupplierInvoiceValMismatchFlag; }
                set
                {
                    if (_SupplierInvoiceValMismatchFlag == value)
                        return;
                    _SupplierInvoiceValMismatchFlag = value;
                    OnPropertyChanged("SupplierInvoiceValMismatchFlag");
                }
            }

            /// <summary>
            /// InvoiceType, SupplyType and POS are stored strings, each paired with an in-memory
            /// byte mismatch flag and int validation flag that behave like the RTIN pair.
            /// </summary>
            private string _InvoiceType = null;
            public string InvoiceType
            {
                get { return _InvoiceType; }
                set
                {
                    if (_InvoiceType == value)
                        return;
                    _InvoiceType = value;
                    OnPropertyChanged("InvoiceType");
                }
            }

            private byte _InvoiceTypeMismatchFlag;
            [NotMapped]
            public byte InvoiceTypeMismatchFlag
            {
                get { return _InvoiceTypeMismatchFlag; }
                set
                {
                    if (_InvoiceTypeMismatchFlag == value)
                        return;
                    _InvoiceTypeMismatchFlag = value;
                    OnPropertyChanged("InvoiceTypeMismatchFlag");
                }
            }

            private int _InvoiceTypeValidationFlag;
            [NotMapped]
            public int InvoiceTypeValidationFlag
            {
                get { return _InvoiceTypeValidationFlag; }
                set
                {
                    if (_InvoiceTypeValidationFlag == value)
                        return;
                    _InvoiceTypeValidationFlag = value;
                    OnPropertyChanged("InvoiceTypeValidationFlag");
                }
            }

            private string _SupplyType = null;
            public string SupplyType
            {
                get { return _SupplyType; }
                set
                {
                    if (_SupplyType == value)
                        return;
                    _SupplyType = value;
                    OnPropertyChanged("SupplyType");
                }
            }

            private byte _SupplyTypeMismatchFlag;
            [NotMapped]
            public byte SupplyTypeMismatchFlag
            {
                get { return _SupplyTypeMismatchFlag; }
                set
                {
                    if (_SupplyTypeMismatchFlag == value)
                        return;
                    _SupplyTypeMismatchFlag = value;
                    OnPropertyChanged("SupplyTypeMismatchFlag");
                }
            }

            private int _SupplyTypeValidationFlag;
            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get { return _SupplyTypeValidationFlag; }
                set
                {
                    if (_SupplyTypeValidationFlag == value)
                        return;
                    _SupplyTypeValidationFlag = value;
                    OnPropertyChanged("SupplyTypeValidationFlag");
                }
            }

            private string _POS = null;
            public string POS
            {
                get { return _POS; }
                set
                {
                    if (_POS == value)
                        return;
                    _POS = value;
                    OnPropertyChanged("POS");
                }
            }

            private byte _POSMismatchFlag;
            [NotMapped]
            public byte POSMismatchFlag
            {
                get { return _POSMismatchFlag; }
                set
                {
                    if (_POSMismatchFlag == value)
                        return;
                    _POSMismatchFlag = value;
                    OnPropertyChanged("POSMismatchFlag");
                }
            }

            private int _POSValidationFlag;
            [NotMapped]
            public int POSValidationFlag
            {
                get { return _POSValidationFlag; }
                set
                {
                    if (_POSValidationFlag == value)
                        return;
                    _POSValidationFlag = value;
                    OnPropertyChanged("POSValidationFlag");
                }
            }

            /// <summary>
            /// DisplayFormat affects only how the value is rendered, as two-digit day, two-digit
            /// month and four-digit year separated by hyphens; the stored DateTime, including its
            /// time part, is unchanged. DateTime equality compares ticks only, so a value differing
            /// solely in Kind counts as equal and raises nothing.
            /// </summary>
            private DateTime? _InvoiceDate;
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? InvoiceDate
            {
                get { return _InvoiceDate; }
                set
                {
                    if (_InvoiceDate == value)
                        return;
                    _InvoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// Both date flags are NotMapped, so checks recorded against InvoiceDate must be redone
            /// after the row is reloaded.
            /// </summary>
            private byte _InvoiceDateMismatchFlag;
            [NotMapped]
            public byte InvoiceDateMismatchFlag
            {
                get { return _InvoiceDateMismatchFlag; }
                set
                {
                    if (_InvoiceDateMismatchFlag == value)
                        return;
                    _InvoiceDateMismatchFlag = value;
                    OnPropertyChanged("InvoiceDateMismatchFlag");
                }
            }

            private int _InvoiceDateValidationFlag;
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return _InvoiceDateValidationFlag; }
                set
                {
                    if (_InvoiceDateValidationFlag == value)
                        return;
                    _InvoiceDateValidationFlag = value;
                    OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }

            /// <summary>
            /// Invoice number as a stored string, with the same in-memory mismatch and validation
            /// companions as the other invoice fields.
            /// </summary>
            private string _InvNo = null;
            public string InvNo
            {
                get { return _InvNo; }
                set
                {
                    if (_InvNo == value)
                        return;
                    _InvNo = value;
                    OnPropertyChanged("InvNo");
                }
            }

            private byte _InvNoMismatchFlag;
            [NotMapped]
            public byte InvNoMismatchFlag
            {
                get { return _InvNoMismatchFlag; }
                set
                {
                    if (_InvNoMismatchFlag == value)
                        return;
                    _InvNoMismatchFlag = value;
                    OnPropertyChanged("InvNoMismatchFlag");
                }
            }

            private int _InvNoValidationFlag;
            [NotMapped]
            public int InvNoValidationFlag
            {
                get { return _InvNoValidationFlag; }
                set
                {
                    if (_InvNoValidationFlag == value)
                        return;
                    _InvNoValidationFlag = value;
                    OnPropertyChanged("InvNoValidationFlag");
                }
            }

            /// <summary>
            /// Stored string with no flags beside it. It is not computed from the other fields
            /// here, so it changes only when code assigns it.
            /// </summary>
            private string _Checksum;
            public string Checksum
            {
                get
                {
                    return _Checksum;
                }
                set
                {
                    if (_Checksum == value)
                        return;
                    _Checksum = value;
                    OnPropertyChanged("Checksum");
                }
            }

            #region Rate Slab
            /// <summary>
            /// Nullable&lt;int&gt; is the same type as int?. Null and 0 are distinct values, so
            /// assigning 0 over null raises a notification.
            /// </summary>
            private Nullable<int> _SrNo;
            public Nullable<int> SrNo
            {
                get
                {
                    return _SrNo;
                }
                set
                {
                    if (_SrNo == value)
                        return;
                    _SrNo = value;
                    OnPropertyChanged("SrNo");
                }
            }

            private double? _Rate;
            /// <summary>
            /// DefaultValue is metadata only: it does not initialise the field, so Rate starts as
            /// null, not 0, until something assigns it. The same holds for every amount below that
            /// carries the attribute.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get
                {
                    return _Rate;
                }
                set
                {
                    if (_Rate == value)
                        return;
                    _Rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            private byte _RateMismatchFlag;
            [NotMapped]
            public byte RateMismatchFlag
            {
                get { return _RateMismatchFlag; }
                set
                {
                    if (_RateMismatchFlag == value)
                        return;
                    _RateMismatchFlag = value;
                    OnPropertyChanged("RateMismatchFlag");
                }
            }

            private int _RateValidationFlag;
            [NotMapped]
            public int RateValidationFlag
            {
                get { return _RateValidationFlag; }
                set
                {
                    if (_RateValidationFlag == value)
                        return;
                    _RateValidationFlag = value;
                    OnPropertyChanged("RateValidationFlag");
                }
            }

            /// <summary>
            /// Each amount in the slab is independent: setting Rate to 18 and TaxableValue to 100
            /// leaves IGSTAmt, CGSTAmt, SGSTAmt and TotalAmount at whatever they held, because no
            /// setter here derives one value from another.
            /// </summary>
            private double? _TaxableValue;
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get
                {
                    return _TaxableValue;
                }
                set
                {
                    if (_TaxableValue == value)
                        return;
                    _TaxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            /// <summary>
            /// Byte flag that sits beside TaxableValue where the other groups keep a mismatch flag;
            /// it notifies under the name TaxableValueFlag, so listeners must use that exact name.
            /// </summary>
            private byte _TaxableValueFlag;
            [NotMapped]
            public byte TaxableValueFlag
            {
                get { return _TaxableValueFlag; }
                set
                {
                    if (_TaxableValueFlag == value)
                        return;
                    _TaxableValueFlag = value;
                    OnPropertyChanged("TaxableValueFlag");
                }
            }

            private int _TaxableValueValidationFlag;
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return _TaxableValueValidationFlag; }
                set
                {
                    if (_TaxableValueValidationFlag == value)
                        return;
                    _TaxableValueValidationFlag = value;
                    OnPropertyChanged("TaxableValueValidationFlag");
                }
            }

            /// <summary>
            /// Nullable tax amount stored with the row; null and 0 are different values, so
            /// clearing it to null after 0 notifies.
            /// </summary>
            private double? _IGSTAmt;
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get
                {
                    return _IGSTAmt;
                }
                set
                {
                    if (_IGSTAmt == value)
                        return;
                    _IGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            /// <summary>
            /// In-memory mismatch and validation flags for IGSTAmt; like every NotMapped flag here
            /// they return to 0 whenever the row is loaded.
            /// </summary>
            private byte _IGSTAmtMismatchFlag;
            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get { return _IGSTAmtMismatchFlag; }
                set
                {
                    if (_IGSTAmtMismatchFlag == value)
                        return;
                    _IGSTAmtMismatchFlag = value;
                    OnPropertyChanged("IGSTAmtMismatchFlag");
                }
            }

            private int _IGSTAmtValidationFlag;
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return _IGSTAmtValidationFlag; }
                set
                {
                    if (_IGSTAmtValidationFlag == value)
                        return;
                    _IGSTAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Stored independently of IGSTAmt and SGSTAmt; any agreement between the three amounts
            /// has to be set by the code that assigns them.
            /// </summary>
            private double? _CGSTAmt;
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get
                {
                    return _CGSTAmt;
                }
                set
                {
                    if (_CGSTAmt == value)
                        return;
                    _CGSTAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            private byte _CGSTAmtMismatchFlag;
            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get { return _CGSTAmtMismatchFlag; }
                set
                {
                    if (_CGSTAmtMismatchFlag == value)
                        return;
                    _CGSTAmtMismatchFlag = value;
                    OnPropertyChanged("CGSTAmtMismatchFlag");
                }
            }

            private int _CGSTAmtValidationFlag;
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return _CGSTAmtValidationFlag; }
                set
                {
                    if (_CGSTAmtValidationFlag == value)
                        return;
                    _CGSTAmtValidationFlag = value;
                    OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Same pattern as CGSTAmt: a nullable stored amount whose setter ignores an equal
            /// value and notifies on any real change.
            /// </summary>
            private double? _SGSTAmt;
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get
                {
                    return _SGSTAmt;
                }
                set
                {
                    if (_SGSTAmt == value)
                        return;
                    _SGSTAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }

            private byte _SGSTAmtMismatchFlag;
            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get { return _SGSTAmtMismatchFlag; }
                set
                {
                    if (_SGSTAmtMismatchFlag == value)
                        return;
                    _SGSTAmtMismatchFlag = value;
                    OnPropertyChanged("SGSTAmtMismatchFlag");
                }
            }

            private int _SGSTAmtValidationFlag;
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return _SGSTAmtValidationFlag; }
                set
                {
                    if (_SGSTAmtValidationFlag == value)
                        return;
                    _SGSTAmtValidationFlag = value;
                    OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Nullable cess amount stored with the row, with in-memory mismatch and validation
            /// flags after it.
            /// </summary>
            private double? _InvCessAmt;
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get
                {
                    return _InvCessAmt;
                }
                set
                {
                    if (_InvCessAmt == value)
                        return;
                    _InvCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            private byte _InvCessAmtMismatchFlag;
            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get { return _InvCessAmtMismatchFlag; }
                set
                {
                    if (_InvCessAmtMismatchFlag == value)
                        return;
                    _InvCessAmtMismatchFlag = value;
                    OnPropertyChanged("InvCessAmtMismatchFlag");
                }
            }

            private int _InvCessAmtValidationFlag;
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return _InvCessAmtValidationFlag; }
                set
                {
                    if (_InvCessAmtValidationFlag == value)
                        return;
                    _InvCessAmtValidationFlag = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            /// <summary>
            /// Stored nullable total, not summed from the other amounts: assigning TaxableValue 100
            /// and IGSTAmt 18 leaves it unchanged rather than making it 118. It carries a mismatch
            /// flag but no validation flag.
            /// </summary>
            private double? _TotalAmount;
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get
                {
                    return _TotalAmount;
                }
                set
                {
                    if (_TotalAmount == value)
                        return;
                    _TotalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// In-memory mismatch state for TotalAmount; NotMapped, so it reads 0 after each load.
            /// </summary>
            private byte _TotalAmountMismatchFlag;
            [NotMapped]
            public byte TotalAmountMismatchFlag
            {
                get { return _TotalAmountMismatchFlag; }
                set
                {
                    if (_TotalAmountMismatchFlag == value)
                        return;
                    _TotalAmountMismatchFlag = value;
                    OnPropertyChanged("TotalAmountMismatchFlag");
                }
            }

            /// <summary>
            /// Stored with the row, unlike the NotMapped flags, so a message recorded here is still
            /// present after saving and reloading.
            /// </summary>
            private string _ErrorMessage;
            public string ErrorMessage
            {
                get
                {
                    return _ErrorMessage;
                }
                set
                {
                    if (_ErrorMessage == value)
                        return;
                    _ErrorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Stored string, starting null; it has no link to ErrorMessage in this code, so either
            /// can be set or cleared without the other.
            /// </summary>
            private string _ErrorCode = null;
            public string ErrorCode
            {
                get { return _ErrorCode; }
                set
                {
                    if (_ErrorCode == value)
                        return;
                    _ErrorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// NotMapped int; any value set here is lost when the row is saved and reloaded, and a
            /// loaded instance reads 0.
            /// </summary>
            private int _PayLoadGeneratedFlag;
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return _PayLoadGeneratedFlag; }
                set
                {
                    if (_PayLoadGeneratedFlag == value)
                        return;
                    _PayLoadGeneratedFlag = value;
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }

            /// <summary>
            /// NotMapped byte (0 to 255); like the other in-memory flags it starts at 0 on every
            /// new or loaded instance.
            /// </summary>
            private byte _ReconcilationFlag;
            [NotMapped]
            public byte ReconcilationFlag
            {
                get { return _ReconcilationFlag; }
                set
                {
                    if (_ReconcilationFlag == value)
                        return;
                    _ReconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }
            #endregion

            /// <summary>
            /// NotMapped string, null until set. It sits outside the Rate Slab region but uses the
            /// same compare-then-notify setter, so assigning an equal string raises nothing.
            /// </summary>
            private string _Flag;
            [NotMapped]
            public string Flag
            {
                get { return _Flag; }
                set
                {
                    if (_Flag == value)
                        return;
                    _Flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            private string _viewMode;

            [NonSerialized]
            private PropertyChangedEventHandler qvx;
        }                       
    }   
}
