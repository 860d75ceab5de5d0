/*
 * Defines two change-notifying record types nested in Gstr4. CreditDebit is an Entity Framework
 * entity for table FormGstr4CDN: its note, invoice and tax amount columns sit beside int
 * validation flags that are kept only in memory. ImportServiceAmedment carries a total amount, an
 * error code and an error message. Every setter follows one path: it compares the incoming value
 * with its backing field and returns early when they are equal; otherwise it stores the value and
 * calls OnPropertyChanged with the property name as a string literal, which raises PropertyChanged
 * to any subscribers. Nothing is computed or validated here, so whatever writes the flags and
 * error values decides what they mean.
 */
namespace EvviTo.Core
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public partial class Gstr4 : INotifyPropertyChanged
    {
        public partial class ImportServiceAmedment : INotifyPropertyChanged
        {
            /// <summary>
            /// DefaultValue is metadata for designers and serializers only and assigns nothing, so
            /// TotalAmount reads null until something sets it, not 0.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _totalAmount; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and compares two values with
                    // double.Equals. Assigning null again, the same number again, or NaN after NaN
                    // raises no event, while 1.0 followed by 1.0000001 does raise one.
                    if (Nullable.Equals(_totalAmount, value))
                        return;
                    // The field is written before the event fires, so a handler that reads
                    // TotalAmount sees the new value. The literal must match the property name
                    // exactly, or a listener waiting for TotalAmount misses the change.
                    _totalAmount = value; OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode are independent, so setting one never clears or changes
            /// the other.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    // Ordinal comparison is case sensitive and ignores culture: changing "e1" to
                    // "E1" raises an event, null to null does not, and an empty string counts as
                    // different from null.
                    if (string.Equals(_errorMessage, value, StringComparison.Ordinal))
                        return;
                    _errorMessage = value; OnPropertyChanged("ErrorMessage");
                }
            }

            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (string.Equals(_errorCode, value, StringComparison.Ordinal))
                        return;
                    _errorCode = value; OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// Explicit accessors send subscriptions into the _propertyChanged delegate that
            /// OnPropertyChanged reads. Because += and -= build a new combined delegate rather than
            /// changing the old one, an invocation already in progress keeps the list it started
            /// with.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }

            /// <summary>
            /// Virtual so a derived type can intercept or extend notifications; every setter above
            /// calls it only after storing the new value and only when the value really changed.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local first makes the null check and the call act on
                // the same instance. A handler removed on another thread between the two steps
                // therefore cannot leave a null to invoke.
                PropertyChangedEventHandler handler = _propertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [Table("FormGstr4CDN")]
        public partial class CreditDebit : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields come in pairs. Many values are followed by an int field named after
            /// them plus ValidationFlag, which starts at 0 and is exposed through a NotMapped
            /// property. Values such as Id, Gstr4Id, CheckSum, UploadedBy, LineNo, TotalAmount and
            /// the error fields have no such flag.
            /// </summary>
            private int _Id;

            /// <summary>
            /// Links the row to its owning Gstr4 record by id only; this class holds no navigation
            /// property to it.
            /// </summary>
            private int _Gstr4Id;

            private string _ctlUploadFlag;

            private string _ActionFlag;

            private int _ActionFlagValidationFlag;

            private string _CheckSum;

            private string _CounterPartyFilingStatus;

            private string _CTIN;

            private int _CTINValidationFlag;

            private string _NoteNum;

            private int _NoteNumValidationFlag;

            /// <summary>
            /// Nullable, so a row can exist before its note date is known, and clearing the date
            /// back to null is a change the setter reports.
            /// </summary>
            private DateTime? _NoteDate;

            private int _NoteDateValidationFlag;

            private string _InvoiceNum;

            private int _InvoiceNumValidationFlag;

            private DateTime? _InvoiceDate;

            private int _InvoiceDateValidationFlag;

            private string _PreGSTRegime;

            private int _PreGSTRegimeValidationFlag;

            private string _NoteType;

            private int _NoteTypeValidationFlag;

            private string _Reason;

            private int _ReasonValidationFlag;

            private string _SupplyType;

            private int _SupplyTypeValidationFlag;

            private string _ReverseCharge;

            private int _ReverseChargeValidationFlag;

            private string _UploadedBy;

            private string _CounterPartyFlag;

            private string _OriginalPeriod;

            private double? _NoteValue;

            private int _NoteValueValidationFlag;

            /// <summary>
            /// LineNo is a plain int, so unlike the double? amounts it can never be null and starts
            /// at 0 on a new object.
            /// </summary>
            private int _LineNo;

            private double? _Rate;

            private int _RateValidationFlag;

            private double? _TaxableValue;

            private int _TaxableValueValidationFlag;

            private double? _IGSTAmt;

            private int _IGSTAmtValidationFlag;

            private double? _CGSTAmt;

            private int _CGSTAmtValidationFlag;

            private double? _SGSTAmt;

            private int _SGSTAmtValidationFlag;

            private double? _InvCessAmt;

            private int _InvCessAmtValidationFlag;

            /// <summary>
            /// TotalAmount has no validation flag, unlike the component amounts before it, and
            /// nothing in this class derives it from them; it holds exactly what was last assigned.
            /// </summary>
            private double? _TotalAmount;

            private string _ErrorMessage;

            private string _ErrorCode;

            /// <summary>
            /// Key marks Id as the primary key for Entity Framework. By its convention an int key
            /// is store-generated, so a new row normally carries 0 until it is saved.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _Id; }
                set
                {
                    // Integer equality guard: setting the same id again, including 0 on a fresh
                    // object, raises no PropertyChanged.
                    if (_Id == value)
                        return;
                    _Id = value; OnPropertyChanged("Id");
                }
            }

            public int Gstr4Id
            {
                get { return _Gstr4Id; }
                set
                {
                    if (_Gstr4Id == value)
                        return;
                    _Gstr4Id = value; OnPropertyChanged("Gstr4Id");
                }
            }

            /// <summary>
            /// The lower-case name is kept as it stands, and the literal passed to
            /// OnPropertyChanged matches it exactly, which is what listeners compare against.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
                        return;
                    _ctlUploadFlag = value; OnPropertyChanged("ctlUploadFlag");
                }
            }

            public string ActionFlag
            {
                get { return _ActionFlag; }
                set
                {
                    if (string.Equals(_ActionFlag, value, StringComparison.Ordinal))
                        return;
                    _ActionFlag = value; OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// NotMapped keeps this flag out of FormGstr4CDN: it is neither loaded nor saved. After
            /// a reload it is back to 0 and has to be set again by whatever validates the row.
            /// </summary>
            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get { return _ActionFlagValidationFlag; }
                set
                {
                    if (_ActionFlagValidationFlag == value)
                        return;
                    _ActionFlagValidationFlag = value; OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            /// <summary>
            /// Stored as opaque text: the setter compares it ordinally and never computes or checks
            /// it.
            /// </summary>
            public string CheckSum
            {
                get { return _CheckSum; }
                set
                {
                    if (string.Equals(_CheckSum, value, StringComparison.Ordinal))
                        return;
                    _CheckSum = value; OnPropertyChanged("CheckSum");
                }
            }

            public string CounterPartyFilingStatus
            {
                get { return _CounterPartyFilingStatus; }
                set
                {
                    if (string.Equals(_CounterPartyFilingStatus, value, StringComparison.Ordinal))
                        return;
                    _CounterPartyFilingStatus = value; OnPropertyChanged("CounterPartyFilingStatus");
                }
            }

            /// <summary>
            /// CTIN is compared ordinally, so a value re-entered in different letter case counts as
            /// a change and raises an event; no format check is applied here.
            /// </summary>
            public string CTIN
            {
                get { return _CTIN; }
                set
                {
                    if (string.Equals(_CTIN, value, StringComparison.Ordinal))
                        return;
                    _CTIN = value; OnPropertyChanged("CTIN");
                }
            }

            [NotMapped]
            public int CTINValidationFlag
            {
                get { return _CTINValidationFlag; }
                set
                {
                    if (_CTINValidationFlag == value)
                        return;
                    _CTINValidationFlag = value; OnPropertyChanged("CTINValidationFlag");
                }
            }

            public string NoteNum
            {
                get { return _NoteNum; }
                set
                {
                    if (string.Equals(_NoteNum, value, StringComparison.Ordinal))
                        return;
                    _NoteNum = value; OnPropertyChanged("NoteNum");
                }
            }

            [NotMapped]
            public int NoteNumValidationFlag
            {
                get { return _NoteNumValidationFlag; }
                set
                {
                    if (_NoteNumValidationFlag == value)
                        return;
                    _NoteNumValidationFlag = value; OnPropertyChanged("NoteNumValidationFlag");
                }
            }

            /// <summary>
            /// The lifted == on DateTime? is true for two nulls and false when only one side is
            /// null, so null to a date, or a date to null, always raises an event.
            /// </summary>
            public DateTime? NoteDate
            {
                get { return _NoteDate; }
                set
                {
                    // DateTime equality compares ticks and ignores Kind. Replacing a Local date
                    // with a Utc date of the same ticks raises no event, and the field keeps the
                    // old Kind.
                    if (_NoteDate == value)
                        return;
                    _NoteDate = value; OnPropertyChanged("NoteDate");
                }
            }

            [NotMapped]
            public int NoteDateValidationFlag
            {
                get { return _NoteDateValidationFlag; }
                set
                {
                    if (_NoteDateValidationFlag == value)
                        return;
                    _NoteDateValidationFlag = value; OnPropertyChanged("NoteDateValidationFlag");
                }
            }

            public string InvoiceNum
            {
                get { return _InvoiceNum; }
                set
                {
                    if (string.Equals(_InvoiceNum, value, StringComparison.Ordinal))
                        return;
                    _InvoiceNum = value; OnPropertyChanged("InvoiceNum");
                }
            }

            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get { return _InvoiceNumValidationFlag; }
                set
                {
                    if (_InvoiceNumValidationFlag == value)
                        return;
                    _InvoiceNumValidationFlag = value; OnPropertyChanged("InvoiceNumValidationFlag");
                }
            }

            public DateTime? InvoiceDate
            {
                get { return _InvoiceDate; }
                set
                {
                    // Same comparison as NoteDate: a change of time of day counts as a change,
                    // while a change of Kind alone does not.
                    if (_InvoiceDate == value)
                        return;
                    _InvoiceDate = value; OnPropertyChanged("InvoiceDate");
                }
            }

            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return _InvoiceDateValidationFlag; }
                set
                {
                    if (_InvoiceDateValidationFlag == value)
                        return;
                    _InvoiceDateValidationFlag = value; OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }

            public string PreGSTRegime
            {
                get { return _PreGSTRegime; }
                set
                {
                    if (string.Equals(_PreGSTRegime, value, StringComparison.Ordinal))
                        return;
                    _PreGSTRegime = value; OnPropertyChanged("PreGSTRegime");
                }
            }

            [NotMapped]
            public int PreGSTRegimeValidationFlag
            {
                get { return _PreGSTRegimeValidationFlag; }
                set
                {
                    if (_PreGSTRegimeValidationFlag == value)
                        return;
                    _PreGSTRegimeValidationFlag = value; OnPropertyChanged("PreGSTRegimeValidationFlag");
                }
            }

            public string NoteType
            {
                get { return _NoteType; }
                set
                {
                    if (string.Equals(_NoteType, value, StringComparison.Ordinal))
                        return;
                    _NoteType = value; OnPropertyChanged("NoteType");
                }
            }

            [NotMapped]
            public int NoteTypeValidationFlag
            {
                get { return _NoteTypeValidationFlag; }
                set
                {
                    if (_NoteTypeValidationFlag == value)
                        return;
                    _NoteTypeValidationFlag = value; OnPropertyChanged("NoteTypeValidationFlag");
                }
            }

            /// <summary>
            /// Free text with ordinal comparison; trailing spaces or a case change make it count as
            /// a new value.
            /// </summary>
            public string Reason
            {
                get { return _Reason; }
                set
                {
                    if (string.Equals(_Reason, value, StringComparison.Ordinal))
                        return;
                    _Reason = value; OnPropertyChanged("Reason");
                }
            }

            [NotMapped]
            public int ReasonValidationFlag
            {
                get { return _ReasonValidationFlag; }
                set
                {
                    if (_ReasonValidationFlag == value)
                        return;
                    _ReasonValidationFlag = value; OnPropertyChanged("ReasonValidationFlag");
                }
            }

            public string SupplyType
            {
                get { return _SupplyType; }
                set
                {
                    if (string.Equals(_SupplyType, value, StringComparison.Ordinal))
                        return;
                    _SupplyType = value; OnPropertyChanged("SupplyType");
                }
            }

            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get { return _SupplyTypeValidationFlag; }
                set
                {
                    if (_SupplyTypeValidationFlag == value)
                        return;
                    _SupplyTypeValidationFlag = value; OnPropertyChanged("SupplyTypeValidationFlag");
                }
            }

            public string ReverseCharge
            {
                get { return _ReverseCharge; }
                set
                {
                    if (string.Equals(_ReverseCharge, value, StringComparison.Ordinal))
                        return;
                    _ReverseCharge = value; OnPropertyChanged("ReverseCharge");
                }
            }

            [NotMapped]
            public int ReverseChargeValidationFlag
            {
                get { return _ReverseChargeValidationFlag; }
                set
                {
                    if (_ReverseChargeValidationFlag == value)
                        return;
                    _ReverseChargeValidationFlag = value; OnPropertyChanged("ReverseChargeValidationFlag");
                }
            }

            /// <summary>
            /// Plain text without a validation flag; the setter stores whatever it is given,
            /// including null or an empty string.
            /// </summary>
            public string UploadedBy
            {
                get { return _UploadedBy; }
                set
                {
                    if (string.Equals(_UploadedBy, value, StringComparison.Ordinal))
                        return;
                    _UploadedBy = value; OnPropertyChanged("UploadedBy");
                }
            }

            public string CounterPartyFlag
            {
                get { return _CounterPartyFlag; }
                set
                {
                    if (string.Equals(_CounterPartyFlag, value, StringComparison.Ordinal))
                        return;
                    _CounterPartyFlag = value; OnPropertyChanged("CounterPartyFlag");
                }
            }

            /// <summary>
            /// Kept as a string; nothing here parses it as a period or date, so any text is
            /// accepted and persisted.
            /// </summary>
            public string OriginalPeriod
            {
                get { return _OriginalPeriod; }
                set
                {
                    if (string.Equals(_OriginalPeriod, value, StringComparison.Ordinal))
                        return;
                    _OriginalPeriod = value; OnPropertyChanged("OriginalPeriod");
                }
            }

            /// <summary>
            /// As with the other amounts, DefaultValue(0) does not initialise the field, so
            /// NoteValue stays null until set; only Entity Framework or other callers supply a
            /// value.
            /// </summary>
            [DefaultValue(0)]
            public double? NoteValue
            {
                get { return _NoteValue; }
                set
                {
                    if (Nullable.Equals(_NoteValue, value))
                        return;
                    _NoteValue = value; OnPropertyChanged("NoteValue");
                }
            }

            [NotMapped]
            public int NoteValueValidationFlag
            {
                get { return _NoteValueValidationFlag; }
                set
                {
                    if (_NoteValueValidationFlag == value)
                        return;
                    _NoteValueValidationFlag = value; OnPropertyChanged("NoteValueValidationFlag");
                }
            }

            [DefaultValue(0)]
            public int LineNo
            {
                get { return _LineNo; }
                set
                {
                    if (_LineNo == value)
                        return;
                    _LineNo = value; OnPropertyChanged("LineNo");
                }
            }

            [DefaultValue(0)]
            public double? Rate
            {
                get { return _Rate; }
                set
                {
                    // Rate 18 then 18.0 is the same double and raises nothing, while 18 then null
                    // raises one, because Nullable.Equals sees one side without a value.
                    if (Nullable.Equals(_Rate, value))
                        return;
                    _Rate = value; OnPropertyChanged("Rate");
                }
            }

            [NotMapped]
            public int RateValidationFlag
            {
                get { return _RateValidationFlag; }
                set
                {
                    if (_RateValidationFlag == value)
                        return;
                    _RateValidationFlag = value; OnPropertyChanged("RateValidationFlag");
                }
            }

            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _TaxableValue; }
                set
                {
                    if (Nullable.Equals(_TaxableValue, value))
                        return;
                    _TaxableValue = value; OnPropertyChanged("TaxableValue");
                }
            }

            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return _TaxableValueValidationFlag; }
                set
                {
                    if (_TaxableValueValidationFlag == value)
                        return;
                    _TaxableValueValidationFlag = value; OnPropertyChanged("TaxableValueValidationFlag");
                }
            }

            /// <summary>
            /// IGSTAmt, CGSTAmt, SGSTAmt and InvCessAmt are independent nullable columns. No setter
            /// here adds them up or checks them against TaxableValue and Rate, so keeping them
            /// consistent falls to the code that writes them.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _IGSTAmt; }
                set
                {
                    if (Nullable.Equals(_IGSTAmt, value))
                        return;
                    _IGSTAmt = value; OnPropertyChanged("IGSTAmt");
                }
            }

            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return _IGSTAmtValidationFlag; }
                set
                {
                    if (_IGSTAmtValidationFlag == value)
                        return;
                    _IGSTAmtValidationFlag = value; OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return _CGSTAmt; }
                set
                {
                    if (Nullable.Equals(_CGSTAmt, value))
                        return;
                    _CGSTAmt = value; OnPropertyChanged("CGSTAmt");
                }
            }

            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return _CGSTAmtValidationFlag; }
                set
                {
                    if (_CGSTAmtValidationFlag == value)
                        return;
                    _CGSTAmtValidationFlag = value; OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _SGSTAmt; }
                set
                {
                    if (Nullable.Equals(_SGSTAmt, value))
                        return;
                    _SGSTAmt = value; OnPropertyChanged("SGSTAmt");
                }
            }

            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return _SGSTAmtValidationFlag; }
                set
                {
                    if (_SGSTAmtValidationFlag == value)
                        return;
                    _SGSTAmtValidationFlag = value; OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Each amount's flag is stored separately from its value, so changing the amount
            /// leaves the flag as it was until something resets it.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _InvCessAmt; }
                set
                {
                    if (Nullable.Equals(_InvCessAmt, value))
                        return;
                    _InvCessAmt = value; OnPropertyChanged("InvCessAmt");
                }
            }

            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return _InvCessAmtValidationFlag; }
                set
                {
                    if (_InvCessAmtValidationFlag == value)
                        return;
                    _InvCessAmtValidationFlag = value; OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            /// <summary>
            /// Changing any component amount does not touch TotalAmount or raise an event for it;
            /// listeners that show a total must be told through this setter directly.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _TotalAmount; }
                set
                {
                    if (Nullable.Equals(_TotalAmount, value))
                        return;
                    _TotalAmount = value; OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// The error fields are ordinary mapped columns, unlike the NotMapped flags, so an
            /// error written here is saved and reloaded with the row.
            /// </summary>
            public string ErrorMessage
            {
                get { return _ErrorMessage; }
                set
                {
                    if (string.Equals(_ErrorMessage, value, StringComparison.Ordinal))
                        return;
                    _ErrorMessage = value; OnPropertyChanged("ErrorMessage");
                }
            }

            public string ErrorCode
            {
                get { return _ErrorCode; }
                set
                {
                    if (string.Equals(_ErrorCode, value, StringComparison.Ordinal))
                        return;
                    _ErrorCode = value; OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// The field-targeted NonSerialized applies to the event's backing delegate, so
            /// formatters that honour the attribute skip subscribers instead of trying to serialize
            /// them with the entity.
            /// </summary>
            [field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Virtual so a derived type can add to or replace notification; each setter calls it
            /// once per real change, after the field is updated.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Each call allocates a new PropertyChangedEventArgs for the name, and handlers
                // run synchronously on the setter's thread before the setter returns, so a slow or
                // throwing handler delays or aborts that assignment's caller.
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
