/*
 * Defines the row classes nested in Gstr1 that describe e-commerce detail records for database
 * tables and tell listeners when a value changes. Each class keeps its values in private fields
 * and exposes them through properties. Each setter returns early when the new value equals the
 * stored one; otherwise it stores the value and calls OnPropertyChanged, which raises
 * PropertyChanged with the property's name. Entity Framework annotations decide what is persisted:
 * [Table] names the table, [Key] marks Id, and [NotMapped] keeps properties such as the mismatch
 * and validation flags, Flag and ViewMode on the object only. No property reads another, so
 * setters can be called in any order, but only handlers already subscribed hear a change.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr1 : INotifyPropertyChanged
    {
        public partial class DBEcomB2bDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// [NotMapped] keeps ViewMode out of the table, so it holds per-instance state only and
            /// is never saved or loaded with the row.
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
                    // The static string.Equals is ordinal and accepts nulls. Setting null over
                    // null, or the same text again, returns with no event. Going from null to "A",
                    // or from "a" to "A", counts as a change and raises ViewMode once.
                    if (string.Equals(_viewMode, value)) return;
                    _viewMode = value;
                    // The literal must match the property name exactly, because listeners compare
                    // against it. A misspelt name would store the value but leave anything
                    // watching ViewMode unaware of the change.
                    OnPropertyChanged("ViewMode");
                }
            }
            
            /// <summary>
            /// Every setter in this class funnels through OnPropertyChanged. It is virtual, so a
            /// subclass can override it to add work around each notification.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local first means that if a subscriber is removed on
                // another thread between the null check and the call, the invocation cannot hit a
                // null reference.
                PropertyChangedEventHandler handler = PropertyChanged;
                // With no subscribers the handler is null, so setting a property only stores the
                // value and raises nothing.
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// [Table] maps DBEcomB2cDetail to FormGSTR1EcomB2cDetail. Every property without
        /// [NotMapped] becomes a column of that table. The ones carrying it stay on the object and
        /// reset whenever a new instance is created, including one built from a query.
        /// </summary>
        [Table("FormGSTR1EcomB2cDetail")]
        public class DBEcomB2cDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for the properties below. The class declares no constructor, so int
            /// and byte fields start at 0, and string, SrNo, Rate and the amount fields start at
            /// null. Most amounts are paired with a byte mismatch flag and an int validation flag.
            /// </summary>
            private int _Id;
            private int _Gstr1Id;
            private string _ctlUploadFlag;
            private string _stin;
            private byte _STINMismatchFlag;
            private int _STINValidationFlag;
            private string _sTINTradeName;
            private string _actionFlag;
            private string _pos;
            private byte _POSMismatchFlag;
            private int _POSValidationFlag;
            private string _supplyType;
            private int _SupplyTypeValidationFlag;
            private string _checksum;
            private int? _SrNo;
            private double? _rate;
            private byte _RateMismatchFlag;
            private int _RateValidationFlag;
            private double? _taxableValue;
            private byte _TaxableValueFlag;
            private int _TaxableValueValidationFlag;
            private double? _iGSTAmt;
            private byte _IGSTAmtMismatchFlag;
            private int _IGSTAmtValidationFlag;
            private double? _cGSTAmt;
            private byte _CGSTAmtMismatchFlag;
            private int _CGSTAmtValidationFlag;
            private double? _sGSTAmt;
            private byte _SGSTAmtMismatchFlag;
            private int _SGSTAmtValidationFlag;
            private double? _invCessAmt;
            private byte _InvCessAmtMismatchFlag;
            private int _InvCessAmtValidationFlag;
            private double? _totalAmount;
            private byte _TotalAmountMismatchFlag;
            private string _ErrorMessage;
            private string _ErrorCode;
            private int _PayLoadGeneratedFlag;
            private byte _ReconcilationFlag;
            private string _flag;

            /// <summary>
            /// [Key] makes Id the primary key that Entity Framework uses to identify and track this
            /// row.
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
                    // Value types compare with ==, so assigning 7 when Id is already 7 returns
                    // before any event is raised.
                    if (_Id == value) return;
                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// [Required] marks the column non-null. Because an int always has a value, 0 still
            /// passes validation, so a caller has to assign Gstr1Id explicitly.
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
                    if (_Gstr1Id == value) return;
                    _Gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }

            public string ctlUploadFlag
            {
                get
                {
                    return _ctlUploadFlag;
                }
                set
                {
                    if (string.Equals(_ctlUploadFlag, value)) return;
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// STIN is a stored column. Its change check is case-sensitive, so replacing "ab" with
            /// "AB" raises STIN, while assigning "ab" again does not.
            /// </summary>
            public string STIN
            {
                get
                {
                    return _stin;
                }
                set
                {
                    if (string.Equals(_stin, value)) return;
                    _stin = value;
                    OnPropertyChanged("STIN");
                }
            }

            /// <summary>
            /// Mismatch flags are bytes and validation flags are ints. Both are [NotMapped], so
            /// whatever a caller sets is never written to the table and reads as 0 on any fresh
            /// instance.
            /// </summary>
            [NotMapped]
            public byte STINMismatchFlag
            {
                get
                {
                    return _STINMismatchFlag;
                }
                set
                {
                    if (_STINMismatchFlag == value) return;
                    _STINMismatchFlag = value;
                    OnPropertyChanged("STINMismatchFlag");
                }
            }

            [NotMapped]
            public int STINValidationFlag
            {
                get
                {
                    return _STINValidationFlag;
                }
                set
                {
                    if (_STINValidationFlag == value) return;
                    _STINValidationFlag = value;
                    OnPropertyChanged("STINValidationFlag");
                }
            }

            /// <summary>
            /// STINTradeName is not stored, so it must be set again on every newly created or
            /// reloaded instance.
            /// </summary>
            [NotMapped]
            public string STINTradeName
            {
                get
                {
                    return _sTINTradeName;
                }
                set
                {
                    if (string.Equals(_sTINTradeName, value)) return;
                    _sTINTradeName = value;
                    OnPropertyChanged("STINTradeName");
                }
            }

            /// <summary>
            /// ActionFlag, POS, SupplyType and Checksum are stored string columns. They follow the
            /// same ordinal, null-safe change check as STIN.
            /// </summary>
            public string ActionFlag
            {
                get
                {
                    return _actionFlag;
                }
                set
                {
                    if (string.Equals(_actionFlag, value)) return;
                    _actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            public string POS
            {
                get
                {
                    return _pos;
                }
                set
                {
                    if (string.Equals(_pos, value)) return;
                    _pos = value;
                    OnPropertyChanged("POS");
                }
            }

            [NotMapped]
            public byte POSMismatchFlag
            {
                get
                {
                    return _POSMismatchFlag;
                }
                set
                {
                    if (_POSMismatchFlag == value) return;
                    _POSMismatchFlag = value;
                    OnPropertyChanged("POSMismatchFlag");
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
                    if (_POSValidationFlag == value) return;
                    _POSValidationFlag = value;
                    OnPropertyChanged("POSValidationFlag");
                }
            }

            public string SupplyType
            {
                get
                {
                    return _supplyType;
                }
                set
                {
                    if (string.Equals(_supplyType, value)) return;
                    _supplyType = value;
                    OnPropertyChanged("SupplyType");
                }
            }

            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get
                {
                    return _SupplyTypeValidationFlag;
                }
                set
                {
                    if (_SupplyTypeValidationFlag == value) return;
                    _SupplyTypeValidationFlag = value;
                    OnPropertyChanged("SupplyTypeValidationFlag");
                }
            }

            public string Checksum
            {
                get
                {
                    return _checksum;
                }
                set
                {
                    if (string.Equals(_checksum, value)) return;
                    _checksum = value;
                    OnPropertyChanged("Checksum");
                }
            }

            /// <summary>
            /// Nullable&lt;int&gt;.Equals(a, b) resolves to object.Equals, which boxes both sides.
            /// Null equals null, but null does not equal 0, so setting SrNo to 0 on a fresh row
            /// raises SrNo once.
            /// </summary>
            public int? SrNo
            {
                get
                {
                    return _SrNo;
                }
                set
                {
                    if (Nullable<int>.Equals(_SrNo, value)) return;
                    _SrNo = value;
                    OnPropertyChanged("SrNo");
                }
            }

            /// <summary>
            /// [DefaultValue(0)] is component metadata only and does not assign _rate. Rate
            /// therefore stays null until something sets it, and the same holds for every amount
            /// marked this way.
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
                    // object.Equals falls back to double.Equals, which treats NaN as equal to NaN,
                    // so assigning NaN twice raises once. By contrast, 0.1 + 0.2 and 0.3 differ in
                    // their last bit and do raise.
                    if (Nullable<double>.Equals(_rate, value)) return;
                    _rate = value;
                    OnPropertyChanged("Rate");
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
                    if (_RateMismatchFlag == value) return;
                    _RateMismatchFlag = value;
                    OnPropertyChanged("RateMismatchFlag");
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
                    if (_RateValidationFlag == value) return;
                    _RateValidationFlag = value;
                    OnPropertyChanged("RateValidationFlag");
                }
            }

            [DefaultValue(0)]
            public double? TaxableValue
            {
                get
                {
                    return _taxableValue;
                }
                set
                {
                    if (Nullable<double>.Equals(_taxableValue, value)) return;
                    _taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            /// <summary>
            /// TaxableValueFlag is the byte flag paired with TaxableValue, declared and notified
            /// like the other mismatch flags.
            /// </summary>
            [NotMapped]
            public byte TaxableValueFlag
            {
                get
                {
                    return _TaxableValueFlag;
                }
                set
                {
                    if (_TaxableValueFlag == value) return;
                    _TaxableValueFlag = value;
                    OnPropertyChanged("TaxableValueFlag");
                }
            }

            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get
                {
                    return _TaxableValueValidationFlag;
                }
                set
                {
                    if (_TaxableValueValidationFlag == value) return;
                    _TaxableValueValidationFlag = value;
                    OnPropertyChanged("TaxableValueValidationFlag");
                }
            }

            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get
                {
                    return _iGSTAmt;
                }
                set
                {
                    if (Nullable<double>.Equals(_iGSTAmt, value)) return;
                    _iGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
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
                    if (_IGSTAmtMismatchFlag == value) return;
                    _IGSTAmtMismatchFlag = value;
                    OnPropertyChanged("IGSTAmtMismatchFlag");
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
                    if (_IGSTAmtValidationFlag == value) return;
                    _IGSTAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get
                {
                    return _cGSTAmt;
                }
                set
                {
                    if (Nullable<double>.Equals(_cGSTAmt, value)) return;
                    _cGSTAmt = value;
                    OnPropertyChanged("CGSTAmt");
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
                    if (_CGSTAmtMismatchFlag == value) return;
                    _CGSTAmtMismatchFlag = value;
                    OnPropertyChanged("CGSTAmtMismatchFlag");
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
                    if (_CGSTAmtValidationFlag == value) return;
                    _CGSTAmtValidationFlag = value;
                    OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get
                {
                    return _sGSTAmt;
                }
                set
                {
                    if (Nullable<double>.Equals(_sGSTAmt, value)) return;
                    _sGSTAmt = value;
                    OnPropertyChanged("SGSTAmt");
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
                    if (_SGSTAmtMismatchFlag == value) return;
                    _SGSTAmtMismatchFlag = value;
                    OnPropertyChanged("SGSTAmtMismatchFlag");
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
                    if (_SGSTAmtValidationFlag == value) return;
                    _SGSTAmtValidationFlag = value;
                    OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get
                {
                    return _invCessAmt;
                }
                set
                {
                    if (Nullable<double>.Equals(_invCessAmt, value)) return;
                    _invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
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
                    if (_InvCessAmtMismatchFlag == value) return;
                    _InvCessAmtMismatchFlag = value;
                    OnPropertyChanged("InvCessAmtMismatchFlag");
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
                    if (_InvCessAmtValidationFlag == value) return;
                    _InvCessAmtValidationFlag = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            /// <summary>
            /// TotalAmount carries only a mismatch flag in this class, with no matching validation
            /// flag.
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
                    if (Nullable<double>.Equals(_totalAmount, value)) return;
                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            [NotMapped]
            public byte TotalAmountMismatchFlag
            {
                get
                {
                    return _TotalAmountMismatchFlag;
                }
                set
                {
                    if (_TotalAmountMismatchFlag == value) return;
                    _TotalAmountMismatchFlag = value;
                    OnPropertyChanged("TotalAmountMismatchFlag");
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode are stored columns, so unlike the flags they persist
            /// through a save and a reload.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return _ErrorMessage;
                }
                set
                {
                    if (string.Equals(_ErrorMessage, value)) return;
                    _ErrorMessage = value;
                    OnPropertyChanged("ErrorMessage");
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
                    if (string.Equals(_ErrorCode, value)) return;
                    _ErrorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// PayLoadGeneratedFlag and ReconcilationFlag are kept in memory only. The class never
            /// changes them on its own, so their values come solely from callers.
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
                    if (_PayLoadGeneratedFlag == value) return;
                    _PayLoadGeneratedFlag = value;
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }

            [NotMapped]
            public byte ReconcilationFlag
            {
                get
                {
                    return _ReconcilationFlag;
                }
                set
                {
                    if (_ReconcilationFlag == value) return;
                    _ReconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            /// <summary>
            /// Flag is an in-memory string, null on a fresh instance, and it uses the same ordinal
            /// change check as the stored strings.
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
                    if (string.Equals(_flag, value)) return;
                    _flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            /// <summary>
            /// _ViewModel backs ViewMode. The event still carries "ViewMode" because listeners
            /// match on the property name, not the field name.
            /// </summary>
            private string _ViewModel;

            [NotMapped]
            public string ViewMode
            {
                get
                {
                    return _ViewModel;
                }
                set
                {
                    if (string.Equals(_ViewModel, value)) return;
                    _ViewModel = value;
                    OnPropertyChanged("ViewMode");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// This works the same way as the notification in DBEcomB2bDetail. Each instance owns
            /// its own event, so a subscription on one row never reports changes made to another
            /// row.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        [Table("FormGSTR1EcomUrpToBDetail")]
        public partial class DBEcomUrpToBDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// These fields follow the DBEcomB2cDetail layout and add RTIN, the invoice
            /// received-by, number and date, and state cess, each with byte mismatch and int
            /// validation flags. The date is DateTime?, so it starts null, and the numeric flags
            /// start at 0.
            /// </summary>
            private int _Id;
            private int _Gstr1Id;
            private string _ctlUploadFlag;
            private string _rtin;
            private byte _RTINMismatchFlag;
            private int _RTINValidationFlag;
            private string _sTINTradeName;
            private string _actionFlag;
            private double? _taxableValue;
            private int _TaxableValueValidationFlag;
            private byte _TaxableValueMismatchFlag;
            private string _pos;
            private byte _POSMismatchFlag;
            private int _POSValidationFlag;
            private string _invoiceRcvedBy;
            private byte _InvoiceRcvedByMismatchFlag;
            private int _InvoiceRcvedByValidationFlag;
            private string _invoiceRcvdNo;
            private byte _InvoiceRcvdNoMismatchFlag;
            private int _InvoiceRcvdNoValidationFlag;
            private DateTime? _invoiceRcvdDate;
            private byte _InvoiceRcvdMismatchFlag;
            private int _InvoiceRcvedValidationFlag;
            private string _supplyType;
            private byte _supplyTypeMismatchFlag;
            private int _SupplyTypeValidationFlag;
            private string _checkSum;
            private int? _SrNo;
            private double? _rate;
            private byte _RateMismatchFlag;
            private int _RateValidationFlag;
            private double? _iGSTAmt;
            private byte _IGSTAmtMismatchFlag;
            private int _IGSTAmtValidationFlag;
            private double? _cGSTAmt;
            private byte _CGSTAmtMismatchFlag;
            private int _CGSTAmtValidationFlag;
            private double? _sGSTAmt;
            private byte _SGSTAmtMismatchFlag;
            private int _SGSTAmtValidationFlag;
            private double? _invCessAmt;
            private byte _InvCessAmtMismatchFlag;
            private int _InvCessAmtValidationFlag;
            private double? _stateCessAmt;
            private byte _StateCessAmtMismatchFlag;
            private int _StateCessAmtValidationFlag;
            private double? _totalAmount;
            private byte _TotalAmountMismatchFlag;
            private string _ErrorMessage;
            private string _ErrorCode;
            private int _PayLoadGeneratedFlag;
            private byte _ReconcilationFlag;
            private string _flag;
            private string _ViewModel;

            /// <summary>
            /// Id, Gstr1Id and ctlUploadFlag repeat the DBEcomB2cDetail definitions, with the same
            /// [Key] and [Required] behaviour applied to FormGSTR1EcomUrpToBDetail.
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
                    if (_Id == value) return;
                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }

            [Required]
            public int Gstr1Id
            {
                get
                {
                    return _Gstr1Id;
                }
                set
                {
                    if (_Gstr1Id == value) return;
                    _Gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }

            public string ctlUploadFlag
            {
                get
                {
                    return _ctlUploadFlag;
                }
                set
                {
                    if (string.Equals(_ctlUploadFlag, value)) return;
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// RTIN is a stored string column on this table, in the position STIN holds in
            /// DBEcomB2cDetail. It uses the same ordinal, case-sensitive change check.
            /// </summary>
            public string RTIN
            {
                get
                {
                    return _rtin;
                }
                set
                {
                    if (string.Equals(_rtin, value)) return;
                    _rtin = value;
                    OnPropertyChanged("RTIN");
                }
            }

            /// <summary>
            /// [NotMapped] keeps RTINMismatchFlag on the instance only. Changing it from 0 to 1
            /// raises RTINMismatchFlag once, and assigning 1 again raises nothing.
            /// </summary>
            [NotMapped]
            public byte RTINMismatchFlag
            {
                get
                {
                    return _RTINMismatchFlag;
                }
                set
                {
                    if (_RTINMismatchFlag == value) return;
                    _RTINMismatchFlag = value;
                    OnPropertyChanged("RTINMismatchFlag");
                }
            }
        }
    }
}
