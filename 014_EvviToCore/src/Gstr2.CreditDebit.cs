/*
 * Describes one credit or debit note entry of a Gstr2 return, both as an Entity Framework entity
 * mapped to the FormGstr2CDN table and as a bindable object for screens through
 * INotifyPropertyChanged. Every property wraps a private backing field and calls OnPropertyChanged
 * with its own name, but only when the new value differs from the stored one, so a binding
 * refreshes once per real change. Stored columns such as numbers, dates, amounts and status text
 * sit beside NotMapped values: a byte MismatchFlag for most compared values, the trade name and
 * screen state, all of which live only in memory. No property reads or derives another, so
 * properties can be set in any order and nothing is validated on assignment.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlTypes;
using System.Runtime.CompilerServices;

namespace EvviTo.Core
{
    public partial class Gstr2
    {
        #region  gstr2 r2 cdn run time changes  

        [Table("FormGstr2CDN")]
        public partial class CreditDebit : INotifyPropertyChanged
        {
            /// <summary>
            /// NonSerialized applies only to fields, so the handler sits in an explicit backing
            /// field rather than an auto event; binary serialization of an entry then never tries
            /// to carry the screens that listen to it.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            /// <summary>
            /// Marks a padding row (one the grid adds for a paste) that the annual reconciliation
            /// leaves out of matching; not stored.
            /// </summary>
            [NotMapped]
            public bool? blank { get; set; }

            /// <summary>
            /// The number of items of the note, which the annual reconciliation compares between
            /// the auto-filled and the saved note; not stored.
            /// </summary>
            [NotMapped]
            public int? NoOfItems { get; set; }

            /// <summary>
            /// Id is the only property that reads and writes this field, so every key change passes
            /// through its compare-and-notify setter. Assigning _id directly inside the class would
            /// move the key without any PropertyChanged reaching screens bound to Id.
            /// </summary>
            private int _id;
            /// <summary>
            /// Key marks Id as the table's primary key for Entity Framework; an int key is taken by
            /// convention as store-generated, so new entries are saved with Id left at zero.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return _id;
                }
                set
                {
                    // Each setter compares before it assigns, so writing the same value again
                    // raises no PropertyChanged and a bound screen never loops on its own echo.
                    if (_id != value)
                    {
                        _id = value;
                        // The name passed here must match the property name exactly, or bindings
                        // on this property never refresh; renaming a property means changing this
                        // string too.
                        OnPropertyChanged("Id");
                    }
                }
            }

            /// <summary>
            /// This is a non-nullable int, so a new entry holds 0 here until Gstr2Id is set, and
            /// the column can never be saved as null. The setter accepts any int, including 0 or a
            /// negative number, without a check.
            /// </summary>
            private int _gstr2Id;
            /// <summary>
            /// Links each entry to its parent Gstr2 record; Entity Framework matches the name
            /// against the navigation by convention only if that parent exposes one.
            /// </summary>
            public int Gstr2Id
            {
                get
                {
                    return _gstr2Id;
                }
                set
                {
                    if (_gstr2Id != value)
                    {
                        _gstr2Id = value;
                        OnPropertyChanged("Gstr2Id");
                    }
                }
            }

            private string _ctlUploadFlag;
            /// <summary>
            /// Entity Framework maps this as a text column under the property's own name by
            /// convention. No member of the class reads it, so whatever marker a caller writes is
            /// stored and reported back unchanged.
            /// </summary>
            public string ctlUploadFlag
            {
                get
                {
                    return _ctlUploadFlag;
                }
                set
                {
                    // String setters use the string inequality operator, which compares contents
                    // ordinally and with case. Changing "a" to "A" raises a change, two separate
                    // string objects with equal text do not, and moving between null and an empty
                    // string counts as a change.
                    if (_ctlUploadFlag != value)
                    {
                        _ctlUploadFlag = value;
                        OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            /// <summary>
            /// CTIN is a stored text column, but its two companions CTINTradeName and
            /// CTINMismatchFlag are NotMapped. After a reload only CTIN itself comes back; the flag
            /// reads 0 until a caller compares again and writes it.
            /// </summary>
            private string _ctin;
            public string CTIN
            {
                get
                {
                    return _ctin;
                }
                set
                {
                    if (_ctin != value)
                    {
                        _ctin = value;
                        OnPropertyChanged("CTIN");
                    }
                }
            }

            private string _ctinTradeName;
            /// <summary>
            /// NotMapped keeps the trade name out of the table; it has to be filled in again after
            /// each load before a screen can show it.
            /// </summary>
            [NotMapped]
            public string CTINTradeName
            {
                get
                {
                    return _ctinTradeName;
                }
                set
                {
                    if (_ctinTradeName != value)
                    {
                        _ctinTradeName = value;
                        OnPropertyChanged("CTINTradeName");
                    }
                }
            }

            /// <summary>
            /// Every MismatchFlag is NotMapped, so reconciliation results live only in memory and
            /// come back as zero each time an entry is loaded from the FormGstr2CDN table.
            /// </summary>
            private byte _ctinMismatchFlag;
            /// <summary>
            /// A byte holds 0 to 255 and is never null, so every binding on a flag receives a
            /// number. Casting a larger integer into this setter in an unchecked context keeps only
            /// the low eight bits: 256 becomes 0, and that raises no change if the flag was already
            /// 0.
            /// </summary>
            [NotMapped]
            public byte CTINMismatchFlag
            {
                get
                {
                    return _ctinMismatchFlag;
                }
                set
                {
                    if (_ctinMismatchFlag != value)
                    {
                        _ctinMismatchFlag = value;
                        OnPropertyChanged("CTINMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// ActionFlag is stored as free text. No member here limits it to a set of values, so
            /// whether it holds a meaningful value depends entirely on what callers assign.
            /// </summary>
            private string _actionFlag;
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
            /// No member of this class computes or checks CheckSum. It changes only when a caller
            /// assigns it, and editing any other field leaves it exactly as it was, so it can
            /// disagree with the current values until it is rewritten.
            /// </summary>
            private string _checkSum;
            public string CheckSum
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
                        OnPropertyChanged("CheckSum");
                    }
                }
            }

            /// <summary>
            /// CounterPartyFilingStatus has no MismatchFlag partner, and neither do ActionFlag,
            /// PreGSTRegime and several later text fields. A comparison result for these values
            /// therefore has no place on the entry itself.
            /// </summary>
            private string _counterPartyFilingStatus;
            public string CounterPartyFilingStatus
            {
                get
                {
                    return _counterPartyFilingStatus;
                }
                set
                {
                    if (_counterPartyFilingStatus != value)
                    {
                        _counterPartyFilingStatus = value;
                        OnPropertyChanged("CounterPartyFilingStatus");
                    }
                }
            }

            /// <summary>
            /// Each compared value is followed by a byte ...MismatchFlag with the same stem, here
            /// NoteType and NoteTypeMismatchFlag. The two setters are independent, so assigning a
            /// new NoteType leaves its flag showing the earlier result until a caller writes the
            /// flag again.
            /// </summary>
            private string _noteType;
            public string NoteType
            {
                get
                {
                    return _noteType;
                }
                set
                {
                    if (_noteType != value)
                    {
                        _noteType = value;
                        OnPropertyChanged("NoteType");
                    }
                }
            }

            /// <summary>
            /// Flags are written one by one. Nothing in this class resets them together, so a
            /// caller starting a fresh comparison has to set each ...MismatchFlag it wants back at
            /// 0.
            /// </summary>
            private byte _noteTypeMismatchFlag;
            [NotMapped]
            public byte NoteTypeMismatchFlag
            {
                get
                {
                    return _noteTypeMismatchFlag;
                }
                set
                {
                    if (_noteTypeMismatchFlag != value)
                    {
                        _noteTypeMismatchFlag = value;
                        OnPropertyChanged("NoteTypeMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// NoteNum is text, so leading zeros and separators are kept. "007" and "7" are
            /// different values here, and switching between them raises a change.
            /// </summary>
            private string _noteNum;
            public string NoteNum
            {
                get
                {
                    return _noteNum;
                }
                set
                {
                    if (_noteNum != value)
                    {
                        _noteNum = value;
                        OnPropertyChanged("NoteNum");
                    }
                }
            }

            private byte _noteNumMismatchFlag;
            [NotMapped]
            public byte NoteNumMismatchFlag
            {
                get
                {
                    return _noteNumMismatchFlag;
                }
                set
                {
                    if (_noteNumMismatchFlag != value)
                    {
                        _noteNumMismatchFlag = value;
                        OnPropertyChanged("NoteNumMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// Both dates are nullable, so a note or invoice without a date is stored as a null
            /// column and not as DateTime.MinValue, which SQL Server datetime columns cannot hold.
            /// </summary>
            private DateTime? _noteDate;
            /// <summary>
            /// DateTime equality compares ticks only and ignores Kind. Assigning a Utc value with
            /// the same ticks as the stored Local value raises no change, and the field keeps the
            /// old Kind because the assignment is skipped.
            /// </summary>
            public DateTime? NoteDate
            {
                get
                {
                    return _noteDate;
                }
                set
                {
                    // Lifted comparison on DateTime? counts null against a date as a change and
                    // two nulls as no change.
                    if (_noteDate != value)
                    {
                        _noteDate = value;
                        OnPropertyChanged("NoteDate");
                    }
                }
            }

            private byte _noteDateMismatchFlag;
            [NotMapped]
            public byte NoteDateMismatchFlag
            {
                get
                {
                    return _noteDateMismatchFlag;
                }
                set
                {
                    if (_noteDateMismatchFlag != value)
                    {
                        _noteDateMismatchFlag = value;
                        OnPropertyChanged("NoteDateMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// Reason is paired with ReasonMismatchFlag. The text is stored exactly as assigned,
            /// including any surrounding spaces, and a difference in spaces alone counts as a
            /// change.
            /// </summary>
            private string _reason;
            public string Reason
            {
                get
                {
                    return _reason;
                }
                set
                {
                    if (_reason != value)
                    {
                        _reason = value;
                        OnPropertyChanged("Reason");
                    }
                }
            }

            private byte _reasonMismatchFlag;
            [NotMapped]
            public byte ReasonMismatchFlag
            {
                get
                {
                    return _reasonMismatchFlag;
                }
                set
                {
                    if (_reasonMismatchFlag != value)
                    {
                        _reasonMismatchFlag = value;
                        OnPropertyChanged("ReasonMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// PreGSTRegime is text, not bool. Null, empty and any marker a caller uses are all
            /// kept apart and stored as given, with no mapping to a fixed set.
            /// </summary>
            private string _preGSTRegime;
            public string PreGSTRegime
            {
                get
                {
                    return _preGSTRegime;
                }
                set
                {
                    if (_preGSTRegime != value)
                    {
                        _preGSTRegime = value;
                        OnPropertyChanged("PreGSTRegime");
                    }
                }
            }

            /// <summary>
            /// InvoiceNum and InvoiceDate each carry their own flag, separate from NoteNum and
            /// NoteDate. A mismatch recorded on the invoice side therefore never shows through the
            /// note's flags, and the reverse holds as well.
            /// </summary>
            private string _invoiceNum;
            public string InvoiceNum
            {
                get
                {
                    return _invoiceNum;
                }
                set
                {
                    if (_invoiceNum != value)
                    {
                        _invoiceNum = value;
                        OnPropertyChanged("InvoiceNum");
                    }
                }
            }

            private byte _invoiceNumMismatchFlag;
            [NotMapped]
            public byte InvoiceNumMismatchFlag
            {
                get
                {
                    return _invoiceNumMismatchFlag;
                }
                set
                {
                    if (_invoiceNumMismatchFlag != value)
                    {
                        _invoiceNumMismatchFlag = value;
                        OnPropertyChanged("InvoiceNumMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// The setter stores the full DateTime, including the time of day. Two values on the
            /// same calendar date but at different times are unequal and raise a change; a caller
            /// that wants date-only values has to pass the Date part itself.
            /// </summary>
            private DateTime? _invoiceDate;
            public DateTime? InvoiceDate
            {
                get
                {
                    return _invoiceDate;
                }
                set
                {
                    if (_invoiceDate != value)
                    {
                        _invoiceDate = value;
                        OnPropertyChanged("InvoiceDate");
                    }
                }
            }

            private byte _invoiceDateMismatchFlag;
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

            /// <summary>
            /// Amounts are double?, so sums of many entries can drift by small fractions; compare
            /// totals within a tolerance rather than exactly.
            /// </summary>
            private double? _noteValue;
            /// <summary>
            /// DefaultValue(0) is only metadata for designers and serializers; the backing field
            /// still starts as null, so a new entry reports no note value until one is assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? NoteValue
            {
                get
                {
                    return _noteValue;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal and a null against a number as
                    // unequal, so clearing an amount to null raises a change, while setting null
                    // again raises nothing.
                    if (!Nullable.Equals(_noteValue, value))
                    {
                        // Nullable.Equals falls back to double.Equals for two numbers. Assigning
                        // NaN over NaN therefore raises no change, and -0.0 over 0.0 is treated as
                        // equal, so the field keeps 0.0 and no change is raised.
                        _noteValue = value;
                        OnPropertyChanged("NoteValue");
                    }
                }
            }

            /// <summary>
            /// This flag is a plain byte with no link to NoteValue. How far two amounts may differ
            /// before the flag is set is decided by whoever writes it, not by this class.
            /// </summary>
            private byte _noteValueMismatchFlag;
            [NotMapped]
            public byte NoteValueMismatchFlag
            {
                get
                {
                    return _noteValueMismatchFlag;
                }
                set
                {
                    if (_noteValueMismatchFlag != value)
                    {
                        _noteValueMismatchFlag = value;
                        OnPropertyChanged("NoteValueMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// LineNo is a plain int, so a new entry starts at 0 whatever DefaultValue says.
            /// </summary>
            private int _lineNo;
            [DefaultValue(0)]
            public int LineNo
            {
                get
                {
                    return _lineNo;
                }
                set
                {
                    // Unlike the nullable amounts, LineNo compares with plain int inequality and
                    // has no null state. Clearing a line number means writing 0, which raises a
                    // change only if the value was not already 0.
                    if (_lineNo != value)
                    {
                        _lineNo = value;
                        OnPropertyChanged("LineNo");
                    }
                }
            }


            /// <summary>
            /// Rate stands alone: setting it never recomputes TaxableValue or any tax amount.
            /// Callers have to keep the rate and the amounts consistent themselves; for example,
            /// changing Rate from 18 to 12 leaves IGSTAmt as it was.
            /// </summary>
            private double? _rate;
            [DefaultValue(0)]
            public double? Rate
            {
                get
                {
                    return _rate;
                }
                set
                {
                    if (!Nullable.Equals(_rate, value))
                    {
                        _rate = value;
                        OnPropertyChanged("Rate");
                    }
                }
            }

            private byte _rateMismatchFlag;
            [NotMapped]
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
            /// TaxableValue, like every amount in this class, accepts negatives, zero and null
            /// without a check. The sign of a note's amounts is not enforced anywhere in these
            /// setters.
            /// </summary>
            private double? _taxableValue;
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get
                {
                    return _taxableValue;
                }
                set
                {
                    if (!Nullable.Equals(_taxableValue, value))
                    {
                        _taxableValue = value;
                        OnPropertyChanged("TaxableValue");
                    }
                }
            }

            private byte _taxableValueMismatchFlag;
            [NotMapped]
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
            /// IGSTAmt, CGSTAmt and SGSTAmt are separate columns with separate flags. Nothing here
            /// enforces a rule between them, so an entry can hold IGSTAmt and CGSTAmt at the same
            /// time if a caller sets both.
            /// </summary>
            private double? _igstAmt;
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get
                {
                    return _igstAmt;
                }
                set
                {
                    if (!Nullable.Equals(_igstAmt, value))
                    {
                        _igstAmt = value;
                        OnPropertyChanged("IGSTAmt");
                    }
                }
            }

            private byte _igstAmtMismatchFlag;
            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get
                {
                    return _igstAmtMismatchFlag;
                }
                set
                {
                    if (_igstAmtMismatchFlag != value)
                    {
                        _igstAmtMismatchFlag = value;
                        OnPropertyChanged("IGSTAmtMismatchFlag");
                    }
                }
            }

            private double? _cgstAmt;
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get
                {
                    return _cgstAmt;
                }
                set
                {
                    if (!Nullable.Equals(_cgstAmt, value))
                    {
                        _cgstAmt = value;
                        OnPropertyChanged("CGSTAmt");
                    }
                }
            }

            private byte _cgstAmtMismatchFlag;
            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get
                {
                    return _cgstAmtMismatchFlag;
                }
                set
                {
                    if (_cgstAmtMismatchFlag != value)
                    {
                        _cgstAmtMismatchFlag = value;
                        OnPropertyChanged("CGSTAmtMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// Setting SGSTAmt leaves CGSTAmt untouched, and each property raises its own
            /// PropertyChanged. A screen showing both therefore updates twice when a caller sets
            /// both in turn.
            /// </summary>
            private double? _sgstAmt;
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get
                {
                    return _sgstAmt;
                }
                set
                {
                    if (!Nullable.Equals(_sgstAmt, value))
                    {
                        _sgstAmt = value;
                        OnPropertyChanged("SGSTAmt");
                    }
                }
            }

            private byte _sgstAmtMismatchFlag;
            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get
                {
                    return _sgstAmtMismatchFlag;
                }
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
            /// InvCessAmt is the only cess amount with a MismatchFlag. TotalITCAvailableCess
            /// further down is a separate column without one, and the two are never kept in step by
            /// this class.
            /// </summary>
            private double? _invCessAmt;
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get
                {
                    return _invCessAmt;
                }
                set
                {
                    if (!Nullable.Equals(_invCessAmt, value))
                    {
                        _invCessAmt = value;
                        OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            private byte _invCessAmtMismatchFlag;
            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get
                {
                    return _invCessAmtMismatchFlag;
                }
                set
                {
                    if (_invCessAmtMismatchFlag != value)
                    {
                        _invCessAmtMismatchFlag = value;
                        OnPropertyChanged("InvCessAmtMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// ITCEligibilityType is text with its own flag. It is compared ordinally like the
            /// other strings, so a difference in case alone marks a change.
            /// </summary>
            private string _itcEligibilityType;
            public string ITCEligibilityType
            {
                get
                {
                    return _itcEligibilityType;
                }
                set
                {
                    if (_itcEligibilityType != value)
                    {
                        _itcEligibilityType = value;
                        OnPropertyChanged("ITCEligibilityType");
                    }
                }
            }

            private byte _itcEligibilityTypeMismatchFlag;
            [NotMapped]
            public byte ITCEligibilityTypeMismatchFlag
            {
                get
                {
                    return _itcEligibilityTypeMismatchFlag;
                }
                set
                {
                    if (_itcEligibilityTypeMismatchFlag != value)
                    {
                        _itcEligibilityTypeMismatchFlag = value;
                        OnPropertyChanged("ITCEligibilityTypeMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// UploadedBy is stored as given. Nothing here fills it from the current user or a
            /// clock, so a new entry keeps null until a caller sets it.
            /// </summary>
            private string _uploadedBy;
            public string UploadedBy
            {
                get
                {
                    return _uploadedBy;
                }
                set
                {
                    if (_uploadedBy != value)
                    {
                        _uploadedBy = value;
                        OnPropertyChanged("UploadedBy");
                    }
                }
            }

            /// <summary>
            /// CounterPartyFlag is independent of CounterPartyFilingStatus. Writing one never
            /// changes the other, and neither has a MismatchFlag.
            /// </summary>
            private string _counterPartyFlag;
            public string CounterPartyFlag
            {
                get
                {
                    return _counterPartyFlag;
                }
                set
                {
                    if (_counterPartyFlag != value)
                    {
                        _counterPartyFlag = value;
                        OnPropertyChanged("CounterPartyFlag");
                    }
                }
            }

            /// <summary>
            /// OriginalPeriod is mapped and saved with the entry, unlike FilingPeriod further down,
            /// which is NotMapped. Only OriginalPeriod survives a save and reload.
            /// </summary>
            private string _originalPeriod;
            public string OriginalPeriod
            {
                get
                {
                    return _originalPeriod;
                }
                set
                {
                    if (_originalPeriod != value)
                    {
                        _originalPeriod = value;
                        OnPropertyChanged("OriginalPeriod");
                    }
                }
            }

            /// <summary>
            /// Unlike the per-field mismatch flags, this byte is mapped and so is saved with the
            /// entry; a setting of it outlasts a reload.
            /// </summary>
            private byte _reconcilationFlag;
            public byte ReconcilationFlag
            {
                get
                {
                    return _reconcilationFlag;
                }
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
            /// The four available-ITC totals are each mapped and nullable, so an untouched total is
            /// saved as null rather than zero.
            /// </summary>
            private double? _totalITCAvailableIGST;
            [DefaultValue(0)]
            public double? TotalITCAvailableIGST
            {
                get
                {
                    return _totalITCAvailableIGST;
                }
                set
                {
                    if (!Nullable.Equals(_totalITCAvailableIGST, value))
                    {
                        _totalITCAvailableIGST = value;
                        OnPropertyChanged("TotalITCAvailableIGST");
                    }
                }
            }

            private double? _totalITCAvailableCGST;
            [DefaultValue(0)]
            public double? TotalITCAvailableCGST
            {
                get
                {
                    return _totalITCAvailableCGST;
                }
                set
                {
                    if (!Nullable.Equals(_totalITCAvailableCGST, value))
                    {
                        _totalITCAvailableCGST = value;
                        OnPropertyChanged("TotalITCAvailableCGST");
                    }
                }
            }

            private double? _totalITCAvailableSGST;
            [DefaultValue(0)]
            public double? TotalITCAvailableSGST
            {
                get
                {
                    return _totalITCAvailableSGST;
                }
                set
                {
                    if (!Nullable.Equals(_totalITCAvailableSGST, value))
                    {
                        _totalITCAvailableSGST = value;
                        OnPropertyChanged("TotalITCAvailableSGST");
                    }
                }
            }

            private double? _totalITCAvailableCess;
            [DefaultValue(0)]
            public double? TotalITCAvailableCess
            {
                get
                {
                    return _totalITCAvailableCess;
                }
                set
                {
                    if (!Nullable.Equals(_totalITCAvailableCess, value))
                    {
                        _totalITCAvailableCess = value;
                        OnPropertyChanged("TotalITCAvailableCess");
                    }
                }
            }

            /// <summary>
            /// CDNApplicableTo is free text stored as assigned. No member of the class reads it
            /// when setting other values.
            /// </summary>
            private string _cdnApplicableTo;
            public string CDNApplicableTo
            {
                get
                {
                    return _cdnApplicableTo;
                }
                set
                {
                    if (_cdnApplicableTo != value)
                    {
                        _cdnApplicableTo = value;
                        OnPropertyChanged("CDNApplicableTo");
                    }
                }
            }

            /// <summary>
            /// TotalAmount is stored exactly as assigned and is never derived from TaxableValue and
            /// the tax amounts. Setting TaxableValue to 1000 and IGSTAmt to 180 leaves TotalAmount
            /// at null, or at whatever it held before.
            /// </summary>
            private double? _totalAmount;
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get
                {
                    return _totalAmount;
                }
                set
                {
                    if (!Nullable.Equals(_totalAmount, value))
                    {
                        _totalAmount = value;
                        OnPropertyChanged("TotalAmount");
                    }
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode are mapped, so an error written onto an entry is saved
            /// with it. It comes back on every reload until a caller sets it to null or another
            /// value.
            /// </summary>
            private string _errorMessage;
            public string ErrorMessage
            {
                get
                {
                    return _errorMessage;
                }
                set
                {
                    if (_errorMessage != value)
                    {
                        _errorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            private string _errorCode;
            public string ErrorCode
            {
                get
                {
                    return _errorCode;
                }
                set
                {
                    if (_errorCode != value)
                    {
                        _errorCode = value;
                        OnPropertyChanged("ErrorCode");
                    }
                }
            }

            private string _viewMode;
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

            private string _filingPeriod;
            /// <summary>
            /// FilingPeriod, ViewMode and Flag are NotMapped, so they describe the current screen
            /// state only and are lost on save and reload.
            /// </summary>
            [NotMapped]
            public string FilingPeriod
            {
                get
                {
                    return _filingPeriod;
                }
                set
                {
                    if (_filingPeriod != value)
                    {
                        _filingPeriod = value;
                        OnPropertyChanged("FilingPeriod");
                    }
                }
            }

            /// <summary>
            /// Flag is text separate from ctlUploadFlag, ActionFlag, CounterPartyFlag and
            /// DelinkFlag. Of these, only Flag is NotMapped, so it is the only one that is not kept
            /// across a save.
            /// </summary>
            private string _flag;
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
            /// DifferentialPercentage is kept next to Rate and is mapped; both start as null, not
            /// zero, on a new entry.
            /// </summary>
            private double? _differentialPercentage;
            /// <summary>
            /// DifferentialPercentage is stored as assigned, and the class never applies it to Rate
            /// or to any amount. Setting it to 65 leaves every tax amount exactly as it was set.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get
                {
                    return _differentialPercentage;
                }
                set
                {
                    if (!Nullable.Equals(_differentialPercentage, value))
                    {
                        _differentialPercentage = value;
                        OnPropertyChanged("DifferentialPercentage");
                    }
                }
            }

            /// <summary>
            /// PlaceOfSupply is text compared ordinally. No member here checks it against CTIN or
            /// any other field.
            /// </summary>
            private string _placeOfSupply;
            public string PlaceOfSupply
            {
                get
                {
                    return _placeOfSupply;
                }
                set
                {
                    if (_placeOfSupply != value)
                    {
                        _placeOfSupply = value;
                        OnPropertyChanged("PlaceOfSupply");
                    }
                }
            }

            /// <summary>
            /// ReverseCharge is text rather than bool. Whatever marker a caller supplies is stored
            /// as given, and null stays distinct from an empty string.
            /// </summary>
            private string _reverseCharge;
            public string ReverseCharge
            {
                get
                {
                    return _reverseCharge;
                }
                set
                {
                    if (_reverseCharge != value)
                    {
                        _reverseCharge = value;
                        OnPropertyChanged("ReverseCharge");
                    }
                }
            }
            /// <summary>
            /// DelinkFlag is mapped text, compared and stored like the other flag strings. No
            /// member here reads it.
            /// </summary>
            private string _delinkFlag;
            public string DelinkFlag
            {
                get
                {
                    return _delinkFlag;
                }
                set
                {
                    if (_delinkFlag != value)
                    {
                        _delinkFlag = value;
                        OnPropertyChanged("DelinkFlag");
                    }
                }
            }

            /// <summary>
            /// InvoiceType is stored as free text. It does not change how any amount or date setter
            /// behaves.
            /// </summary>
            private string _invoiceType;
            public string InvoiceType
            {
                get
                {
                    return _invoiceType;
                }
                set
                {
                    if (_invoiceType != value)
                    {
                        _invoiceType = value;
                        OnPropertyChanged("InvoiceType");
                    }
                }
            }

            /// <summary>
            /// Gstr3BFilingStatus is kept apart from CounterPartyFilingStatus. Each is a separate
            /// column with its own change notification.
            /// </summary>
            private string _gstr3BFilingStatus;
            public string Gstr3BFilingStatus
            {
                get
                {
                    return _gstr3BFilingStatus;
                }
                set
                {
                    if (_gstr3BFilingStatus != value)
                    {
                        _gstr3BFilingStatus = value;
                        OnPropertyChanged("Gstr3BFilingStatus");
                    }
                }
            }

            /// <summary>
            /// The supplier's cancellation and filing dates are kept as text, not DateTime?, so
            /// whatever format they arrive in is stored and compared unchanged.
            /// </summary>
            private string _dateOfCancellationOfSupplier;
            public string DateOfCancellationOfSupplier
            {
                get
                {
                    return _dateOfCancellationOfSupplier;
                }
                set
                {
                    if (_dateOfCancellationOfSupplier != value)
                    {
                        _dateOfCancellationOfSupplier = value;
                        OnPropertyChanged("DateOfCancellationOfSupplier");
                    }
                }
            }

            /// <summary>
            /// The setter compares strings, so two spellings of the same day in different formats
            /// count as a change. Each spelling is stored exactly as written.
            /// </summary>
            private string _dateOfFilingGstr1Or5OfSupplier;
            public string DateOfFilingGstr1Or5OfSupplier
            {
                get
                {
                    return _dateOfFilingGstr1Or5OfSupplier;
                }
                set
                {
                    if (_dateOfFilingGstr1Or5OfSupplier != value)
                    {
                        _dateOfFilingGstr1Or5OfSupplier = value;
                        OnPropertyChanged("DateOfFilingGstr1Or5OfSupplier");
                    }
                }
            }

            /// <summary>
            /// These fields have no properties, so they are neither mapped to columns nor raised as
            /// changes, and nothing in this class reads or writes them.
            /// </summary>
            private string _additionalText1;
            private string _additionalText2;
            private string _additionalText3;
            private string _additionalText4;
            private string _additionalText5;
            private DateTime? _additionalDate;
        }

        #endregion
    }
}
