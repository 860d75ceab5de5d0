/*
 * Defines two change-notifying record classes nested in Gstr1: DBEcomB2caDetail and
 * DBEcomUrpToBaDetail, the latter mapped to the FormGSTR1EcomUrpToBaDetail table. In every
 * property the setter compares the incoming value with its private backing field, stores it only
 * when it differs, and then calls OnPropertyChanged with the property's name so that
 * PropertyChanged subscribers hear of the change. Stored columns sit beside [NotMapped] companions
 * (byte mismatch flags, int validation flags and trade names) that hold per-field status on the
 * in-memory object only. Because nothing is raised when a value is unchanged, repeated assignments
 * of the same data cost nothing and cannot set off chains of notifications between bound objects.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr1 : INotifyPropertyChanged
    {
        public partial class DBEcomB2caDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// Holds the subscribers added through PropertyChanged. [NonSerialized] keeps the
            /// delegate out of runtime serialization, so the listening objects are not carried
            /// along, and a deserialized instance starts with no subscribers until code subscribes
            /// again.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChangedHandlers;
            /// <summary>
            /// DefaultValue(0) is descriptive metadata only: it does not initialize the property,
            /// and an unassigned amount stays null. The setter uses lifted double? inequality, so
            /// null to 0 counts as a change and raises, 0 to 0 does not, and because NaN never
            /// equals itself, assigning NaN raises every time.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _sgstAmt; }
                set
                {
                    if (_sgstAmt != value)
                    {
                        // The field is updated before the notification, so a handler that reads
                        // SGSTAmt during the event already sees the new value; swapping these two
                        // lines would hand listeners the old amount.
                        _sgstAmt = value;
                        OnPropertyChanged("SGSTAmt");
                    }
                }
            }

            /// <summary>
            /// Mismatch flags are [NotMapped], so they are left out of the stored row and live only
            /// on the in-memory object; a byte holds 0 to 255, and assigning the same byte twice
            /// raises only once.
            /// </summary>
            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get { return _sgstAmtMismatchFlag; }
                set
                {
                    if (_sgstAmtMismatchFlag != value)
                    {
                        _sgstAmtMismatchFlag = value;
                        OnPropertyChanged("SGSTAmtMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// Validation flags are int rather than byte, so they can hold values beyond 255; like
            /// the mismatch flags they are [NotMapped] and never reach the store.
            /// </summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return _sgstAmtValidationFlag; }
                set
                {
                    if (_sgstAmtValidationFlag != value)
                    {
                        _sgstAmtValidationFlag = value;
                        OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// Same lifted comparison as SGSTAmt. For example, 12.5 followed by 12.50 is the same
            /// double, so the second assignment is silent, while 12.5 followed by null raises once
            /// with the name InvCessAmt.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _invCessAmt; }
                set
                {
                    if (_invCessAmt != value)
                    {
                        _invCessAmt = value;
                        // The literal passed to OnPropertyChanged must match the property name
                        // exactly, because listeners pick notifications out by name; renaming the
                        // property without editing this string would leave subscribers waiting on
                        // a name that is never raised.
                        OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get { return _invCessAmtMismatchFlag; }
                set
                {
                    if (_invCessAmtMismatchFlag != value)
                    {
                        _invCessAmtMismatchFlag = value;
                        OnPropertyChanged("InvCessAmtMismatchFlag");
                    }
                }
            }

            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return _invCessAmtValidationFlag; }
                set
                {
                    if (_invCessAmtValidationFlag != value)
                    {
                        _invCessAmtValidationFlag = value;
                        OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// The setter stores whatever total it is given and does no arithmetic from SGSTAmt or
            /// InvCessAmt, so setting a component leaves TotalAmount unchanged and raises no
            /// TotalAmount notification.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _totalAmount; }
                set
                {
                    if (_totalAmount != value)
                    {
                        _totalAmount = value;
                        OnPropertyChanged("TotalAmount");
                    }
                }
            }

            /// <summary>
            /// A byte flag that is not persisted: a freshly constructed instance reports 0, and the
            /// value survives only as long as this object does.
            /// </summary>
            [NotMapped]
            public byte TotalAmountMismatchFlag
            {
                get { return _totalAmountMismatchFlag; }
                set
                {
                    if (_totalAmountMismatchFlag != value)
                    {
                        _totalAmountMismatchFlag = value;
                        OnPropertyChanged("TotalAmountMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// Unlike the flag properties, ErrorMessage and ErrorCode carry no [NotMapped], so they
            /// belong to the persisted shape of the record along with the amounts.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    // String.CompareOrdinal treats two nulls as equal and null as less than any
                    // string, so null to empty raises a change; the comparison is case-sensitive
                    // and byte-wise, so "abc" to "ABC" also raises.
                    if (String.CompareOrdinal(_errorMessage, value) != 0)
                    {
                        _errorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            /// <summary>
            /// Compared ordinally like ErrorMessage, so codes that differ only in case or
            /// surrounding spaces count as different values and each raises its own notification.
            /// </summary>
            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (String.CompareOrdinal(_errorCode, value) != 0)
                    {
                        _errorCode = value;
                        OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// [NotMapped] int, so this flag is remembered only for the lifetime of this object; a
            /// freshly constructed instance starts from 0.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return _payLoadGeneratedFlag; }
                set
                {
                    if (_payLoadGeneratedFlag != value)
                    {
                        _payLoadGeneratedFlag = value;
                        OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }

            /// <summary>
            /// Not persisted, so a byte value set here is lost when the object is discarded;
            /// setting 0 on a fresh instance raises nothing, because the field already holds 0.
            /// </summary>
            [NotMapped]
            public byte ReconcilationFlag
            {
                get { return _reconcilationFlag; }
                set
                {
                    if (_reconcilationFlag != value)
                    {
                        _reconcilationFlag = value;
                        OnPropertyChanged("ReconcilationFlag");
                    }
                }
            }

            /// <summary>
            /// An in-memory string flag; null and empty are distinct under the ordinal comparison,
            /// so clearing it with "" after null raises, and clearing it with null after null does
            /// not.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return _flag; }
                set
                {
                    if (String.CompareOrdinal(_flag, value) != 0)
                    {
                        _flag = value;
                        OnPropertyChanged("Flag");
                    }
                }
            }

            /// <summary>
            /// Also [NotMapped]; switching ViewMode notifies listeners but changes no stored data
            /// and no other property here.
            /// </summary>
            [NotMapped]
            public string ViewMode
            {
                get { return _viewMode; }
                set
                {
                    if (String.CompareOrdinal(_viewMode, value) != 0)
                    {
                        _viewMode = value;
                        OnPropertyChanged("ViewMode");
                    }
                }
            }

            /// <summary>
            /// Explicit add and remove accessors keep the handlers in _propertyChangedHandlers, so OnPropertyChanged
            /// must read _propertyChangedHandlers rather than the event itself.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Delegate += builds a multicast list, so adding the same handler twice registers
                // it twice and it runs twice per change; -= takes off the last matching
                // occurrence, and removing a handler that was never added leaves the list as it
                // was.
                add { _propertyChangedHandlers += value; }
                remove { _propertyChangedHandlers -= value; }
            }

            /// <summary>
            /// Copies the delegate into a local before the null test so that a handler removed on
            /// another thread between the test and the call cannot leave a null to invoke; raising
            /// straight from _propertyChangedHandlers would risk a NullReferenceException.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Handlers run synchronously on the caller's thread in subscription order, so a
                // setter returns only after every handler finishes; an exception thrown by a
                // handler propagates out of the setter after the field has already been updated.
                PropertyChangedEventHandler handler = _propertyChangedHandlers;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [Table("FormGSTR1EcomUrpToBaDetail")]
        public partial class DBEcomUrpToBaDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// None of these fields has an initializer, so on construction ints and flags are 0,
            /// nullable amounts, dates and SrNo are null, and strings are null until a setter runs.
            /// Each public property below wraps exactly one of them.
            /// </summary>
            private int _Id;
            private int _Gstr1Id;
            private string _ctlUploadFlag;
            private string _RTIN;
            private byte _RTINMismatchFlag;
            private int _RTINValidationFlag;
            private string _RTINTradeName;
            /// <summary>
            /// Each Original* field pairs with a current counterpart (OriginalRTIN with RTIN,
            /// OriginalInvoiceDate with InvoiceDate, OriginalInvNo with InvNo), and each has its
            /// own mismatch and validation flags.
            /// </summary>
            private string _OriginalRTIN;
            private byte _OriginalRTINMismatchFlag;
            private int _OriginalRTINValidationFlag;
            private string _OriginalRTINTradeName;
            private string _ActionFlag;
            private double? _SupplierInvoiceVal;
            private int _SupplierInvoiceValValidationFlag;
            private byte _SupplierInvoiceValMismatchFlag;
            private string _InvoiceType;
            private byte _InvoiceTypeMismatchFlag;
            private int _InvoiceTypeValidationFlag;
            private string _SupplyType;
            private byte _SupplyTypeMismatchFlag;
            private int _SupplyTypeValidationFlag;
            private string _POS;
            private byte _POSMismatchFlag;
            private int _POSValidationFlag;
            private DateTime? _InvoiceDate;
            private byte _InvoiceDateMismatchFlag;
            private int _InvoiceDateValidationFlag;
            private DateTime? _OriginalInvoiceDate;
            private byte _OriginalInvoiceDateMismatchFlag;
            private int _OriginalInvoiceDateValidationFlag;
            private string _InvNo;
            private byte _InvNoMismatchFlag;
            private int _InvNoValidationFlag;
            private string _OriginalInvNo;
            private byte _OriginalInvNoMismatchFlag;
            private int _OriginalInvNoValidationFlag;
            private string _Checksum;
            private int? _SrNo;
            private double? _Rate;
            private byte _RateMismatchFlag;
            private int _RateValidationFlag;
            private double? _TaxableValue;
            private byte _TaxableValueMismatchFlag;
            private int _TaxableValueValidationFlag;
            private double? _IGSTAmt;
            private byte _IGSTAmtMismatchFlag;
            private int _IGSTAmtValidationFlag;
            private double? _CGSTAmt;
            private byte _CGSTAmtMismatchFlag;
            private int _CGSTAmtValidationFlag;
            private double? _SGSTAmt;
            private byte _SGSTAmtMismatchFlag;
            private int _SGSTAmtValidationFlag;
            private double? _InvCessAmt;
            private byte _InvCessAmtMismatchFlag;
            private int _InvCessAmtValidationFlag;
            private double? _TotalAmount;
            private byte _TotalAmountMismatchFlag;
            private string _ErrorMessage;
            private string _ErrorCode;
            private int _PayLoadGeneratedFlag;
            private byte _ReconcilationFlag;
            private string _Flag;
            private string _ViewMode;

            /// <summary>
            /// [Key] marks Id as the primary key for the table mapping. As a plain int it starts at
            /// 0, and the setter raises only on a real change, so assigning the same key again
            /// stays silent.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _Id; }
                set
                {
                    if (_Id != value)
                    {
                        _Id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            /// <summary>
            /// [Required] marks the column as non-nullable; an int cannot hold null, so a value is
            /// always present and an unset instance simply reports 0.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get { return _Gstr1Id; }
                set
                {
                    if (_Gstr1Id != value)
                    {
                        _Gstr1Id = value;
                        OnPropertyChanged("Gstr1Id");
                    }
                }
            }

            /// <summary>
            /// Stored string compared ordinally: values that differ only in case or trailing spaces
            /// count as changes, so "A" to "A " raises.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    if (String.CompareOrdinal(_ctlUploadFlag, value) != 0)
                    {
                        _ctlUploadFlag = value;
                        OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            /// <summary>
            /// RTIN is stored, while its MismatchFlag, ValidationFlag and TradeName companions
            /// below are [NotMapped], so a save keeps only the identifier; those companions must be
            /// set again on each new instance.
            /// </summary>
            public string RTIN
            {
                get { return _RTIN; }
                set
                {
                    if (String.CompareOrdinal(_RTIN, value) != 0)
                    {
                        _RTIN = value;
                        OnPropertyChanged("RTIN");
                    }
                }
            }

            [NotMapped]
            public byte RTINMismatchFlag
            {
                get { return _RTINMismatchFlag; }
                set
                {
                    if (_RTINMismatchFlag != value)
                    {
                        _RTINMismatchFlag = value;
                        OnPropertyChanged("RTINMismatchFlag");
                    }
                }
            }

            [NotMapped]
            public int RTINValidationFlag
            {
                get { return _RTINValidationFlag; }
                set
                {
                    if (_RTINValidationFlag != value)
                    {
                        _RTINValidationFlag = value;
                        OnPropertyChanged("RTINValidationFlag");
                    }
                }
            }

            /// <summary>
            /// The trade name is kept in memory only and is compared ordinally, so filling it in
            /// repeatedly with identical text raises a single notification.
            /// </summary>
            [NotMapped]
            public string RTINTradeName
            {
                get { return _RTINTradeName; }
                set
                {
                    if (String.CompareOrdinal(_RTINTradeName, value) != 0)
                    {
                        _RTINTradeName = value;
                        OnPropertyChanged("RTINTradeName");
                    }
                }
            }

            /// <summary>
            /// Stored alongside RTIN as a separate column; setting one never touches the other, so
            /// keeping them consistent rests with the caller.
            /// </summary>
            public string OriginalRTIN
            {
                get { return _OriginalRTIN; }
                set
                {
                    if (String.CompareOrdinal(_OriginalRTIN, value) != 0)
                    {
                        _OriginalRTIN = value;
                        OnPropertyChanged("OriginalRTIN");
                    }
                }
            }

            [NotMapped]
            public byte OriginalRTINMismatchFlag
            {
                get { return _OriginalRTINMismatchFlag; }
                set
                {
                    if (_OriginalRTINMismatchFlag != value)
                    {
                        _OriginalRTINMismatchFlag = value;
                        OnPropertyChanged("OriginalRTINMismatchFlag");
                    }
                }
            }

            [NotMapped]
            public int OriginalRTINValidationFlag
            {
                get { return _OriginalRTINValidationFlag; }
                set
                {
                    if (_OriginalRTINValidationFlag != value)
                    {
                        _OriginalRTINValidationFlag = value;
                        OnPropertyChanged("OriginalRTINValidationFlag");
                    }
                }
            }

            [NotMapped]
            public string OriginalRTINTradeName
            {
                get { return _OriginalRTINTradeName; }
                set
                {
                    if (String.CompareOrdinal(_OriginalRTINTradeName, value) != 0)
                    {
                        _OriginalRTINTradeName = value;
                        OnPropertyChanged("OriginalRTINTradeName");
                    }
                }
            }

            /// <summary>
            /// A persisted string; like the other string setters it raises whenever the ordinal
            /// comparison differs, including a change from null to "".
            /// </summary>
            public string ActionFlag
            {
                get { return _ActionFlag; }
                set
                {
                    if (String.CompareOrdinal(_ActionFlag, value) != 0)
                    {
                        _ActionFlag = value;
                        OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>
            /// Unlike Rate and TaxableValue this amount carries no DefaultValue attribute, but the
            /// difference is metadata only; the backing field starts null in both cases.
            /// </summary>
            public double? SupplierInvoiceVal
            {
                get { return _SupplierInvoiceVal; }
                set
                {
                    if (_SupplierInvoiceVal != value)
                    {
                        _SupplierInvoiceVal = value;
                        OnPropertyChanged("SupplierInvoiceVal");
                    }
                }
            }

            [NotMapped]
            public int SupplierInvoiceValValidationFlag
            {
                get { return _SupplierInvoiceValValidationFlag; }
                set
                {
                    if (_SupplierInvoiceValValidationFlag != value)
                    {
                        _SupplierInvoiceValValidationFlag = value;
                        OnPropertyChanged("SupplierInvoiceValValidationFlag");
                    }
                }
            }

            [NotMapped]
            public byte SupplierInvoiceValMismatchFlag
            {
                get { return _SupplierInvoiceValMismatchFlag; }
                set
                {
                    if (_SupplierInvoiceValMismatchFlag != value)
                    {
                        _SupplierInvoiceValMismatchFlag = value;
                        OnPropertyChanged("SupplierInvoiceValMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// Persisted string compared ordinally, so case matters: changing the value only in its
            /// letter case still counts as a change and notifies.
            /// </summary>
            public string InvoiceType
            {
                get { return _InvoiceType; }
                set
                {
                    if (String.CompareOrdinal(_InvoiceType, value) != 0)
                    {
                        _InvoiceType = value;
                        OnPropertyChanged("InvoiceType");
                    }
                }
            }

            [NotMapped]
            public byte InvoiceTypeMismatchFlag
            {
                get { return _InvoiceTypeMismatchFlag; }
                set
                {
                    if (_InvoiceTypeMismatchFlag != value)
                    {
                        _InvoiceTypeMismatchFlag = value;
                        OnPropertyChanged("InvoiceTypeMismatchFlag");
                    }
                }
            }

            [NotMapped]
            public int InvoiceTypeValidationFlag
            {
                get { return _InvoiceTypeValidationFlag; }
                set
                {
                    if (_InvoiceTypeValidationFlag != value)
                    {
                        _InvoiceTypeValidationFlag = value;
                        OnPropertyChanged("InvoiceTypeValidationFlag");
                    }
                }
            }

            public string SupplyType
            {
                get { return _SupplyType; }
                set
                {
                    if (String.CompareOrdinal(_SupplyType, value) != 0)
                    {
                        _SupplyType = value;
                        OnPropertyChanged("SupplyType");
                    }
                }
            }

            [NotMapped]
            public byte SupplyTypeMismatchFlag
            {
                get { return _SupplyTypeMismatchFlag; }
                set
                {
                    if (_SupplyTypeMismatchFlag != value)
                    {
                        _SupplyTypeMismatchFlag = value;
                        OnPropertyChanged("SupplyTypeMismatchFlag");
                    }
                }
            }

            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get { return _SupplyTypeValidationFlag; }
                set
                {
                    if (_SupplyTypeValidationFlag != value)
                    {
                        _SupplyTypeValidationFlag = value;
                        OnPropertyChanged("SupplyTypeValidationFlag");
                    }
                }
            }

            /// <summary>
            /// Stored as a string, not a number, so leading zeros are significant: "07" and "7" are
            /// different values and switching between them raises.
            /// </summary>
            public string POS
            {
                get { return _POS; }
                set
                {
                    if (String.CompareOrdinal(_POS, value) != 0)
                    {
                        _POS = value;
                        OnPropertyChanged("POS");
                    }
                }
            }

            [NotMapped]
            public byte POSMismatchFlag
            {
                get { return _POSMismatchFlag; }
                set
                {
                    if (_POSMismatchFlag != value)
                    {
                        _POSMismatchFlag = value;
                        OnPropertyChanged("POSMismatchFlag");
                    }
                }
            }

            [NotMapped]
            public int POSValidationFlag
            {
                get { return _POSValidationFlag; }
                set
                {
                    if (_POSValidationFlag != value)
                    {
                        _POSValidationFlag = value;
                        OnPropertyChanged("POSValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DisplayFormat affects display only (two-digit day, two-digit month and four-digit
            /// year joined by hyphens) and does not change the stored DateTime or how input is
            /// parsed; with ApplyFormatInEditMode left false, edit fields are not formatted this
            /// way.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? InvoiceDate
            {
                get { return _InvoiceDate; }
                set
                {
                    // DateTime? equality includes the time of day, so two values on the same
                    // calendar day with different times are unequal and raise. It ignores Kind, so
                    // the same ticks with a different Kind are treated as equal, the old value
                    // with its Kind is kept, and nothing is raised.
                    if (_InvoiceDate != value)
                    {
                        _InvoiceDate = value;
                        OnPropertyChanged("InvoiceDate");
                    }
                }
            }

            [NotMapped]
            public byte InvoiceDateMismatchFlag
            {
                get { return _InvoiceDateMismatchFlag; }
                set
                {
                    if (_InvoiceDateMismatchFlag != value)
                    {
                        _InvoiceDateMismatchFlag = value;
                        OnPropertyChanged("InvoiceDateMismatchFlag");
                    }
                }
            }

            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return _InvoiceDateValidationFlag; }
                set
                {
                    if (_InvoiceDateValidationFlag != value)
                    {
                        _InvoiceDateValidationFlag = value;
                        OnPropertyChanged("InvoiceDateValidationFlag");
                    }
                }
            }

            /// <summary>
            /// Carries the same display-only format as InvoiceDate, and its setter follows the same
            /// tick-based comparison.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? OriginalInvoiceDate
            {
                get { return _OriginalInvoiceDate; }
                set
                {
                    if (_OriginalInvoiceDate != value)
                    {
                        _OriginalInvoiceDate = value;
                        OnPropertyChanged("OriginalInvoiceDate");
                    }
                }
            }

            [NotMapped]
            public byte OriginalInvoiceDateMismatchFlag
            {
                get { return _OriginalInvoiceDateMismatchFlag; }
                set
                {
                    if (_OriginalInvoiceDateMismatchFlag != value)
                    {
                        _OriginalInvoiceDateMismatchFlag = value;
                        OnPropertyChanged("OriginalInvoiceDateMismatchFlag");
                    }
                }
            }

            [NotMapped]
            public int OriginalInvoiceDateValidationFlag
            {
                get { return _OriginalInvoiceDateValidationFlag; }
                set
                {
                    if (_OriginalInvoiceDateValidationFlag != value)
                    {
                        _OriginalInvoiceDateValidationFlag = value;
                        OnPropertyChanged("OriginalInvoiceDateValidationFlag");
                    }
                }
            }

            /// <summary>
            /// Invoice numbers are compared ordinally, so a number entered with different letter
            /// case or extra whitespace is a new value and raises.
            /// </summary>
            public string InvNo
            {
                get { return _InvNo; }
                set
                {
                    if (String.CompareOrdinal(_InvNo, value) != 0)
                    {
                        _InvNo = value;
                        OnPropertyChanged("InvNo");
                    }
                }
            }

            [NotMapped]
            public byte InvNoMismatchFlag
            {
                get { return _InvNoMismatchFlag; }
                set
                {
                    if (_InvNoMismatchFlag != value)
                    {
                        _InvNoMismatchFlag = value;
                        OnPropertyChanged("InvNoMismatchFlag");
                    }
                }
            }

            [NotMapped]
            public int InvNoValidationFlag
            {
                get { return _InvNoValidationFlag; }
                set
                {
                    if (_InvNoValidationFlag != value)
                    {
                        _InvNoValidationFlag = value;
                        OnPropertyChanged("InvNoValidationFlag");
                    }
                }
            }

            /// <summary>
            /// Independent of InvNo; the setter neither copies nor checks InvNo, so a record can
            /// hold any combination of the two.
            /// </summary>
            public string OriginalInvNo
            {
                get { return _OriginalInvNo; }
                set
                {
                    if (String.CompareOrdinal(_OriginalInvNo, value) != 0)
                    {
                        _OriginalInvNo = value;
                        OnPropertyChanged("OriginalInvNo");
                    }
                }
            }

            [NotMapped]
            public byte OriginalInvNoMismatchFlag
            {
                get { return _OriginalInvNoMismatchFlag; }
                set
                {
                    if (_OriginalInvNoMismatchFlag != value)
                    {
                        _OriginalInvNoMismatchFlag = value;
                        OnPropertyChanged("OriginalInvNoMismatchFlag");
                    }
                }
            }

            [NotMapped]
            public int OriginalInvNoValidationFlag
            {
                get { return _OriginalInvNoValidationFlag; }
                set
                {
                    if (_OriginalInvNoValidationFlag != value)
                    {
                        _OriginalInvNoValidationFlag = value;
                        OnPropertyChanged("OriginalInvNoValidationFlag");
                    }
                }
            }

            /// <summary>
            /// The setter only stores what it is given; none of the setters shown recalculates
            /// Checksum when other fields change.
            /// </summary>
            public string Checksum
            {
                get { return _Checksum; }
                set
                {
                    if (String.CompareOrdinal(_Checksum, value) != 0)
                    {
                        _Checksum = value;
                        OnPropertyChanged("Checksum");
                    }
                }
            }

            /// <summary>
            /// Nullable, so null and 0 are distinct: moving from null to 0 raises, while assigning
            /// 0 twice raises once.
            /// </summary>
            public int? SrNo
            {
                get { return _SrNo; }
                set
                {
                    if (_SrNo != value)
                    {
                        _SrNo = value;
                        OnPropertyChanged("SrNo");
                    }
                }
            }

            /// <summary>
            /// DefaultValue(0) is metadata only, so Rate starts null, not 0; code that reads
            /// Rate.Value on a fresh instance throws InvalidOperationException.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _Rate; }
                set
                {
                    if (_Rate != value)
                    {
                        _Rate = value;
                        OnPropertyChanged("Rate");
                    }
                }
            }

            [NotMapped]
            public byte RateMismatchFlag
            {
                get { return _RateMismatchFlag; }
                set
                {
                    if (_RateMismatchFlag != value)
                    {
                        _RateMismatchFlag = value;
                        OnPropertyChanged("RateMismatchFlag");
                    }
                }
            }

            [NotMapped]
            public int RateValidationFlag
            {
                get { return _RateValidationFlag; }
                set
                {
                    if (_RateValidationFlag != value)
                    {
                        _RateValidationFlag = value;
                        OnPropertyChanged("RateValidationFlag");
                    }
                }
            }

            /// <summary>
            /// Like the other amounts this is a double, so decimal money values may not be exact:
            /// 0.1 + 0.2 gives 0.30000000000000004, which the setter treats as different from 0.3
            /// and raises.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _TaxableValue; }
                set
                {
                    if (_TaxableValue != value)
                    {
                        _TaxableValue = value;
                        OnPropertyChanged("TaxableValue");
                    }
                }
            }
        }
    }
}
