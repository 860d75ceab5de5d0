/*
 * Holds GSTR1 tax-paid rows and their amendments as objects that map to database tables through
 * data annotations and report edits through INotifyPropertyChanged for binding. Every property
 * setter runs the same steps: it compares the incoming value with the stored one and returns with
 * no side effect when they match. Otherwise it stores the value and passes the property's name to
 * OnPropertyChanged, which invokes any subscribed handlers. Amount and code properties are paired
 * with int ValidationFlag properties marked NotMapped, so those flags exist only in memory beside
 * the persisted value they accompany. The setters neither validate nor derive values, so callers
 * set each property themselves, totals and flags included.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace EvviTo.Core
{
    public partial class Gstr1 : INotifyPropertyChanged
    {
        public partial class TaxLiabilityAmedment : INotifyPropertyChanged
        {
            /// <summary>
            /// NotMapped keeps this flag out of the table mapping, so it is not saved or loaded
            /// with the row. After a reload it reads 0, the int default, until validation sets it
            /// again.
            /// </summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return qkr; }
                set
                {
                    // Plain int equality: writing 2 over a stored 2 returns here without an event.
                    // This also stops a handler that writes the same value back from starting an
                    // endless loop of notifications.
                    if (qkr == value)
                        return;
                    qkr = value;
                    // The string passed must match the property name exactly, since binding and
                    // other listeners look the property up by this text. A misspelling still
                    // compiles but leaves bound views stale.
                    OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }
            /// <summary>
            /// DefaultValue(0) is metadata read by designers and some serializers. It does not
            /// initialise the backing value, so SGSTAmt reads null on a fresh object until
            /// something assigns it.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> SGSTAmt
            {
                get { return qks; }
                set
                {
                    // Object.Equals boxes both nullables. Null against null counts as equal and
                    // returns early, while null against 0.0 does not, so the first assignment of
                    // zero still raises SGSTAmt. Double equality here also treats NaN as equal to
                    // NaN, so repeating a NaN is silent.
                    if (Object.Equals(qks, value))
                        return;
                    qks = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return qkt; }
                set
                {
                    if (qkt == value)
                        return;
                    qkt = value;
                    OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }
            [DefaultValue(0)]
            public Nullable<double> InvCessAmt
            {
                get { return qku; }
                set
                {
                    // The comparison is exact, with no tolerance. Writing 10.0 over 10.0 returns
                    // here, but 10.0 over 10.000000001 stores the new value and notifies, so
                    // rounding noise from upstream arithmetic still produces InvCessAmt events.
                    if (Object.Equals(qku, value))
                        return;
                    qku = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return qkv; }
                set
                {
                    if (qkv == value)
                        return;
                    qkv = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }
            /// <summary>
            /// TotalAmount is stored exactly as assigned. This setter does not recompute it from
            /// SGSTAmt or InvCessAmt, and changing those amounts leaves it untouched, so callers
            /// must keep the figures consistent.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TotalAmount
            {
                get { return qkw; }
                set
                {
                    if (Object.Equals(qkw, value))
                        return;
                    qkw = value;
                    OnPropertyChanged("TotalAmount");
                }
            }
            public string ErrorMessage
            {
                get { return qkx; }
                set
                {
                    // Ordinal comparison is case-sensitive and ignores culture, so "E01" over
                    // "e01" counts as a change and notifies. Null over null returns early, but
                    // null and the empty string count as different, so replacing a null message
                    // with "" raises ErrorMessage.
                    if (StringComparer.Ordinal.Equals(qkx, value))
                        return;
                    qkx = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
            public string ErrorCode
            {
                get { return qky; }
                set
                {
                    // ErrorCode and ErrorMessage are independent, so setting one never clears or
                    // updates the other, and each raises only its own name.
                    if (StringComparer.Ordinal.Equals(qky, value))
                        return;
                    qky = value;
                    OnPropertyChanged("ErrorCode");
                }
            }
            public string AdvReceiveApplicableTo
            {
                get { return qkz; }
                set
                {
                    // AdvReceiveApplicableTo is free text here, and the setter checks no allowed
                    // set of values. Any string, including null, is stored once it differs
                    // ordinally from the current one.
                    if (StringComparer.Ordinal.Equals(qkz, value))
                        return;
                    qkz = value;
                    OnPropertyChanged("AdvReceiveApplicableTo");
                }
            }
            /// <summary>
            /// PayLoadGeneratedFlag is held in memory only because of NotMapped, so a reloaded
            /// record reports 0 whatever was set before it was saved.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return qla; }
                set
                {
                    if (qla == value)
                        return;
                    qla = value;
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }
            /// <summary>
            /// Explicit add and remove accessors route subscriptions into the delegate field qlb,
            /// which is the same list OnPropertyChanged reads. Removing a handler that was never
            /// added leaves that list unchanged, and adding one twice makes it run twice per
            /// change.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { qlb += value; }
                remove { qlb -= value; }
            }
            /// <summary>
            /// The method is virtual so a derived class can extend notification. Every setter above
            /// routes through it, so an override that does not call the base version silences
            /// PropertyChanged for all of them.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate into a local before the null check means a handler
                // unsubscribed on another thread between the check and the call cannot leave a
                // null to invoke. The local holds the list as it was captured at that moment.
                PropertyChangedEventHandler handler = qlb;
                // With no subscribers the delegate is null, so no PropertyChangedEventArgs is
                // allocated and the method simply returns.
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Table maps TaxPaid to FormGSTR1TaxPaid for mappers that read these annotations, such as
        /// Entity Framework. Each property without NotMapped is expected as a column of the same
        /// name, so renaming a mapped property changes the column it binds to.
        /// </summary>
        [Table("FormGSTR1TaxPaid")]
        public class TaxPaid : INotifyPropertyChanged
        {
            private int _TaxPaidId;
            /// <summary>
            /// Key marks TaxPaidId as the primary key. A newly constructed object holds 0 here
            /// until a value is assigned.
            /// </summary>
            [Key]
            public int TaxPaidId
            {
                get { return _TaxPaidId; }
                set
                {
                    // Reassigning the key the object already holds returns here, so copying a row
                    // with the same id into it raises no TaxPaidId event.
                    if (_TaxPaidId == value)
                        return;
                    _TaxPaidId = value;
                    OnPropertyChanged("TaxPaidId");
                }
            }
            private int _Gstr1Id;
            /// <summary>
            /// Required on a non-nullable int always passes validation because the value can never
            /// be null, so this attribute accepts a Gstr1Id of 0.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get { return _Gstr1Id; }
                set
                {
                    if (_Gstr1Id == value)
                        return;
                    _Gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }
            private string _ctlUploadFlag;
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    // ctlUploadFlag is compared ordinally like the other strings, so a change only
                    // in letter case still counts as a new value and notifies.
                    if (StringComparer.Ordinal.Equals(_ctlUploadFlag, value))
                        return;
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
                    if (StringComparer.Ordinal.Equals(_ActionFlag, value))
                        return;
                    _ActionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }
            /// <summary>
            /// Each ValidationFlag int sits beside the persisted value it describes, here
            /// ActionFlag. The two are independent, so changing ActionFlag leaves this flag as it
            /// was until something sets it.
            /// </summary>
            private int _ActionFlagValidationFlag;
            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get { return _ActionFlagValidationFlag; }
                set
                {
                    if (_ActionFlagValidationFlag == value)
                        return;
                    _ActionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }
            /// <summary>
            /// CheckSum is held as an opaque string. This setter neither computes nor verifies it
            /// and notifies only when the text differs ordinally.
            /// </summary>
            private string _CheckSum;
            public string CheckSum
            {
                get { return _CheckSum; }
                set
                {
                    if (StringComparer.Ordinal.Equals(_CheckSum, value))
                        return;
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
                    if (StringComparer.Ordinal.Equals(_POS, value))
                        return;
                    _POS = value;
                    OnPropertyChanged("POS");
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
            private string _SupplyType;
            public string SupplyType
            {
                get { return _SupplyType; }
                set
                {
                    // SupplyType accepts any string, and no list of valid choices is checked here.
                    // SupplyTypeValidationFlag beside it must be set separately to record the
                    // outcome of any check.
                    if (StringComparer.Ordinal.Equals(_SupplyType, value))
                        return;
                    _SupplyType = value;
                    OnPropertyChanged("SupplyType");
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
            /// <summary>
            /// DifferentialPercent, like the other amounts, starts null despite DefaultValue(0).
            /// Readers that need a number must handle null, for example with GetValueOrDefault(),
            /// which yields 0.0.
            /// </summary>
            private Nullable<double> _DifferentialPercent;
            [DefaultValue(0)]
            public Nullable<double> DifferentialPercent
            {
                get { return _DifferentialPercent; }
                set
                {
                    if (Object.Equals(_DifferentialPercent, value))
                        return;
                    _DifferentialPercent = value;
                    OnPropertyChanged("DifferentialPercent");
                }
            }
            private int _DifferentialPercentValidationFlag;
            [NotMapped]
            public int DifferentialPercentValidationFlag
            {
                get { return _DifferentialPercentValidationFlag; }
                set
                {
                    if (_DifferentialPercentValidationFlag == value)
                        return;
                    _DifferentialPercentValidationFlag = value;
                    OnPropertyChanged("DifferentialPercentValidationFlag");
                }
            }
            private Nullable<double> _Rate;
            [DefaultValue(0)]
            public Nullable<double> Rate
            {
                get { return _Rate; }
                set
                {
                    // Setting Rate to null on an object that holds 5.0 is a change and raises
                    // Rate, while setting null a second time returns here silently.
                    if (Object.Equals(_Rate, value))
                        return;
                    _Rate = value;
                    OnPropertyChanged("Rate");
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
            private Nullable<double> _AdvanceAdjustedAmount;
            [DefaultValue(0)]
            public Nullable<double> AdvanceAdjustedAmount
            {
                get { return _AdvanceAdjustedAmount; }
                set
                {
                    // AdvanceAdjustedAmount is stored as given, since the setter only compares for
                    // equality. Negative values, or values larger than TotalAmount, pass through
                    // unchanged.
                    if (Object.Equals(_AdvanceAdjustedAmount, value))
                        return;
                    _AdvanceAdjustedAmount = value;
                    OnPropertyChanged("AdvanceAdjustedAmount");
                }
            }
            private int _AdvanceAdjustedAmountValidationFlag;
            [NotMapped]
            public int AdvanceAdjustedAmountValidationFlag
            {
                get { return _AdvanceAdjustedAmountValidationFlag; }
                set
                {
                    if (_AdvanceAdjustedAmountValidationFlag == value)
                        return;
                    _AdvanceAdjustedAmountValidationFlag = value;
                    OnPropertyChanged("AdvanceAdjustedAmountValidationFlag");
                }
            }
            private Nullable<double> _IGSTAmt;
            [DefaultValue(0)]
            public Nullable<double> IGSTAmt
            {
                get { return _IGSTAmt; }
                set
                {
                    // IGSTAmt, CGSTAmt and SGSTAmt are separate nullable fields, each with its own
                    // flag. The setters do not relate them, so setting IGSTAmt leaves CGSTAmt and
                    // SGSTAmt as they were.
                    if (Object.Equals(_IGSTAmt, value))
                        return;
                    _IGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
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
            private Nullable<double> _CGSTAmt;
            [DefaultValue(0)]
            public Nullable<double> CGSTAmt
            {
                get { return _CGSTAmt; }
                set
                {
                    if (Object.Equals(_CGSTAmt, value))
                        return;
                    _CGSTAmt = value;
                    OnPropertyChanged("CGSTAmt");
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
            private Nullable<double> _SGSTAmt;
            [DefaultValue(0)]
            public Nullable<double> SGSTAmt
            {
                get { return _SGSTAmt; }
                set
                {
                    if (Object.Equals(_SGSTAmt, value))
                        return;
                    _SGSTAmt = value;
                    OnPropertyChanged("SGSTAmt");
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
            private Nullable<double> _InvCessAmt;
            [DefaultValue(0)]
            public Nullable<double> InvCessAmt
            {
                get { return _InvCessAmt; }
                set
                {
                    if (Object.Equals(_InvCessAmt, value))
                        return;
                    _InvCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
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
            private Nullable<double> _TotalAmount;
            [DefaultValue(0)]
            public Nullable<double> TotalAmount
            {
                get { return _TotalAmount; }
                set
                {
                    if (Object.Equals(_TotalAmount, value))
                        return;
                    _TotalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }
            private string _ErrorMessage;
            public string ErrorMessage
            {
                get { return _ErrorMessage; }
                set
                {
                    if (StringComparer.Ordinal.Equals(_ErrorMessage, value))
                        return;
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
                    if (StringComparer.Ordinal.Equals(_ErrorCode, value))
                        return;
                    _ErrorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }
            private string _AdvAdjustApplicableTo;
            public string AdvAdjustApplicableTo
            {
                get { return _AdvAdjustApplicableTo; }
                set
                {
                    if (StringComparer.Ordinal.Equals(_AdvAdjustApplicableTo, value))
                        return;
                    _AdvAdjustApplicableTo = value;
                    OnPropertyChanged("AdvAdjustApplicableTo");
                }
            }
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
            /// The field: target applies NonSerialized to the compiler-generated delegate behind
            /// this field-like event. Binary serialization then skips the subscriber list instead
            /// of trying to serialize every listening object along with the row.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Handlers run synchronously on the thread that called the setter, after the new value
            /// is already stored. A handler that throws therefore propagates out of the setter
            /// while the change stays in place.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [Table("FormGSTR1TaxPaidAmedment")]
        public partial class TaxPaidAmedment : INotifyPropertyChanged
        {
            private int _rateValidationFlag;
            private Nullable<double> _advanceAdjustedAmount;
            private int _advanceAdjustedAmountValidationFlag;
            private Nullable<double> _iGSTAmt;
            private int _iGSTAmtValidationFlag;
            private Nullable<double> _cGSTAmt;
            private int _cGSTAmtValidationFlag;
            private Nullable<double> _sGSTAmt;
            private int _sGSTAmtValidationFlag;
            private Nullable<double> _invCessAmt;
            private int _invCessAmtValidationFlag;
            private Nullable<double> _totalAmount;
            private string _errorMessage;
            private string _errorCode;
            private string _advAdjustApplicableTo;
            private int qnk;
            /// <summary>
            /// NonSerialized keeps this handler delegate out of binary serialization, so
            /// subscribers are never written out with the record.
            /// </summary>
            [NonSerialized()]
            private PropertyChangedEventHandler _propertyChanged;

            /// <summary>
            /// This key belongs to the amendment table and is independent of TaxPaid's key, since
            /// no foreign-key attribute here ties the two rows together.
            /// </summary>
            private int _TaxPaidId;
            [Key]
            public int TaxPaidId
            {
                get { return _TaxPaidId; }
                set
                {
                    if (_TaxPaidId == value)
                        return;
                    _TaxPaidId = value;
                    OnPropertyChanged("TaxPaidId");
                }
            }
            private int _Gstr1Id;
            [Required]
            public int Gstr1Id
            {
                get { return _Gstr1Id; }
                set
                {
                    if (_Gstr1Id == value)
                        return;
                    _Gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }
            private string _ctlUploadFlag;
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    if (StringComparer.Ordinal.Equals(_ctlUploadFlag, value))
                        return;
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
                    if (StringComparer.Ordinal.Equals(_ActionFlag, value))
                        return;
                    _ActionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }
            private int _ActionFlagValidationFlag;
            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get { return _ActionFlagValidationFlag; }
                set
                {
                    if (_ActionFlagValidationFlag == value)
                        return;
                    _ActionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }
            private string _CheckSum;
            public string CheckSum
            {
                get { return _CheckSum; }
                set
                {
                    if (StringComparer.Ordinal.Equals(_CheckSum, value))
                        return;
                    _CheckSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }
            /// <summary>
            /// OriginalMonth is free text compared ordinally, and no format is checked. "01" and
            /// "1" are distinct values, and each switch between them raises a notification.
            /// </summary>
            private string _OriginalMonth;
            public string OriginalMonth
            {
                get { return _OriginalMonth; }
                set
                {
                    if (StringComparer.Ordinal.Equals(_OriginalMonth, value))
                        return;
                    _OriginalMonth = value;
                    OnPropertyChanged("OriginalMonth");
                }
            }
            private int _OriginalMonthValidationFlag;
            [NotMapped]
            public int OriginalMonthValidationFlag
            {
                get { return _OriginalMonthValidationFlag; }
                set
                {
                    if (_OriginalMonthValidationFlag == value)
                        return;
                    _OriginalMonthValidationFlag = value;
                    OnPropertyChanged("OriginalMonthValidationFlag");
                }
            }
            private string _POS;
            public string POS
            {
                get { return _POS; }
                set
                {
                    if (StringComparer.Ordinal.Equals(_POS, value))
                        return;
                    _POS = value;
                    OnPropertyChanged("POS");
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
            private string _SupplyType;
            public string SupplyType
            {
                get { return _SupplyType; }
                set
                {
                    if (StringComparer.Ordinal.Equals(_SupplyType, value))
                        return;
                    _SupplyType = value;
                    OnPropertyChanged("SupplyType");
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
            private Nullable<double> _DifferentialPercent;
            [DefaultValue(0)]
            public Nullable<double> DifferentialPercent
            {
                get { return _DifferentialPercent; }
                set
                {
                    if (Object.Equals(_DifferentialPercent, value))
                        return;
                    _DifferentialPercent = value;
                    OnPropertyChanged("DifferentialPercent");
                }
            }
            private int _DifferentialPercentValidationFlag;
            [NotMapped]
            public int DifferentialPercentValidationFlag
            {
                get { return _DifferentialPercentValidationFlag; }
                set
                {
                    if (_DifferentialPercentValidationFlag == value)
                        return;
                    _DifferentialPercentValidationFlag = value;
                    OnPropertyChanged("DifferentialPercentValidationFlag");
                }
            }
            private Nullable<double> _Rate;
            [DefaultValue(0)]
            public Nullable<double> Rate
            {
                get { return _Rate; }
                set
                {
                    // Assigning 0 to a fresh amendment raises Rate, because the stored value
                    // starts null rather than the 0 named by DefaultValue.
                    if (Object.Equals(_Rate, value))
                        return;
                    _Rate = value;
                    OnPropertyChanged("Rate");
                }
            }
        }
    }
}
