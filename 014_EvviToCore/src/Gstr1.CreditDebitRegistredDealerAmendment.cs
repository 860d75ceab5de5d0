/*
 * Holds one amended credit or debit note row for the Gstr1 return as a change-notifying entity
 * mapped to the FormGSTR1CDNRA table. Each property wraps a private backing field; its setter
 * returns early when the new value equals the stored one, otherwise stores it and then calls
 * OnPropertyChanged with the property's name as a literal string. Most data properties are paired
 * with an int ValidationFlag marked NotMapped, so the flags live only in memory and begin at 0 on
 * every new or reloaded instance. Strings are compared ordinally, and nullable dates and numbers
 * are compared with Nullable.Equals.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;

namespace EvviTo.Core
{
    public partial class Gstr1 : INotifyPropertyChanged
    {
        /// <summary>
        /// To get/set Credit/Debit Note Registred Dealer(CDNR) GSTR-1 Amendment information
        /// </summary>
        [Table("FormGSTR1CDNRA")]
        public partial class CreditDebitRegistredDealerAmendment : INotifyPropertyChanged
        {
            #region Field As Primary Key
            /// <summary>
            /// Backing field for the [Key] column; as a plain int it reads 0 until a value is
            /// assigned or loaded, so an unsaved row and a row whose key really is 0 look the same
            /// here.
            /// </summary>
            private int _cdnId;
            /// <summary>
            /// To get/set cdnraId
            /// </summary>
            [Key]
            public int CdnId 
            { 
                // Reads the field directly with no lazy loading or defaulting, so callers see
                // exactly what was last stored.
                get 
                { 
                    return _cdnId; 
                }
                set
                {
                    // Equal values return before anything is stored or announced, so setting the
                    // same key twice produces no notification; this keeps two-way bindings from
                    // looping when they write a value back.
                    if (_cdnId == value)
                        return;
                    // The field is written before notification so any handler that reads CdnId
                    // during the callback already sees the new value; swapping these two lines
                    // would hand listeners the stale key.
                    _cdnId = value;
                    // The name is a hard-coded string, so renaming the property without editing
                    // this literal leaves listeners subscribed to a name that no longer fires.
                    OnPropertyChanged("CdnId"); 
                }
            }
            #endregion Field As Primary Key

            #region Field As Foreign Key
            /// <summary>
            /// Links this amendment row to its parent return; [Required] on a non-nullable int is
            /// always satisfied, including by the default 0, so a missing parent is not caught by
            /// that attribute.
            /// </summary>
            private int _gstr1Id;
            /// <summary>
            /// To get/set gstr1Id
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get
                {
                    return _gstr1Id;
                }
                set
                {
                    // Same equality guard as the key, so reassigning the parent id during a reload
                    // raises nothing unless the id really changed.
                    if (_gstr1Id == value)
                        return;
                    _gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }
            #endregion Field As Foreign Key

            #region Fields
            /// <summary>
            /// Mapped string with no matching ValidationFlag property; the property keeps its
            /// lowercase name, and the literal passed to OnPropertyChanged below must match it
            /// exactly, case included.
            /// </summary>
            private string _ctlUploadFlag;
            /// <summary>
            /// To get/set ctlUploadFlag
            /// </summary>
            public string ctlUploadFlag
            {
                get
                {
                    return _ctlUploadFlag;
                }
                set
                {
                    // Ordinal comparison is case- and culture-sensitive at the character level:
                    // changing "y" to "Y" counts as a change and notifies, while null to null does
                    // not; null to "" also counts as a change.
                    if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
                        return;
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// Mapped string whose check result is kept separately in CGSTINValidationFlag; the
            /// value is stored exactly as given, with no trimming or case folding, so leading or
            /// trailing spaces are saved too.
            /// </summary>
            private string _cgstin;
            /// <summary>
            /// To get/set cgstin
            /// </summary>
            public string CGSTIN
            {
                get
                {
                    return _cgstin;
                }
                set
                {
                    if (string.Equals(_cgstin, value, StringComparison.Ordinal))
                        return;
                    _cgstin = value;
                    OnPropertyChanged("CGSTIN");
                }
            }

            /// <summary>
            /// In-memory check result for CGSTIN; NotMapped keeps it out of the table, so it starts
            /// at 0 on load and any nonzero value set earlier is lost once the row is reloaded.
            /// </summary>
            private int _cgstinValidationFlag;
            /// <summary>
            /// To get/set cgstinValidationFlag
            /// </summary>
            [NotMapped]
            public int CGSTINValidationFlag
            {
                get
                {
                    return _cgstinValidationFlag;
                }
                set
                {
                    if (_cgstinValidationFlag == value)
                        return;
                    _cgstinValidationFlag = value;
                    OnPropertyChanged("CGSTINValidationFlag");
                }
            }

            /// <summary>
            /// NotMapped like the flags, so the trade name is never saved with the row and is null
            /// on every instance until something assigns it during the session.
            /// </summary>
            private string _cgstinTradeName;
            /// <summary>
            /// To get/set cgstinTradeName
            /// </summary>
            [NotMapped]
            public string CGSTINTradeName
            {
                get
                {
                    return _cgstinTradeName;
                }
                set
                {
                    if (string.Equals(_cgstinTradeName, value, StringComparison.Ordinal))
                        return;
                    _cgstinTradeName = value;
                    OnPropertyChanged("CGSTINTradeName");
                }
            }

            /// <summary>
            /// Persisted text with no paired flag; like every string here it accepts any value, and
            /// only an ordinal change raises a notification.
            /// </summary>
            private string _counterPartyFilingStatus;
            /// <summary>
            /// To get/set CounterPartyFilingStatus
            /// </summary>
            public string CounterPartyFilingStatus
            {
                get
                {
                    return _counterPartyFilingStatus;
                }
                set
                {
                    if (string.Equals(_counterPartyFilingStatus, value, StringComparison.Ordinal))
                        return;
                    _counterPartyFilingStatus = value;
                    OnPropertyChanged("CounterPartyFilingStatus");
                }
            }

            /// <summary>
            /// Persisted action code; its validity is tracked apart in ActionFlagValidationFlag
            /// rather than being enforced by this setter, which stores whatever it receives.
            /// </summary>
            private string _actionFlag;
            /// <summary>
            /// To get/set actionFlag
            /// </summary>
            public string ActionFlag
            {
                get
                {
                    return _actionFlag;
                }
                set
                {
                    if (string.Equals(_actionFlag, value, StringComparison.Ordinal))
                        return;
                    _actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// Transient flag for ActionFlag; the guard means setting it to 0 on a fresh instance
            /// raises nothing, since the int already defaults to 0.
            /// </summary>
            private int _actionFlagValidationFlag;
            /// <summary>
            /// To get/set actionFlagValidationFlag
            /// </summary>
            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get
                {
                    return _actionFlagValidationFlag;
                }
                set
                {
                    if (_actionFlagValidationFlag == value)
                        return;
                    _actionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            /// <summary>
            /// Stored verbatim; the ordinal guard means two checksum strings that differ only in
            /// letter case count as different and will notify.
            /// </summary>
            private string _checkSum;
            /// <summary>
            /// To get/set CheckSum
            /// </summary>
            public string CheckSum
            {
                get
                {
                    return _checkSum;
                }
                set
                {
                    if (string.Equals(_checkSum, value, StringComparison.Ordinal))
                        return;
                    _checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// Persisted text with no validation pair; assigning null over a non-null value counts
            /// as a change and notifies.
            /// </summary>
            private string _uploadedBy;
            /// <summary>
            /// To get/set UploadedBy
            /// </summary>
            public string UploadedBy
            {
                get
                {
                    return _uploadedBy;
                }
                set
                {
                    if (string.Equals(_uploadedBy, value, StringComparison.Ordinal))
                        return;
                    _uploadedBy = value;
                    OnPropertyChanged("UploadedBy");
                }
            }

            /// <summary>
            /// Persisted flag string kept apart from CounterPartyFilingStatus; the two are
            /// independent fields and neither setter touches the other.
            /// </summary>
            private string _counterPartyFlag;
            /// <summary>
            /// To get/set CounterPartyFlag
            /// </summary>
            public string CounterPartyFlag
            {
                get
                {
                    return _counterPartyFlag;
                }
                set
                {
                    if (string.Equals(_counterPartyFlag, value, StringComparison.Ordinal))
                        return;
                    _counterPartyFlag = value;
                    OnPropertyChanged("CounterPartyFlag");
                }
            }

            /// <summary>
            /// Note number before amendment, stored as text, so values such as "007" and "7" stay
            /// distinct and both survive unchanged.
            /// </summary>
            private string _originalNoteNum;
            /// <summary>
            /// To get/set originalNoteNum
            /// </summary>
            public string OriginalNoteNum
            {
                get
                {
                    return _originalNoteNum;
                }
                set
                {
                    if (string.Equals(_originalNoteNum, value, StringComparison.Ordinal))
                        return;
                    _originalNoteNum = value;
                    OnPropertyChanged("OriginalNoteNum");
                }
            }
            /// <summary>
            /// Transient check result for OriginalNoteNum; changing the number does not reset this
            /// flag, so a stale result stays until it is set again.
            /// </summary>
            private int _originalNoteNumValidationFlag;
            /// <summary>
            /// To get/set originalNoteNumValidationFlag
            /// </summary>
            [NotMapped]
            public int OriginalNoteNumValidationFlag
            {
                get
                {
                    return _originalNoteNumValidationFlag;
                }
                set
                {
                    if (_originalNoteNumValidationFlag == value)
                        return;
                    _originalNoteNumValidationFlag = value;
                    OnPropertyChanged("OriginalNoteNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable so an absent date is stored as null rather than DateTime.MinValue; null and
            /// any real date always compare as different.
            /// </summary>
            private Nullable<DateTime> _originalNoteDate;
            /// <summary>
            /// To get/set originalNoteDate
            /// </summary>
            public Nullable<DateTime> OriginalNoteDate
            {
                get
                {
                    return _originalNoteDate;
                }
                set
                {
                    // Nullable.Equals defers to DateTime.Equals, which compares ticks only;
                    // replacing a local time with a UTC time of the same ticks is treated as no
                    // change, so neither the new Kind nor a notification results.
                    if (Nullable.Equals(_originalNoteDate, value))
                        return;
                    _originalNoteDate = value;
                    OnPropertyChanged("OriginalNoteDate");
                }
            }

            /// <summary>
            /// Transient flag for OriginalNoteDate, independent of the date itself; clearing the
            /// date to null leaves this flag as it was.
            /// </summary>
            private int _originalNoteDateValidationFlag;
            /// <summary>
            /// To get/set originalNoteDateValidationFlag
            /// </summary>
            [NotMapped]
            public int OriginalNoteDateValidationFlag
            {
                get
                {
                    return _originalNoteDateValidationFlag;
                }
                set
                {
                    if (_originalNoteDateValidationFlag == value)
                        return;
                    _originalNoteDateValidationFlag = value;
                    OnPropertyChanged("OriginalNoteDateValidationFlag");
                }
            }

            /// <summary>
            /// Persisted note type as free text; no set of allowed codes is enforced in this
            /// setter, and its check outcome goes into NoteTypeValidationFlag.
            /// </summary>
            private string _noteType;
            /// <summary>
            /// To get/set NoteType
            /// </summary>
            public string NoteType
            {
                get
                {
                    return _noteType;
                }
                set
                {
                    if (string.Equals(_noteType, value, StringComparison.Ordinal))
                        return;
                    _noteType = value;
                    OnPropertyChanged("NoteType");
                }
            }

            /// <summary>
            /// In-memory result for NoteType; values are not persisted, so they have to be computed
            /// again after each load.
            /// </summary>
            private int _noteTypeValidationFlag;
            /// <summary>
            /// To get/set noteTypeValidationFlag
            /// </summary>
            [NotMapped]
            public int NoteTypeValidationFlag
            {
                get
                {
                    return _noteTypeValidationFlag;
                }
                set
                {
                    if (_noteTypeValidationFlag == value)
                        return;
                    _noteTypeValidationFlag = value;
                    OnPropertyChanged("NoteTypeValidationFlag");
                }
            }

            /// <summary>
            /// Current note number as text, distinct from OriginalNoteNum; both are stored and
            /// notify separately, so changing one never raises the other's name.
            /// </summary>
            private string _noteNum;
            /// <summary>
            /// To get/set noteNum
            /// </summary>
            public string NoteNum
            {
                get
                {
                    return _noteNum;
                }
                set
                {
                    if (string.Equals(_noteNum, value, StringComparison.Ordinal))
                        return;
                    _noteNum = value;
                    OnPropertyChanged("NoteNum");
                }
            }

            /// <summary>
            /// Transient result for NoteNum, starting at 0 and reset only when a caller assigns it.
            /// </summary>
            private int _noteNumValidationFlag;
            /// <summary>
            /// To get/set noteNumValidationFlag
            /// </summary>
            [NotMapped]
            public int NoteNumValidationFlag
            {
                get
                {
                    return _noteNumValidationFlag;
                }
                set
                {
                    if (_noteNumValidationFlag == value)
                        return;
                    _noteNumValidationFlag = value;
                    OnPropertyChanged("NoteNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable date compared by ticks; setting the same date twice in a row, for example
            /// one loaded value followed by a bound control's echo, raises only once.
            /// </summary>
            private Nullable<DateTime> _noteDate;
            /// <summary>
            /// To get/set noteDate
            /// </summary>
            public Nullable<DateTime> NoteDate
            {
                get
                {
                    return _noteDate;
                }
                set
                {
                    if (Nullable.Equals(_noteDate, value))
                        return;
                    _noteDate = value;
                    OnPropertyChanged("NoteDate");
                }
            }

            /// <summary>
            /// Transient flag for NoteDate, kept off the table by NotMapped.
            /// </summary>
            private int _noteDateValidationFlag;
            /// <summary>
            /// To get/set noteDateValidationFlag
            /// </summary>
            [NotMapped]
            public int NoteDateValidationFlag
            {
                get
                {
                    return _noteDateValidationFlag;
                }
                set
                {
                    if (_noteDateValidationFlag == value)
                        return;
                    _noteDateValidationFlag = value;
                    OnPropertyChanged("NoteDateValidationFlag");
                }
            }

            /// <summary>
            /// Persisted free-text reason; any string, including empty, is accepted, and only an
            /// ordinal difference triggers notification.
            /// </summary>
            private string _reason;
            /// <summary>
            /// To get/set Reason
            /// </summary>
            public string Reason
            {
                get
                {
                    return _reason;
                }
                set
                {
                    if (string.Equals(_reason, value, StringComparison.Ordinal))
                        return;
                    _reason = value;
                    OnPropertyChanged("Reason");
                }
            }

            /// <summary>
            /// Transient check result for Reason.
            /// </summary>
            private int _reasonValidationFlag;
            /// <summary>
            /// To get/set reasonValidationFlag
            /// </summary>
            [NotMapped]
            public int ReasonValidationFlag
            {
                get
                {
                    return _reasonValidationFlag;
                }
                set
                {
                    if (_reasonValidationFlag == value)
                        return;
                    _reasonValidationFlag = value;
                    OnPropertyChanged("ReasonValidationFlag");
                }
            }

            /// <summary>
            /// Stored as a string rather than a bool, so whatever text a caller uses, such as a yes
            /// or no marker, is kept exactly and compared ordinally.
            /// </summary>
            private string _preGSTRegime;
            /// <summary>
            /// To get/set PreGSTRegime
            /// </summary>
            public string PreGSTRegime
            {
                get
                {
                    return _preGSTRegime;
                }
                set
                {
                    if (string.Equals(_preGSTRegime, value, StringComparison.Ordinal))
                        return;
                    _preGSTRegime = value;
                    OnPropertyChanged("PreGSTRegime");
                }
            }

            /// <summary>
            /// Transient result for PreGSTRegime; like every ValidationFlag it holds an int code
            /// whose meaning is set by whoever assigns it.
            /// </summary>
            private int _preGSTRegimeValidationFlag;
            /// <summary>
            /// To get/set PreGSTRegimeValidationFlag
            /// </summary>
            [NotMapped]
            public int PreGSTRegimeValidationFlag
            {
                get
                {
                    return _preGSTRegimeValidationFlag;
                }
                set
                {
                    if (_preGSTRegimeValidationFlag == value)
                        return;
                    _preGSTRegimeValidationFlag = value;
                    OnPropertyChanged("PreGSTRegimeValidationFlag");
                }
            }

            /// <summary>
            /// Invoice number as text, separate from both note numbers, with the same ordinal
            /// change rule.
            /// </summary>
            private string _invoiceNum;
            /// <summary>
            /// To get/set invoiceNum
            /// </summary>
            public string InvoiceNum
            {
                get
                {
                    return _invoiceNum;
                }
                set
                {
                    if (string.Equals(_invoiceNum, value, StringComparison.Ordinal))
                        return;
                    _invoiceNum = value;
                    OnPropertyChanged("InvoiceNum");
                }
            }

            /// <summary>
            /// Transient result for InvoiceNum.
            /// </summary>
            private int _invoiceNumValidationFlag;
            /// <summary>
            /// To get/set invoiceNumValidationFlag
            /// </summary>
            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get
                {
                    return _invoiceNumValidationFlag;
                }
                set
                {
                    if (_invoiceNumValidationFlag == value)
                        return;
                    _invoiceNumValidationFlag = value;
                    OnPropertyChanged("InvoiceNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable invoice date; the guard treats two nulls as equal, so clearing an already
            /// empty date raises nothing.
            /// </summary>
            private Nullable<DateTime> _invoiceDate;
            /// <summary>
            /// To get/set invoiceDate
            /// </summary>
            public Nullable<DateTime> InvoiceDate
            {
                get
                {
                    return _invoiceDate;
                }
                set
                {
                    if (Nullable.Equals(_invoiceDate, value))
                        return;
                    _invoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// Transient flag for InvoiceDate.
            /// </summary>
            private int _invoiceDateValidationFlag;
            /// <summary>
            /// To get/set invoiceDateValidationFlag
            /// </summary>
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get
                {
                    return _invoiceDateValidationFlag;
                }
                set
                {
                    if (_invoiceDateValidationFlag == value)
                        return;
                    _invoiceDateValidationFlag = value;
                    OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }

            /// <summary>
            /// Stored as text, so codes with leading zeros are preserved exactly as entered.
            /// </summary>
            private string _placeOfSupply;
            /// <summary>
            /// To get/set PlaceOfSupply
            /// </summary>
            public string PlaceOfSupply
            {
                get
                {
                    return _placeOfSupply;
                }
                set
                {
                    if (string.Equals(_placeOfSupply, value, StringComparison.Ordinal))
                        return;
                    _placeOfSupply = value;
                    OnPropertyChanged("PlaceOfSupply");
                }
            }

            /// <summary>
            /// Transient check result for PlaceOfSupply.
            /// </summary>
            private int _placeOfSupplyValidationFlag;
            /// <summary>
            /// To get/set PlaceOfSupplyValidationFlag
            /// </summary>
            [NotMapped]
            public int PlaceOfSupplyValidationFlag
            {
                get
                {
                    return _placeOfSupplyValidationFlag;
                }
                set
                {
                    if (_placeOfSupplyValidationFlag == value)
                        return;
                    _placeOfSupplyValidationFlag = value;
                    OnPropertyChanged("PlaceOfSupplyValidationFlag");
                }
            }

            /// <summary>
            /// Free-text marker, not a bool; any casing variant is stored as given and counts as a
            /// change against a differently cased value.
            /// </summary>
            private string _reverseCharge;
            /// <summary>
            /// To get/set ReverseCharge
            /// </summary>
            public string ReverseCharge
            {
                get
                {
                    return _reverseCharge;
                }
                set
                {
                    if (string.Equals(_reverseCharge, value, StringComparison.Ordinal))
                        return;
                    _reverseCharge = value;
                    OnPropertyChanged("ReverseCharge");
                }
            }

            /// <summary>
            /// Transient result for ReverseCharge.
            /// </summary>
            private int _reverseChargeValidationFlag;
            /// <summary>
            /// To get/set ReverseChargeValidationFlag
            /// </summary>
            [NotMapped]
            public int ReverseChargeValidationFlag
            {
                get
                {
                    return _reverseChargeValidationFlag;
                }
                set
                {
                    if (_reverseChargeValidationFlag == value)
                        return;
                    _reverseChargeValidationFlag = value;
                    OnPropertyChanged("ReverseChargeValidationFlag");
                }
            }

            /// <summary>
            /// Persisted type code as text; this setter does not check it against any list.
            /// </summary>
            private string _invoiceType;
            /// <summary>
            /// To get/set InvoiceType
            /// </summary>
            public string InvoiceType
            {
                get
                {
                    return _invoiceType;
                }
                set
                {
                    if (string.Equals(_invoiceType, value, StringComparison.Ordinal))
                        return;
                    _invoiceType = value;
                    OnPropertyChanged("InvoiceType");
                }
            }

            /// <summary>
            /// Transient result for InvoiceType.
            /// </summary>
            private int _invoiceTypeValidationFlag;
            /// <summary>
            /// To get/set InvoiceTypeValidationFlag
            /// </summary>
            [NotMapped]
            public int InvoiceTypeValidationFlag
            {
                get
                {
                    return _invoiceTypeValidationFlag;
                }
                set
                {
                    if (_invoiceTypeValidationFlag == value)
                        return;
                    _invoiceTypeValidationFlag = value;
                    OnPropertyChanged("InvoiceTypeValidationFlag");
                }
            }

            /// <summary>
            /// Mapped string with no validation pair; stored and notified like the other plain
            /// strings.
            /// </summary>
            private string _delinkFlag;
            /// <summary>
            /// To get/set DelinkFlag
            /// </summary>
            public string DelinkFlag
            {
                get
                {
                    return _delinkFlag;
                }
                set
                {
                    if (string.Equals(_delinkFlag, value, StringComparison.Ordinal))
                        return;
                    _delinkFlag = value;
                    OnPropertyChanged("DelinkFlag");
                }
            }

            /// <summary>
            /// [DefaultValue(0)] is descriptive metadata from System.ComponentModel and does not
            /// initialize the field, so InvoiceValue starts as null, not 0, on a new instance.
            /// </summary>
            private Nullable<double> _invoiceValue;
            /// <summary>
            /// To get/set invoiceValue
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> InvoiceValue
            {
                get
                {
                    return _invoiceValue;
                }
                set
                {
                    // Comparison is exact, with no tolerance: storing 0.30000000000000004 over 0.3
                    // notifies, while NaN over NaN does not, because Double.Equals treats two NaNs
                    // as equal, and 0.0 over -0.0 does not either.
                    if (Nullable.Equals(_invoiceValue, value))
                        return;
                    _invoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }

            /// <summary>
            /// Transient result for InvoiceValue; a null amount and a failed check are tracked in
            /// separate places.
            /// </summary>
            private int _invoiceValueValidationFlag;
            /// <summary>
            /// To get/set invoiceValueValidationFlag
            /// </summary>
            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get
                {
                    return _invoiceValueValidationFlag;
                }
                set
                {
                    if (_invoiceValueValidationFlag == value)
                        return;
                    _invoiceValueValidationFlag = value;
                    OnPropertyChanged("InvoiceValueValidationFlag");
                }
            }

            /// <summary>
            /// Nullable percent with the same metadata-only default; a null here is distinct from 0
            /// and notifies when replaced by 0.
            /// </summary>
            private Nullable<double> _differentialPercent;
            /// <summary>
            /// To get/set differentialPercent
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> DifferentialPercent
            {
                get
                {
                    return _differentialPercent;
                }
                set
                {
                    if (Nullable.Equals(_differentialPercent, value))
                        return;
                    _differentialPercent = value;
                    OnPropertyChanged("DifferentialPercent");
                }
            }

            /// <summary>
            /// Transient result for DifferentialPercent.
            /// </summary>
            private int _differentialPercentValidationFlag;
            /// <summary>
            /// To get/set differentialPercentValidationFlag
            /// </summary>
            [NotMapped]
            public int DifferentialPercentValidationFlag
            {
                get
                {
                    return _differentialPercentValidationFlag;
                }
                set
                {
                    if (_differentialPercentValidationFlag == value)
                        return;
                    _differentialPercentValidationFlag = value;
                    OnPropertyChanged("DifferentialPercentValidationFlag");
                }
            }

            /// <summary>
            /// Nullable int, so a row with no line number holds null; [DefaultValue(0)] does not
            /// supply 0 on its own.
            /// </summary>
            private Nullable<int> _lineNo;
            /// <summary>
            /// To get/set lineNo
            /// </summary>
            [DefaultValue(0)]
            public Nullable<int> LineNo
            {
                get
                {
                    return _lineNo;
                }
                set
                {
                    // For int? the guard is a plain value compare: null to 0 notifies, 3 to 3 does
                    // not.
                    if (Nullable.Equals(_lineNo, value))
                        return;
                    _lineNo = value;
                    OnPropertyChanged("LineNo");
                }
            }

            /// <summary>
            /// Transient result for LineNo.
            /// </summary>
            private int _lineNoValidationFlag;
            /// <summary>
            /// To get/set lineNoValidationFlag
            /// </summary>
            [NotMapped]
            public int LineNoValidationFlag
            {
                get
                {
                    return _lineNoValidationFlag;
                }
                set
                {
                    if (_lineNoValidationFlag == value)
                        return;
                    _lineNoValidationFlag = value;
                    OnPropertyChanged("LineNoValidationFlag");
                }
            }

            /// <summary>
            /// Nullable rate with exact double comparison; no range check is applied, so negative
            /// or out-of-range rates are stored as given.
            /// </summary>
            private Nullable<double> _rate;
            /// <summary>
            /// To get/set rate
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> Rate
            {
                get
                {
                    return _rate;
                }
                set
                {
                    if (Nullable.Equals(_rate, value))
                        return;
                    _rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            /// <summary>
            /// Transient result for Rate.
            /// </summary>
            private int _rateValidationFlag;
            /// <summary>
            /// To get/set rateValidationFlag
            /// </summary>
            [NotMapped]
            public int RateValidationFlag
            {
                get
                {
                    return _rateValidationFlag;
                }
                set
                {
                    if (_rateValidationFlag == value)
                        return;
                    _rateValidationFlag = value;
                    OnPropertyChanged("RateValidationFlag");
                }
            }

            /// <summary>
            /// Nullable taxable amount; the setter does not recompute any tax amounts from it.
            /// </summary>
            private Nullable<double> _taxableValue;
            /// <summary>
            /// To get/set taxableValue
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TaxableValue
            {
                get
                {
                    return _taxableValue;
                }
                set
                {
                    if (Nullable.Equals(_taxableValue, value))
                        return;
                    _taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            /// <summary>
            /// Transient result for TaxableValue.
            /// </summary>
            private int _taxableValueValidationFlag;
            /// <summary>
            /// To get/set taxableValueValidationFlag
            /// </summary>
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get
                {
                    return _taxableValueValidationFlag;
                }
                set
                {
                    if (_taxableValueValidationFlag == value)
                        return;
                    _taxableValueValidationFlag = value;
                    OnPropertyChanged("TaxableValueValidationFlag");
                }
            }

            /// <summary>
            /// Stored independently of Rate and TaxableValue; nothing here checks that it matches
            /// their product.
            /// </summary>
            private Nullable<double> _igstAmt;
            /// <summary>
            /// To get/set iGSTAmnt
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> IGSTAmt
            {
                get
                {
                    return _igstAmt;
                }
                set
                {
                    if (Nullable.Equals(_igstAmt, value))
                        return;
                    _igstAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            /// <summary>
            /// Transient result for IGSTAmt.
            /// </summary>
            private int _igstAmtValidationFlag;
            /// <summary>
            /// To get/set iGSTAmnt Validation Flag
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get
                {
                    return _igstAmtValidationFlag;
                }
                set
                {
                    if (_igstAmtValidationFlag == value)
                        return;
                    _igstAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Independent nullable amount; a value here and one in IGSTAmt can be set together,
            /// since no setter clears the other.
            /// </summary>
            private Nullable<double> _cgstAmt;
            /// <summary>
            /// To get/set cGSTAmnt
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> CGSTAmt
            {
                get
                {
                    return _cgstAmt;
                }
                set
                {
                    if (Nullable.Equals(_cgstAmt, value))
                        return;
                    _cgstAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            /// <summary>
            /// Transient result for CGSTAmt.
            /// </summary>
            private int _cgstAmtValidationFlag;
            /// <summary>
            /// To get/set cGSTAmnt Validation Flag
            /// </summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get
                {
                    return _cgstAmtValidationFlag;
                }
                set
                {
                    if (_cgstAmtValidationFlag == value)
                        return;
                    _cgstAmtValidationFlag = value;
                    OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Independent nullable amount, changed only by its own setter.
            /// </summary>
            private Nullable<double> _sgstAmt;
            /// <summary>
            /// To get/set sGSTAmnt
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> SGSTAmt
            {
                get
                {
                    return _sgstAmt;
                }
                set
                {
                    if (Nullable.Equals(_sgstAmt, value))
                        return;
                    _sgstAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }

            /// <summary>
            /// Transient result for SGSTAmt.
            /// </summary>
            private int _sgstAmtValidationFlag;
            /// <summary>
            /// To get/set sGSTAmnt Validation Flag
            /// </summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get
                {
                    return _sgstAmtValidationFlag;
                }
                set
                {
                    if (_sgstAmtValidationFlag == value)
                        return;
                    _sgstAmtValidationFlag = value;
                    OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Nullable cess amount, compared exactly like the other doubles.
            /// </summary>
            private Nullable<double> _invCessAmt;
            /// <summary>
            /// To get/set invCessAmnt
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> InvCessAmt
            {
                get
                {
                    return _invCessAmt;
                }
                set
                {
                    if (Nullable.Equals(_invCessAmt, value))
                        return;
                    _invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            /// <summary>
            /// Transient result for InvCessAmt; the last per-value flag pairing in the class.
            /// </summary>
            private int _invCessAmtValidationFlag;
            /// <summary>
            /// To get/set invCessAmnt Validation Flag
            /// </summary>
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get
                {
                    return _invCessAmtValidationFlag;
                }
                set
                {
                    if (_invCessAmtValidationFlag == value)
                        return;
                    _invCessAmtValidationFlag = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            /// <summary>
            /// Persisted period as text, with no flag; its format is not checked here.
            /// </summary>
            private string _originalPeriod;
            /// <summary>
            /// To get/set OriginalPeriod
            /// </summary>
            public string OriginalPeriod
            {
                get
                {
                    return _originalPeriod;
                }
                set
                {
                    if (string.Equals(_originalPeriod, value, StringComparison.Ordinal))
                        return;
                    _originalPeriod = value;
                    OnPropertyChanged("OriginalPeriod");
                }
            }

            /// <summary>
            /// Persisted text with no validation pair.
            /// </summary>
            private string _cdnApplicableTo;
            /// <summary>
            /// To get/set CDNApplicableTo
            /// </summary>
            public string CDNApplicableTo
            {
                get
                {
                    return _cdnApplicableTo;
                }
                set
                {
                    if (string.Equals(_cdnApplicableTo, value, StringComparison.Ordinal))
                        return;
                    _cdnApplicableTo = value;
                    OnPropertyChanged("CDNApplicableTo");
                }
            }

            /// <summary>
            /// The amount setters above write only their own field, so TotalAmount changes only
            /// when it is assigned directly; it has no ValidationFlag, and its default attribute
            /// leaves it null at first.
            /// </summary>
            private Nullable<double> _totalAmount;
            /// <summary>
            /// To get/set Total Amount
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TotalAmount
            {
                get
                {
                    return _totalAmount;
                }
                set
                {
                    if (Nullable.Equals(_totalAmount, value))
                        return;
                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// Persisted message text; assigning null clears it and notifies if text was present.
            /// </summary>
            private string _errorMessage;
            /// <summary>
            /// To get/set ErrorMessage
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return _errorMessage;
                }
                set
                {
                    if (string.Equals(_errorMessage, value, StringComparison.Ordinal))
                        return;
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Persisted code kept apart from ErrorMessage, so the two can disagree if only one is
            /// updated.
            /// </summary>
            private string _errorCode;
            /// <summary>
            /// To get/set ErrorCode
            /// </summary>
            public string ErrorCode
            {
                get
                {
                    return _errorCode;
                }
                set
                {
                    if (string.Equals(_errorCode, value, StringComparison.Ordinal))
                        return;
                    _errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// NotMapped int, so whether a payload was produced for this row is known only in
            /// memory and reads 0 after reload.
            /// </summary>
            private int _payLoadGeneratedFlag;
            /// <summary>
            /// To get/set PayLoadGeneratedFlag
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get
                {
                    return _payLoadGeneratedFlag;
                }
                set
                {
                    if (_payLoadGeneratedFlag == value)
                        return;
                    _payLoadGeneratedFlag = value;
                    // Like every setter here, notification follows the store, so a handler can
                    // read the new flag at once.
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }
            #endregion Fields
        }
    }
}
