/*
 * Defines a row type mapped to the FormGSTR1CDNUR table. It holds note identifiers, dates, tax
 * amounts, error details and status strings. It also adds change-notification plumbing to the
 * partial CreditDebitRegistredDealerAmendment class. Every property of the row type follows one
 * path: the setter compares the new value with its private backing field, returns early if they
 * are equal, otherwise stores the value and calls OnPropertyChanged with the property's own name,
 * which invokes the current PropertyChanged subscribers. Properties marked NotMapped, mostly the
 * int validation flags, live only on the instance and are never written to or read from the table.
 * All state is per instance and no call order is required.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr1 : System.ComponentModel.INotifyPropertyChanged
    {
        public partial class CreditDebitRegistredDealerAmendment : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Holds the subscribed handlers for this class's PropertyChanged event. NonSerialized
            /// keeps subscribers out of a serialized copy, so an instance deserialized that way
            /// starts with no handlers until something subscribes again.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// The event has custom add and remove accessors that store handlers in _propertyChanged.
            /// OnPropertyChanged reads that same field, so subscribing and raising must keep using
            /// it or handlers would stop firing.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                // Adding the same handler twice registers it twice, so it fires twice per change.
                // Each remove takes out only one of those registrations.
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }

            /// <summary>
            /// Virtual, so a derived class can intercept or extend notification. The name passed in
            /// is forwarded unchecked, so a misspelled name reaches listeners as is.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local before the null check means that if the last
                // handler is removed between the check and the call, the invocation still uses the
                // non-null snapshot.
                var handler = _propertyChanged;
                if (handler != null)
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Table maps the class to FormGSTR1CDNUR. Every public property not marked NotMapped is
        /// treated as a column, including the error, status and IRN fields near the end.
        /// </summary>
        [Table("FormGSTR1CDNUR")]
        public class CreditDebitUnRegistredDealer : System.ComponentModel.INotifyPropertyChanged
        {

            /// <summary>
            /// Key makes CdnId the primary key of the mapped table.
            /// </summary>
            [Key]
            public int CdnId { 
                get { return _cdnId; }
                set
                {
                    // This early return means assigning the value already held raises no event,
                    // and every setter here does the same. Setting CdnId to 5 twice in a row
                    // notifies listeners once.
                    if (_cdnId == value)
                        return;
                    _cdnId = value;
                    // The literal must match the property name exactly. Listeners usually filter
                    // on it, so renaming the property without changing the string silently stops
                    // their updates.
                    OnPropertyChanged("CdnId");
                }
            }

            /// <summary>
            /// Required on a non-nullable int always passes validation, because the value can never
            /// be null and 0 is accepted. Only the id value is held here, with no navigation
            /// property beside it.
            /// </summary>
            [Required]
            public int Gstr1Id { 
                get { return _gstr1Id; } 
                set
                {
                    if (_gstr1Id == value)
                        return;
                    _gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }

            public string ctlUploadFlag { 
                get { return _ctlUploadFlag; } 
                set 
                {
                    // Ordinal comparison is case- and culture-sensitive, so changing "Y" to "y"
                    // counts as a change and raises an event. Two nulls are equal, but null and ""
                    // differ, so switching between them notifies.
                    if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
                        return;
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            public string ActionFlag { 
                get { return _actionFlag; } 
                set
                {
                    if (string.Equals(_actionFlag, value, StringComparison.Ordinal))
                        return;

                    _actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// NotMapped keeps this flag out of the table. A freshly created or reloaded instance
            /// starts it at 0, whatever it held before saving.
            /// </summary>
            [NotMapped]
            public int ActionFlagValidationFlag
            { 
                get { return _actionFlagValidationFlag; } 
                set
                {
                    if (_actionFlagValidationFlag == value)
                        return;
                    _actionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            /// <summary>
            /// CheckSum is stored exactly as given. Nothing in this class computes or verifies it,
            /// and it has no companion validation flag.
            /// </summary>
            public string CheckSum { 
                get { return _checkSum; } 
                set
                {
                    if (string.Equals(_checkSum, value, StringComparison.Ordinal))
                        return;
                    _checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            public string Type { 
                get { return _type; } 
                set
                {
                    if (string.Equals(_type, value, StringComparison.Ordinal))
                        return;
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }

            /// <summary>
            /// Like every validation flag here, this is a plain int. The setter accepts any value,
            /// including negatives, and only compares it for equality before notifying.
            /// </summary>
            [NotMapped]
            public int TypeValidationFlag
            { 
                get { return _typeValidationFlag; } 
                set
                {
                    if (_typeValidationFlag == value)
                        return;
                    _typeValidationFlag = value;
                    OnPropertyChanged("TypeValidationFlag");
                }
            }

            public string NoteType { 
                get { return _noteType; } 
                set
                {
                    if (string.Equals(_noteType, value, StringComparison.Ordinal))
                        return;
                    _noteType = value;
                    OnPropertyChanged("NoteType");
                }
            }

            [NotMapped]
            public int NoteTypeValidationFlag
            { 
                get { return _noteTypeValidationFlag; } 
                set
                {
                    if (_noteTypeValidationFlag == value)
                        return;
                    _noteTypeValidationFlag = value;
                    OnPropertyChanged("NoteTypeValidationFlag");
                }
            }

            public string NoteNum { 
                get { return _noteNum; } 
                set
                {
                    if (string.Equals(_noteNum, value, StringComparison.Ordinal))
                        return;
                    _noteNum = value;
                    OnPropertyChanged("NoteNum");
                }
            }

            [NotMapped]
            public int NoteNumValidationFlag
            { 
                get { return _noteNumValidationFlag; } 
                set
                {
                    if (_noteNumValidationFlag == value)
                        return;
                    _noteNumValidationFlag = value;
                    OnPropertyChanged("NoteNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable.Equals treats two nulls as equal and null versus any date as different. Two
            /// dates are compared by DateTime equality, which looks at ticks and ignores Kind, so
            /// the same tick count with a different Kind raises nothing.
            /// </summary>
            public DateTime? NoteDate { 
                get { return _noteDate; } 
                set
                {
                    if (Nullable.Equals(_noteDate, value))
                        return;
                    _noteDate = value;
                    OnPropertyChanged("NoteDate");
                }
            }

            [NotMapped]
            public int NoteDateValidationFlag
            { 
                get { return _noteDateValidationFlag; } 
                set
                {
                    if (_noteDateValidationFlag == value)
                        return;
                    _noteDateValidationFlag = value;
                    OnPropertyChanged("NoteDateValidationFlag");
                }
            }

            public string ReasonCode { 
                get { return _reasonCode; } 
                set
                {
                    if (string.Equals(_reasonCode, value, StringComparison.Ordinal))
                        return;
                    _reasonCode = value;
                    OnPropertyChanged("ReasonCode");
                }
            }

            [NotMapped]
            public int ReasonCodeValidationFlag
            { 
                get { return _reasonCodeValidationFlag; } 
                set
                {
                    if (_reasonCodeValidationFlag == value)
                        return;
                    _reasonCodeValidationFlag = value;
                    OnPropertyChanged("ReasonCodeValidationFlag");
                }
            }

            public string PreGSTRegime { 
                get { return _preGSTRegime; } 
                set
                {
                    if (string.Equals(_preGSTRegime, value, StringComparison.Ordinal))
                        return;
                    _preGSTRegime = value;
                    OnPropertyChanged("PreGSTRegime");
                }
            }

            [NotMapped]
            public int PreGSTRegimeValidationFlag
            { 
                get { return _preGSTRegimeValidationFlag; } 
                set
                {
                    if (_preGSTRegimeValidationFlag == value)
                        return;
                    _preGSTRegimeValidationFlag = value;
                    OnPropertyChanged("PreGSTRegimeValidationFlag");
                }
            }

            /// <summary>
            /// The property keeps the spelling OrginalInvoiceNum. By convention the mapped column
            /// takes the property name, so renaming it affects both the notification string and the
            /// table column.
            /// </summary>
            public string OrginalInvoiceNum { 
                get { return _orginalInvoiceNum; } 
                set
                {
                    if (string.Equals(_orginalInvoiceNum, value, StringComparison.Ordinal))
                        return;
                    _orginalInvoiceNum = value;
                    OnPropertyChanged("OrginalInvoiceNum");
                }
            }

            [NotMapped]
            public int OrginalInvoiceNumValidationFlag
            { 
                get { return _orginalInvoiceNumValidationFlag; } 
                set
                {
                    if (_orginalInvoiceNumValidationFlag == value)
                        return;
                    _orginalInvoiceNumValidationFlag = value;
                    OnPropertyChanged("OrginalInvoiceNumValidationFlag");
                }
            }

            /// <summary>
            /// Same null and tick-based comparison as NoteDate.
            /// </summary>
            public DateTime? OrginalInvoiceDate { 
                get { return _orginalInvoiceDate; } 
                set
                {
                    if (Nullable.Equals(_orginalInvoiceDate, value))
                        return;
                    _orginalInvoiceDate = value;
                    OnPropertyChanged("OrginalInvoiceDate");
                }
            }

            [NotMapped]
            public int OrginalInvoiceDateValidationFlag
            { 
                get { return _orginalInvoiceDateValidationFlag; } 
                set
                {
                    if (_orginalInvoiceDateValidationFlag == value)
                        return;
                    _orginalInvoiceDateValidationFlag = value;
                    OnPropertyChanged("OrginalInvoiceDateValidationFlag");
                }
            }
            /// <summary>
            /// PlaceOfSupply is a free string compared ordinally. Values that differ only in case
            /// or surrounding spaces count as distinct and raise an event.
            /// </summary>
            public string PlaceOfSupply { 
                get { return _placeOfSupply; } 
                set
                {
                    if (string.Equals(_placeOfSupply, value, StringComparison.Ordinal))
                        return;
                    _placeOfSupply = value;
                    OnPropertyChanged("PlaceOfSupply");
                }
            }

            [NotMapped]
            public int PlaceOfSupplyValidationFlag
            { 
                get { return _placeOfSupplyValidationFlag; } 
                set
                {
                    if (_placeOfSupplyValidationFlag == value)
                        return;
                    _placeOfSupplyValidationFlag = value;
                    OnPropertyChanged("PlaceOfSupplyValidationFlag");
                }
            }

            /// <summary>
            /// DelinkFlag has no validation flag companion, unlike most mapped strings here.
            /// </summary>
            public string DelinkFlag { 
                get { return _delinkFlag; } 
                set
                {
                    if (string.Equals(_delinkFlag, value, StringComparison.Ordinal))
                        return;
                    _delinkFlag = value;
                    OnPropertyChanged("DelinkFlag");
                }
            }

            /// <summary>
            /// DefaultValue is metadata only and does not initialize the backing field. A new
            /// instance therefore reports TotalNoteValue as null, not 0, until something assigns
            /// it.
            /// </summary>
            [DefaultValue(0)]
            public Double? TotalNoteValue { 
                get { return _totalNoteValue; } 
                set
                {
                    // Doubles are compared exactly, so 0.1 + 0.2 replacing 0.3 counts as a change
                    // and notifies. Double.Equals treats NaN as equal to NaN, so assigning NaN
                    // over NaN raises nothing.
                    if (Nullable.Equals(_totalNoteValue, value))
                        return;
                    _totalNoteValue = value;
                    OnPropertyChanged("TotalNoteValue");
                }
            }

            [NotMapped]
            public int TotalNoteValueValidationFlag
            { 
                get { return _totalNoteValueValidationFlag; } 
                set
                {
                    if (_totalNoteValueValidationFlag == value)
                        return;
                    _totalNoteValueValidationFlag = value;
                    OnPropertyChanged("TotalNoteValueValidationFlag");
                }
            }

            [DefaultValue(0)]
            public Double? DifferentialPercent { 
                get { return _differentialPercent; } 
                set
                {
                    if (Nullable.Equals(_differentialPercent, value))
                        return;
                    _differentialPercent = value;
                    OnPropertyChanged("DifferentialPercent");
                }
            }

            [NotMapped]
            public int DifferentialPercentValidationFlag
            { 
                get { return _differentialPercentValidationFlag; } 
                set
                {
                    if (_differentialPercentValidationFlag == value)
                        return;
                    _differentialPercentValidationFlag = value;
                    OnPropertyChanged("DifferentialPercentValidationFlag");
                }
            }

            /// <summary>
            /// LineNo is an int? with no validation flag. Null and 0 are different values to this
            /// setter, so moving from null to 0 raises an event.
            /// </summary>
            [DefaultValue(0)]
            public int? LineNo { 
                get { return _lineNo; } 
                set
                {
                    if (Nullable.Equals(_lineNo, value))
                        return;
                    _lineNo = value;
                    OnPropertyChanged("LineNo");
                }
            }

            /// <summary>
            /// Same exact nullable double comparison as TotalNoteValue. The rate is stored as
            /// given, with no range check.
            /// </summary>
            [DefaultValue(0)]
            public Double? Rate { 
                get { return _rate; } 
                set
                {
                    if (Nullable.Equals(_rate, value))
                        return;
                    _rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            [NotMapped]
            public int RateValidationFlag
            { 
                get { return _rateValidationFlag; } 
                set
                {
                    if (_rateValidationFlag == value)
                        return;
                    _rateValidationFlag = value;
                    OnPropertyChanged("RateValidationFlag");
                }
            }

            /// <summary>
            /// TaxableValue is stored as given. Nothing in this class derives it from Rate or
            /// derives other amounts from it.
            /// </summary>
            [DefaultValue(0)]
            public Double? TaxableValue { 
                get { return _taxableValue; } 
                set
                {
                    if (Nullable.Equals(_taxableValue, value))
                        return;
                    _taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            [NotMapped]
            public int TaxableValueValidationFlag
            { 
                get { return _taxableValueValidationFlag; } 
                set
                {
                    if (_taxableValueValidationFlag == value)
                        return;
                    _taxableValueValidationFlag = value;
                    OnPropertyChanged("TaxableValueValidationFlag");
                }
            }

            /// <summary>
            /// Same nullable double pattern. The setter does not relate the value to TaxableValue
            /// or Rate.
            /// </summary>
            [DefaultValue(0)]
            public Double? IGSTAmt { 
                get { return _iGSTAmt; } 
                set
                {
                    if (Nullable.Equals(_iGSTAmt, value))
                        return;
                    _iGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            [NotMapped]
            public int IGSTAmtValidationFlag
            { 
                get { return _iGSTAmtValidationFlag; } 
                set
                {
                    if (_iGSTAmtValidationFlag == value)
                        return;
                    _iGSTAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public Double? InvCessAmt { 
                get { return _invCessAmt; } 
                set
                {
                    if (Nullable.Equals(_invCessAmt, value))
                        return;
                    _invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            [NotMapped]
            public int InvCessAmtValidationFlag
            { 
                get { return _invCessAmtValidationFlag; } 
                set
                {
                    if (_invCessAmtValidationFlag == value)
                        return;
                    _invCessAmtValidationFlag = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            /// <summary>
            /// TotalAmount has no validation flag. Its setter stores whatever it receives, and
            /// nothing here sums TaxableValue, IGSTAmt and InvCessAmt into it.
            /// </summary>
            [DefaultValue(0)]
            public Double? TotalAmount { 
                get { return _totalAmount; } 
                set
                {
                    if (Nullable.Equals(_totalAmount, value))
                        return;
                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode are ordinary mapped columns, so whatever text they hold
            /// is saved with the row.
            /// </summary>
            public string ErrorMessage { 
                get { return _errorMessage; } 
                set
                {
                    if (string.Equals(_errorMessage, value, StringComparison.Ordinal))
                        return;
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
            public string ErrorCode { 
                get { return _errorCode; } 
                set
                {
                    if (string.Equals(_errorCode, value, StringComparison.Ordinal))
                        return;
                    _errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }
            /// <summary>
            /// PayLoadGeneratedFlag is NotMapped. Its value exists only on the in-memory instance
            /// and is back to 0 on any newly created or loaded object.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            { 
                get { return _payLoadGeneratedFlag; } 
                set
                {
                    if (_payLoadGeneratedFlag == value)
                        return;
                    _payLoadGeneratedFlag = value;
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }

            public string InvoiceSourceType { 
                get { return _invoiceSourceType; } 
                set
                {
                    if (string.Equals(_invoiceSourceType, value, StringComparison.Ordinal))
                        return;
                    _invoiceSourceType = value;
                    OnPropertyChanged("InvoiceSourceType");
                }
            }

            /// <summary>
            /// object.Equals on two strings ends in string's own ordinal Equals and handles nulls
            /// the same way, so this behaves like the string.Equals ordinal checks above.
            /// </summary>
            public string IRN
            {
                get { return _irn; }
                set
                {
                    if (object.Equals(_irn, value))
                        return;
                    _irn = value;
                    OnPropertyChanged("IRN");
                }
            }

            /// <summary>
            /// The backing field is named _irn_Gen_Date while the event reports "IrnGenDate".
            /// object.Equals boxes both DateTime? values, a null boxes to null, and the result
            /// matches the Nullable.Equals checks used for the other dates.
            /// </summary>
            public DateTime? IrnGenDate
            {
                get { return _irn_Gen_Date; }
                set
                {
                    if (object.Equals(_irn_Gen_Date, value))
                        return;
                    _irn_Gen_Date = value;
                    OnPropertyChanged("IrnGenDate");
                }
            }

            public string EInvoiceStatus {
                get { return _eInvoiceStatus; }
                set
                {
                    if (string.Equals(_eInvoiceStatus, value, StringComparison.Ordinal))
                        return;
                    _eInvoiceStatus = value;
                    OnPropertyChanged("EInvoiceStatus");
                }
            }

            /// <summary>
            /// The field is _autoDraftedStatus, but the notification uses the property name
            /// AutoDraftStatus, which is what listeners must match.
            /// </summary>
            public string AutoDraftStatus
            {
                get { return _autoDraftedStatus; }
                set
                {
                    if (string.Equals(_autoDraftedStatus, value, StringComparison.Ordinal))
                        return;
                    _autoDraftedStatus = value;
                    OnPropertyChanged("AutoDraftStatus");
                }
            }

            /// <summary>
            /// AutoDraftedDate is a string, not a DateTime, so comparison is textual. The same
            /// moment written in two formats counts as different and raises an event, and no date
            /// parsing or validation happens here.
            /// </summary>
            public string AutoDraftedDate
            {
                get { return _autoDraftedDate; }
                set
                {
                    if (string.Equals(_autoDraftedDate, value, StringComparison.Ordinal))
                        return;
                    _autoDraftedDate = value;
                    OnPropertyChanged("AutoDraftedDate");
                }
            }
            /// <summary>
            /// The backing fields start at defaults: ints at 0, strings and nullable values at
            /// null. Writing a field directly from inside the class skips both the equality check
            /// and the notification.
            /// </summary>
            int _cdnId;
            int _gstr1Id;
            string _ctlUploadFlag;
            string _actionFlag;
            int _actionFlagValidationFlag;
            string _checkSum;
            string _type;
            int _typeValidationFlag;
            string _noteType;
            int _noteTypeValidationFlag;
            string _noteNum;
            int _noteNumValidationFlag;
            DateTime? _noteDate;
            int _noteDateValidationFlag;
            string _reasonCode;
            int _reasonCodeValidationFlag;
            string _preGSTRegime;
            int _preGSTRegimeValidationFlag;
            string _orginalInvoiceNum;
            int _orginalInvoiceNumValidationFlag;
            DateTime? _orginalInvoiceDate;
            int _orginalInvoiceDateValidationFlag;
            string _placeOfSupply;
            int _placeOfSupplyValidationFlag;
            string _delinkFlag;
            Double? _totalNoteValue;
            int _totalNoteValueValidationFlag;
            Double? _differentialPercent;
            int _differentialPercentValidationFlag;
            int? _lineNo;
            Double? _rate;
            int _rateValidationFlag;
            Double? _taxableValue;
            int _taxableValueValidationFlag;
            Double? _iGSTAmt;
            int _iGSTAmtValidationFlag;
            Double? _invCessAmt;
            int _invCessAmtValidationFlag;
            Double? _totalAmount;
            string _errorMessage;
            string _errorCode;
            int _payLoadGeneratedFlag;
            string _invoiceSourceType;
            string _irn;
            DateTime? _irn_Gen_Date;
            string _eInvoiceStatus;
            string _autoDraftedStatus;
            string _autoDraftedDate;

            /// <summary>
            /// The attribute targets the event's hidden delegate field, so subscribers are left out
            /// of a serialized copy, as with _propertyChanged above.
            /// </summary>
            [field: System.NonSerialized()]
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// This works like the amendment class's method, except that it reads the field-like
            /// event directly, which is allowed inside the declaring class.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Taking a local snapshot guards against the handler list becoming null between
                // the check and the invocation.
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
