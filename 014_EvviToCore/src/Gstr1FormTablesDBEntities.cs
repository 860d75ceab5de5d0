/*
 * Holds two change-notifying row classes, nested in the partial Gstr1 class, whose properties pair
 * each stored value with byte mismatch flags and int validation flags. Every setter compares the
 * incoming value with its backing field and, only when they differ, stores it and calls
 * OnPropertyChanged with the property's name, which raises PropertyChanged to subscribers. Entity
 * Framework data annotations decide persistence: DBEcomUrpToCDetail maps to a named table keyed on
 * Id, and properties marked NotMapped live only on the object. The shown setters never set a flag
 * when its value changes, so callers assign flags directly.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class Gstr1 : INotifyPropertyChanged
    {
        #region 4.E-Commerce UR to B Tab
        public partial class DBEcomUrpToBDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// Validation flags in this class are int, while mismatch flags are byte, so a mismatch
            /// flag holds only 0 to 255 and a larger cast value would wrap.
            /// </summary>
            private int _supplierInvoiceValValidationFlag;
            private byte _supplierInvoiceValMismatchFlag;
            private string _invoiceType;
            private byte _invoiceTypeMismatchFlag;
            private int _invoiceTypeValidationFlag;
            private DateTime? _invoiceDate;
            private byte _invoiceDateMismatchFlag;
            private int _invoiceDateValidationFlag;
            private string _invNo;
            private byte _invNoMismatchFlag;
            private int _invNoValidationFlag;
            private byte _taxableValueFlag;
            private string _rTINTradeName;
            private string _viewMode;
            private double? _supplierInvoiceVal;
            /// <summary>
            /// [NonSerialized] keeps the subscriber list out of formatter-based serialization, so a
            /// deserialized copy starts with no listeners and must be subscribed again.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
           
            /// <summary>
            /// NotMapped makes Entity Framework leave this property out of the table mapping, so
            /// its value is never saved and reads back as zero on every freshly loaded row.
            /// </summary>
            [NotMapped]
            public int RTINValidationFlag
            {
                get
                {
                    return _RTINValidationFlag;
                }
                set
                {
                    // Comparing first means assigning the current value again is silent, so a
                    // listener sees one notification per real change and no event loops arise when
                    // a handler writes back the same value.
                    if (_RTINValidationFlag != value)
                    {
                        _RTINValidationFlag = value;
                        // The string passed here must match the property name exactly, because
                        // bindings match notifications by name; a misspelt name updates the field
                        // but refreshes nothing.
                        OnPropertyChanged("RTINValidationFlag");
                    }
                }
            }
            /// <summary>
            /// String inequality in C# compares contents, so assigning an equal string held in a
            /// different instance raises no event, while going from null to an empty string does
            /// raise one.
            /// </summary>
            [NotMapped]
            public string RTINTradeName
            {
                get
                {
                    return _rTINTradeName;
                }
                set
                {
                    if (_rTINTradeName != value)
                    {
                        _rTINTradeName = value;
                        OnPropertyChanged("RTINTradeName");
                    }
                }
            }
            /// <summary>
            /// ActionFlag carries no NotMapped attribute, so unlike the flag properties around it,
            /// it takes part in Entity Framework mapping.
            /// </summary>
            public string ActionFlag
            {
                get
                {
                    return _actionFlag;
                }
                set
                {
                    if (_actionFlag != value)
                    {
                        _actionFlag = value;
                        OnPropertyChanged("ActionFlag");
                    }
                }
            }
            /// <summary>
            /// For double? the != operator is lifted: null against a number counts as a change,
            /// null against null does not, so clearing an already null value is silent.
            /// </summary>
            public double? SupplierInvoiceVal
            {
                get
                {
                    return _supplierInvoiceVal;
                }
                set
                {
                    // A NaN compares unequal to everything, itself included, so assigning NaN when
                    // the field already holds NaN still stores it and raises the event each time.
                    if (_supplierInvoiceVal != value)
                    {
                        _supplierInvoiceVal = value;
                        OnPropertyChanged("SupplierInvoiceVal");
                    }
                }
            }
            /// <summary>
            /// Paired with SupplierInvoiceVal by name only; changing the value does not touch this
            /// flag, so whatever validates the row sets it separately.
            /// </summary>
            [NotMapped]
            public int SupplierInvoiceValValidationFlag
            {
                get
                {
                    return _supplierInvoiceValValidationFlag;
                }
                set
                {
                    if (_supplierInvoiceValValidationFlag != value)
                    {
                        _supplierInvoiceValValidationFlag = value;
                        OnPropertyChanged("SupplierInvoiceValValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Mismatch flags are held apart from the value they describe, so a row can carry a
            /// changed value and a stale flag until the comparing code updates the flag.
            /// </summary>
            [NotMapped]
            public byte SupplierInvoiceValMismatchFlag
            {
                get
                {
                    return _supplierInvoiceValMismatchFlag;
                }
                set
                {
                    if (_supplierInvoiceValMismatchFlag != value)
                    {
                        _supplierInvoiceValMismatchFlag = value;
                        OnPropertyChanged("SupplierInvoiceValMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// InvoiceType is a mapped column; its two flags below are NotMapped and exist only
            /// while the object lives.
            /// </summary>
            public string InvoiceType
            {
                get
                {
                    return _invoiceType;
                }
                set
                {
                    // Same value-based string comparison as the other string properties: only
                    // differing contents store and notify.
                    if (_invoiceType != value)
                    {
                        _invoiceType = value;
                        OnPropertyChanged("InvoiceType");
                    }
                }
            }
            /// <summary>
            /// Defaults to zero on construction and after each load, because this NotMapped byte
            /// has no column to restore it from.
            /// </summary>
            [NotMapped]
            public byte InvoiceTypeMismatchFlag
            {
                get
                {
                    return _invoiceTypeMismatchFlag;
                }
                set
                {
                    if (_invoiceTypeMismatchFlag != value)
                    {
                        _invoiceTypeMismatchFlag = value;
                        OnPropertyChanged("InvoiceTypeMismatchFlag");
                    }
                }
            }
            [NotMapped]
            public int InvoiceTypeValidationFlag
            {
                get
                {
                    return _invoiceTypeValidationFlag;
                }
                set
                {
                    if (_invoiceTypeValidationFlag != value)
                    {
                        _invoiceTypeValidationFlag = value;
                        OnPropertyChanged("InvoiceTypeValidationFlag");
                    }
                }
            }
            /// <summary>
            /// SupplyType follows the mapped value plus two NotMapped flags pattern used for most
            /// fields here.
            /// </summary>
            public string SupplyType
            {
                get
                {
                    return _supplyType;
                }
                set
                {
                    if (_supplyType != value)
                    {
                        _supplyType = value;
                        OnPropertyChanged("SupplyType");
                    }
                }
            }
            /// <summary>
            /// Each flag raises its own PropertyChanged, so setting a value and its two flags
            /// produces up to three separate notifications, in the order the caller assigns them.
            /// </summary>
            [NotMapped]
            public byte SupplyTypeMismatchFlag
            {
                get
                {
                    return _supplyTypeMismatchFlag;
                }
                set
                {
                    if (_supplyTypeMismatchFlag != value)
                    {
                        _supplyTypeMismatchFlag = value;
                        OnPropertyChanged("SupplyTypeMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// The notification name "SupplyTypeValidationFlag" matches the property name, which is
            /// what bindings look up.
            /// </summary>
            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get
                {
                    return _SupplyTypeValidationFlag;
                }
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
            /// POS is stored as a string, so any place-of-supply format checks must happen outside
            /// this setter, which accepts any text, null included.
            /// </summary>
            public string POS
            {
                get
                {
                    return _pos;
                }
                set
                {
                    if (_pos != value)
                    {
                        _pos = value;
                        OnPropertyChanged("POS");
                    }
                }
            }

            /// <summary>
            /// Raises "POSMismatchFlag" when the byte changes; assigning the same byte again is
            /// silent.
            /// </summary>
            [NotMapped]
            public byte POSMismatchFlag
            {
                get
                {
                    return _POSMismatchFlag;
                }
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
                get
                {
                    return _POSValidationFlag;
                }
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
            /// DisplayFormat affects only display layers that read the attribute, showing two-digit
            /// day, two-digit month and four-digit year joined by dashes; it changes neither the
            /// stored DateTime nor ToString.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? InvoiceDate
            {
                get
                {
                    return _invoiceDate;
                }
                set
                {
                    // DateTime equality compares ticks only and ignores Kind, so assigning the
                    // same instant with a different Kind raises nothing and leaves the old Kind in
                    // the field.
                    if (_invoiceDate != value)
                    {
                        _invoiceDate = value;
                        OnPropertyChanged("InvoiceDate");
                    }
                }
            }
            [NotMapped]
            public byte InvoiceDateMismatchFlag
            {
                get
                {
                    return _invoiceDateMismatchFlag;
                }
                set
                {
                    if (_invoiceDateMismatchFlag != value)
                    {
                        _invoiceDateMismatchFlag = value;
                        OnPropertyChanged("InvoiceDateMismatchFlag");
                    }
                }
            }
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get
                {
                    return _invoiceDateValidationFlag;
                }
                set
                {
                    if (_invoiceDateValidationFlag != value)
                    {
                        _invoiceDateValidationFlag = value;
                        OnPropertyChanged("InvoiceDateValidationFlag");
                    }
                }
            }
            /// <summary>
            /// InvNo is text, so leading zeros and letters are kept as entered and comparison is
            /// case-sensitive and exact.
            /// </summary>
            public string InvNo
            {
                get
                {
                    return _invNo;
                }
                set
                {
                    if (_invNo != value)
                    {
                        _invNo = value;
                        OnPropertyChanged("InvNo");
                    }
                }
            }
            [NotMapped]
            public byte InvNoMismatchFlag
            {
                get
                {
                    return _invNoMismatchFlag;
                }
                set
                {
                    if (_invNoMismatchFlag != value)
                    {
                        _invNoMismatchFlag = value;
                        OnPropertyChanged("InvNoMismatchFlag");
                    }
                }
            }
            [NotMapped]
            public int InvNoValidationFlag
            {
                get
                {
                    return _invNoValidationFlag;
                }
                set
                {
                    if (_invNoValidationFlag != value)
                    {
                        _invNoValidationFlag = value;
                        OnPropertyChanged("InvNoValidationFlag");
                    }
                }
            }
            /// <summary>
            /// The property is named Checksum while its notification string is "Checksum";
            /// listeners must use that spelling.
            /// </summary>
            public string Checksum
            {
                get
                {
                    return _checkSum;
                }
                set
                {
                    if (_checkSum != value)
                    {
                        _checkSum = value;
                        OnPropertyChanged("Checksum");
                    }
                }
            }
            /// <summary>
            /// A nullable int, so null and zero are separate states, and moving between them counts
            /// as a change that notifies.
            /// </summary>
            public int? SrNo
            {
                get
                {
                    return _SrNo;
                }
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
            /// DefaultValue is metadata only: it does not initialise the field, so Rate starts as
            /// null until assigned, and tools that honour the attribute compare against integer 0.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get
                {
                    return _rate;
                }
                set
                {
                    // Rate, like the other amounts here, is a double, so sums of decimal amounts
                    // can carry binary rounding, and exact equality in this check treats 0.1+0.2
                    // and 0.3 as different values.
                    if (_rate != value)
                    {
                        _rate = value;
                        OnPropertyChanged("Rate");
                    }
                }
            }
            [NotMapped]
            public byte RateMismatchFlag
            {
                get
                {
                    return _RateMismatchFlag;
                }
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
                get
                {
                    return _RateValidationFlag;
                }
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
            /// Starts null despite DefaultValue(0); a reader that treats null as zero must do so
            /// itself.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get
                {
                    return _taxableValue;
                }
                set
                {
                    if (_taxableValue != value)
                    {
                        _taxableValue = value;
                        OnPropertyChanged("TaxableValue");
                    }
                }
            }
            /// <summary>
            /// Here the mismatch flag for TaxableValue is named TaxableValueFlag and notifies under
            /// that name, whereas DBEcomUrpToCDetail uses TaxableValueMismatchFlag, so code shared
            /// across both classes cannot use one name.
            /// </summary>
            [NotMapped]
            public byte TaxableValueFlag
            {
                get
                {
                    return _taxableValueFlag;
                }
                set
                {
                    if (_taxableValueFlag != value)
                    {
                        _taxableValueFlag = value;
                        OnPropertyChanged("TaxableValueFlag");
                    }
                }
            }
            /// <summary>
            /// An int validation flag, NotMapped, so it must be recomputed after each load rather
            /// than read from the database.
            /// </summary>
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get
                {
                    return _TaxableValueValidationFlag;
                }
                set
                {
                    if (_TaxableValueValidationFlag != value)
                    {
                        _TaxableValueValidationFlag = value;
                        OnPropertyChanged("TaxableValueValidationFlag");
                    }
                }
            }
            /// <summary>
            /// The three tax amounts and the cess are independent nullable doubles; no setter
            /// recomputes TotalAmount when one of them changes.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get
                {
                    return _iGSTAmt;
                }
                set
                {
                    if (_iGSTAmt != value)
                    {
                        _iGSTAmt = value;
                        OnPropertyChanged("IGSTAmt");
                    }
                }
            }
            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get
                {
                    return _IGSTAmtMismatchFlag;
                }
                set
                {
                    if (_IGSTAmtMismatchFlag != value)
                    {
                        _IGSTAmtMismatchFlag = value;
                        OnPropertyChanged("IGSTAmtMismatchFlag");
                    }
                }
            }
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get
                {
                    return _IGSTAmtValidationFlag;
                }
                set
                {
                    if (_IGSTAmtValidationFlag != value)
                    {
                        _IGSTAmtValidationFlag = value;
                        OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// CGSTAmt follows the same pattern: mapped value, null until set, notify only on
            /// change.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get
                {
                    return _cGSTAmt;
                }
                set
                {
                    if (_cGSTAmt != value)
                    {
                        _cGSTAmt = value;
                        OnPropertyChanged("CGSTAmt");
                    }
                }
            }
            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get
                {
                    return _CGSTAmtMismatchFlag;
                }
                set
                {
                    if (_CGSTAmtMismatchFlag != value)
                    {
                        _CGSTAmtMismatchFlag = value;
                        OnPropertyChanged("CGSTAmtMismatchFlag");
                    }
                }
            }
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get
                {
                    return _CGSTAmtValidationFlag;
                }
                set
                {
                    if (_CGSTAmtValidationFlag != value)
                    {
                        _CGSTAmtValidationFlag = value;
                        OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// SGSTAmt is set independently of CGSTAmt; nothing here keeps the two in step.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get
                {
                    return _sGSTAmt;
                }
                set
                {
                    if (_sGSTAmt != value)
                    {
                        _sGSTAmt = value;
                        OnPropertyChanged("SGSTAmt");
                    }
                }
            }
            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get
                {
                    return _SGSTAmtMismatchFlag;
                }
                set
                {
                    if (_SGSTAmtMismatchFlag != value)
                    {
                        _SGSTAmtMismatchFlag = value;
                        OnPropertyChanged("SGSTAmtMismatchFlag");
                    }
                }
            }
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get
                {
                    return _SGSTAmtValidationFlag;
                }
                set
                {
                    if (_SGSTAmtValidationFlag != value)
                    {
                        _SGSTAmtValidationFlag = value;
                        OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// InvCessAmt has both a byte mismatch flag and an int validation flag, each NotMapped.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get
                {
                    return _invCessAmt;
                }
                set
                {
                    if (_invCessAmt != value)
                    {
                        _invCessAmt = value;
                        OnPropertyChanged("InvCessAmt");
                    }
                }
            }
            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get
                {
                    return _InvCessAmtMismatchFlag;
                }
                set
                {
                    if (_InvCessAmtMismatchFlag != value)
                    {
                        _InvCessAmtMismatchFlag = value;
                        OnPropertyChanged("InvCessAmtMismatchFlag");
                    }
                }
            }
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get
                {
                    return _InvCessAmtValidationFlag;
                }
                set
                {
                    if (_InvCessAmtValidationFlag != value)
                    {
                        _InvCessAmtValidationFlag = value;
                        OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// TotalAmount is stored as given, not derived: setting IGSTAmt to 18 and TaxableValue
            /// to 100 leaves TotalAmount unchanged until a caller assigns 118 or any other number.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get
                {
                    return _totalAmount;
                }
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
            /// The only flag shown for TotalAmount is this byte mismatch flag.
            /// </summary>
            [NotMapped]
            public byte TotalAmountMismatchFlag
            {
                get
                {
                    return _TotalAmountMismatchFlag;
                }
                set
                {
                    if (_TotalAmountMismatchFlag != value)
                    {
                        _TotalAmountMismatchFlag = value;
                        OnPropertyChanged("TotalAmountMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// ErrorMessage and ErrorCode are mapped strings, so unlike the flags they survive a
            /// save and reload.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return _ErrorMessage;
                }
                set
                {
                    if (_ErrorMessage != value)
                    {
                        _ErrorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }
            public string ErrorCode
            {
                get
                {
                    return _ErrorCode;
                }
                set
                {
                    if (_ErrorCode != value)
                    {
                        _ErrorCode = value;
                        OnPropertyChanged("ErrorCode");
                    }
                }
            }
            /// <summary>
            /// Although named like a state marker, this int is NotMapped and is lost on reload like
            /// the other flags.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get
                {
                    return _PayLoadGeneratedFlag;
                }
                set
                {
                    if (_PayLoadGeneratedFlag != value)
                    {
                        _PayLoadGeneratedFlag = value;
                        OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }
            /// <summary>
            /// A NotMapped byte; its value is kept only in memory.
            /// </summary>
            [NotMapped]
            public byte ReconcilationFlag
            {
                get
                {
                    return _ReconcilationFlag;
                }
                set
                {
                    if (_ReconcilationFlag != value)
                    {
                        _ReconcilationFlag = value;
                        OnPropertyChanged("ReconcilationFlag");
                    }
                }
            }
            /// <summary>
            /// Flag is a NotMapped string, so null is its starting value and its reset value after
            /// a load.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get
                {
                    return _flag;
                }
                set
                {
                    if (_flag != value)
                    {
                        _flag = value;
                        OnPropertyChanged("Flag");
                    }
                }
            }
            /// <summary>
            /// ViewMode is NotMapped, so it never reaches the database and is held only on this
            /// object.
            /// </summary>
            [NotMapped]
            public string ViewMode
            {
                get
                {
                    return _viewMode;
                }
                set
                {
                    if (_viewMode != value)
                    {
                        _viewMode = value;
                        OnPropertyChanged("ViewMode");
                    }
                }
            }

            #region Notify Property Changes

            /// <summary>
            /// The event is declared with explicit add and remove accessors over the _propertyChanged delegate,
            /// so OnPropertyChanged must read that same field; subscribing here and raising from
            /// any other delegate would reach no listener. Combining delegates with += and -= is
            /// not atomic, so subscribers added on several threads at once can be lost.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    _propertyChanged += value;
                }
                remove
                {
                    _propertyChanged -= value;
                }
            }
            
            /// <summary>
            /// Virtual, so a derived class can add work around notification; an override that skips
            /// the base call stops PropertyChanged from reaching any subscriber.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local before testing it means a subscriber removed on
                // another thread between the null check and the call cannot turn the invocation
                // into a null dereference.
                PropertyChangedEventHandler handler = _propertyChanged;
                if (handler != null)
                {
                    // A new PropertyChangedEventArgs is built per call; an exception thrown by one
                    // handler stops later handlers in the list from running and propagates out of
                    // the property setter.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion
        }
        #endregion

        #region 5.E-Commerce UR to C Tab
        [Table("FormGSTR1EcomUrpToCDetail")]
        public partial class DBEcomUrpToCDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// The key column; Entity Framework treats zero as not yet assigned for a new row when
            /// the database generates the key.
            /// </summary>
            private int _id;
            private int _gstr1Id;
            private string _ctlUploadFlag;
            private string _actionFlag;
            private string _pos;
            private byte _posMismatchFlag;
            private int _posValidationFlag;
            private string _checksum;
            private double? _rate;
            private byte _rateMismatchFlag;
            private int _rateValidationFlag;
            private double? _taxableValue;
            private byte _taxableValueMismatchFlag;
            private int _taxableValueValidationFlag;
            private double? _iGSTAmt;
            private byte _iGSTAmtMismatchFlag;
            private int _iGSTAmtValidationFlag;
            private double? _cGSTAmt;
            private byte _cGSTAmtMismatchFlag;
            private int _cGSTAmtValidationFlag;
            private double? _sGSTAmt;
            private byte _sGSTAmtMismatchFlag;
            private int _sGSTAmtValidationFlag;
            private double? _invCessAmt;
            private byte _invCessAmtMismatchFlag;
            private int _invCessAmtValidationFlag;
            private double? _totalAmount;
            private byte _totalAmountMismatchFlag;
            private string _errorMessage;
            private string _errorCode;
            private int _payLoadGeneratedFlag;
            private byte _reconcilationFlag;
            private string _flag;
            private string _viewMode;
            private string _rtinTradeName;
            private int _rtinValidationFlag;
            /// <summary>
            /// [NonSerialized] keeps subscribers out of formatter-based serialization so a
            /// deserialized row starts with none.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            /// <summary>
            /// Key() marks Id as the primary key of the FormGSTR1EcomUrpToCDetail table named on
            /// the class.
            /// </summary>
            [Key()]
            public int Id
            {
                get
                {
                    return _id;
                }
                set
                {
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }
            /// <summary>
            /// Required on a non-nullable int can never fail validation, because the property
            /// always has a value; zero passes just as any other number does.
            /// </summary>
            [Required()]
            public int Gstr1Id
            {
                get
                {
                    return _gstr1Id;
                }
                set
                {
                    if (_gstr1Id != value)
                    {
                        _gstr1Id = value;
                        OnPropertyChanged("Gstr1Id");
                    }
                }
            }
            /// <summary>
            /// The property name starts in lower case and the notification uses the same
            /// "ctlUploadFlag" spelling, so listeners must match that casing exactly.
            /// </summary>
            public string ctlUploadFlag
            {
                get
                {
                    return _ctlUploadFlag;
                }
                set
                {
                    if (_ctlUploadFlag != value)
                    {
                        _ctlUploadFlag = value;
                        // Raised only after the field is stored, so a handler reading
                        // ctlUploadFlag sees the new value.
                        OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }
            /// <summary>
            /// A mapped string; equal contents assigned again raise no event.
            /// </summary>
            public string ActionFlag
            {
                get
                {
                    return _actionFlag;
                }
                set
                {
                    if (_actionFlag != value)
                    {
                        _actionFlag = value;
                        OnPropertyChanged("ActionFlag");
                    }
                }
            }
            /// <summary>
            /// POS here is also mapped and stored as free text with no format check in the setter.
            /// </summary>
            public string POS
            {
                get
                {
                    return _pos;
                }
                set
                {
                    if (_pos != value)
                    {
                        _pos = value;
                        OnPropertyChanged("POS");
                    }
                }
            }

            /// <summary>
            /// NotMapped() with parentheses is the same attribute as NotMapped; the property is
            /// excluded from the table mapping either way.
            /// </summary>
            [NotMapped()]
            public byte POSMismatchFlag
            {
                get
                {
                    return _posMismatchFlag;
                }
                set
                {
                    if (_posMismatchFlag != value)
                    {
                        _posMismatchFlag = value;
                        OnPropertyChanged("POSMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// An int flag kept in memory only; it reads zero after each load until set.
            /// </summary>
            [NotMapped]
            public int POSValidationFlag
            {
                get
                {
                    return _posValidationFlag;
                }
                set
                {
                    if (_posValidationFlag != value)
                    {
                        _posValidationFlag = value;
                        OnPropertyChanged("POSValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Compared by string contents, so only a differing checksum string is stored and
            /// announced.
            /// </summary>
            public string Checksum
            {
                get
                {
                    return _checksum;
                }
                set
                {
                    if (_checksum != value)
                    {
                        _checksum = value;
                        OnPropertyChanged("Checksum");
                    }
                }
            }
            /// <summary>
            /// DefaultValue(0) does not set the field; Rate stays null until assigned, and null to
            /// 0 counts as a change.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get
                {
                    return _rate;
                }
                set
                {
                    // Lifted nullable comparison: assigning 5 over null notifies, null over null
                    // does not, and NaN over NaN notifies each time.
                    if (_rate != value)
                    {
                        _rate = value;
                        OnPropertyChanged("Rate");
                    }
                }
            }
            /// <summary>
            /// Byte range 0 to 255; kept only in memory.
            /// </summary>
            [NotMapped()]
            public byte RateMismatchFlag
            {
                get
                {
                    return _rateMismatchFlag;
                }
                set
                {
                    if (_rateMismatchFlag != value)
                    {
                        _rateMismatchFlag = value;
                        OnPropertyChanged("RateMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// Reads zero on every loaded row because it is NotMapped.
            /// </summary>
            [NotMapped()]
            public int RateValidationFlag
            {
                get
                {
                    return _rateValidationFlag;
                }
                set
                {
                    if (_rateValidationFlag != value)
                    {
                        _rateValidationFlag = value;
                        OnPropertyChanged("RateValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Nullable double, mapped to a column; null and 0 are distinct and switching between
            /// them notifies.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get
                {
                    return _taxableValue;
                }
                set
                {
                    if (_taxableValue != value)
                    {
                        _taxableValue = value;
                        OnPropertyChanged("TaxableValue");
                    }
                }
            }
            /// <summary>
            /// This class names the flag TaxableValueMismatchFlag, unlike TaxableValueFlag in
            /// DBEcomUrpToBDetail, so property-name strings differ between the two row types.
            /// </summary>
            [NotMapped()]
            public byte TaxableValueMismatchFlag
            {
                get
                {
                    return _taxableValueMismatchFlag;
                }
                set
                {
                    if (_taxableValueMismatchFlag != value)
                    {
                        _taxableValueMismatchFlag = value;
                        OnPropertyChanged("TaxableValueMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// NotMapped int, recomputed or assigned by callers; it is never restored from storage.
            /// </summary>
            [NotMapped()]
            public int TaxableValueValidationFlag
            {
                get
                {
                    return _taxableValueValidationFlag;
                }
                set
                {
                    // As in every setter here, storing before notifying lets a handler read
                    // TaxableValueValidationFlag and see the value just set.
                    if (_taxableValueValidationFlag != value)
                    {
                        _taxableValueValidationFlag = value;
                        OnPropertyChanged("TaxableValueValidationFlag");
                    }
                }
            }
        }
        #endregion
    }
}
