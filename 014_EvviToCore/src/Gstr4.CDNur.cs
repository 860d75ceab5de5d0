/*
 * Defines two row types nested in the partial Gstr4 class, CDNur and CDNurA, each mapped by a
 * Table attribute to its own database table. Each data value lives in a private field behind a
 * property. The property's setter compares the incoming value with the stored one and, only when
 * they differ, writes the field and then calls OnPropertyChanged, which raises PropertyChanged
 * with the property's name. Most mapped values have an int companion ending in ValidationFlag that
 * is marked NotMapped, so it lives only in memory. CDNurA adds OriginalNoteNum and
 * OriginalNoteDate ahead of the values it shares with CDNur.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;


namespace EvviTo.Core
{
    #region ClassGstr4
    /// <summary>
    /// Gstr4 
    /// </summary>
    public  partial class Gstr4 :System.ComponentModel.INotifyPropertyChanged
    {
        #region ClassCDNur
        /// <summary>
        /// CDNur 
        /// </summary>
        [Table("FormGSTR4CDNUR")]
        public  class CDNur :System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// The constructor sets nothing, so a new row starts with every int at 0, including
            /// each ValidationFlag, and every string and nullable value at null. Because fields are
            /// not assigned through the setters here, building a row raises no PropertyChanged
            /// events.
            /// </summary>
            public CDNur()
            {
            }

            /// <summary>
            /// Key marks Id as the primary key of the FormGSTR4CDNUR table. Assigning the value it
            /// already holds does nothing, so reloading the same Id raises no event.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key]
            public  int Id
            {
                get { return _id; }
                set
                {
                    // Plain int comparison guards the write. For example, if Id is 7 and 7 is
                    // assigned again, neither the field nor any listener is touched; assigning 8
                    // updates the field and raises one event.
                    if (_id != value)
                    {
                        _id = value;
                        // The literal must match the property name exactly, because listeners read
                        // PropertyChangedEventArgs.PropertyName to decide what changed. Renaming
                        // the property without changing this string leaves listeners waiting for a
                        // name that never arrives.
                        OnPropertyChanged("Id");
                    }
                }
            }
            /// <summary>
            /// Gstr4Id is a mapped int column with no attribute of its own; it follows the same
            /// compare-then-notify rule as Id.
            /// </summary>
            public  int Gstr4Id
            {
                get { return _gstr4Id; }
                set
                {
                    if (_gstr4Id != value)
                    {
                        _gstr4Id = value;
                        OnPropertyChanged("Gstr4Id");
                    }
                }
            }
            public  string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    // Ordinal comparison is case-sensitive and ignores culture. Assigning null
                    // over null raises nothing, but null to an empty string raises an event, and
                    // so does "a" to "A", since they are different strings ordinally.
                    if (!string.Equals(_ctlUploadFlag , value ,(System.StringComparison.Ordinal )))
                    {
                        // The field is written before the event is raised, so a handler that reads
                        // ctlUploadFlag inside PropertyChanged sees the new value rather than the
                        // old one.
                        _ctlUploadFlag = value;
                        OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }
            /// <summary>
            /// ActionFlag is a mapped string with its own ActionFlagValidationFlag companion below;
            /// its setter uses the same ordinal comparison as ctlUploadFlag.
            /// </summary>
            public  string ActionFlag
            {
                get { return _actionFlag; }
                set
                {
                    if (!string.Equals(_actionFlag , value ,(System.StringComparison.Ordinal )))
                    {
                        _actionFlag = value;
                        OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>
            /// NotMapped keeps this flag out of the table's columns, so it is never saved, and a
            /// row read back from the database has it at 0 until code sets it again.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int ActionFlagValidationFlag
            {
                get { return _actionFlagValidationFlag; }
                set
                {
                    if (_actionFlagValidationFlag != value)
                    {
                        _actionFlagValidationFlag = value;
                        OnPropertyChanged("ActionFlagValidationFlag");
                    }
                }
            }
            /// <summary>
            /// CheckSum is stored exactly as assigned; nothing in this class computes or checks it,
            /// and it has no ValidationFlag companion.
            /// </summary>
            public  string CheckSum
            {
                get { return _checkSum; }
                set
                {
                    if (!string.Equals(_checkSum , value ,(System.StringComparison.Ordinal )))
                    {
                        _checkSum = value;
                        OnPropertyChanged("CheckSum");
                    }
                }
            }
            /// <summary>
            /// NoteNum is a mapped string compared ordinally, so trailing spaces or a case change
            /// count as a new value and raise an event.
            /// </summary>
            public  string NoteNum
            {
                get { return _noteNum; }
                set
                {
                    if (!string.Equals(_noteNum , value ,(System.StringComparison.Ordinal )))
                    {
                        _noteNum = value;
                        OnPropertyChanged("NoteNum");
                    }
                }
            }

            /// <summary>
            /// Like every ValidationFlag here, this class only stores the number and reports
            /// changes to it. Nothing in the class sets it from NoteNum, so its meaning comes from
            /// whatever code assigns it.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int NoteNumValidationFlag
            {
                get { return _noteNumValidationFlag; }
                set
                {
                    if (_noteNumValidationFlag != value)
                    {
                        _noteNumValidationFlag = value;
                        OnPropertyChanged("NoteNumValidationFlag");
                    }
                }
            }
            /// <summary>
            /// NoteDate is nullable, so a row can exist with no date at all; the field starts as
            /// null, not as DateTime.MinValue.
            /// </summary>
            public  System.Nullable<System.DateTime> NoteDate
            {
                get { return _noteDate; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and null versus any date as
                    // different. When both have values it uses DateTime.Equals, which compares
                    // ticks only, so the same ticks with a different DateTimeKind raise no event
                    // and leave the stored Kind unchanged.
                    if (!Nullable.Equals(_noteDate , value))
                    {
                        _noteDate = value;
                        OnPropertyChanged("NoteDate");
                    }
                }
            }

            /// <summary>
            /// Kept in memory only, next to NoteDate; a change here raises its own event and does
            /// not touch NoteDate.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int NoteDateValidationFlag
            {
                get { return _noteDateValidationFlag; }
                set
                {
                    if (_noteDateValidationFlag != value)
                    {
                        _noteDateValidationFlag = value;
                        OnPropertyChanged("NoteDateValidationFlag");
                    }
                }
            }
            /// <summary>
            /// InvoiceNum follows the ordinal string rule; an empty string and null are different
            /// values here.
            /// </summary>
            public  string InvoiceNum
            {
                get { return _invoiceNum; }
                set
                {
                    if (!string.Equals(_invoiceNum , value ,(System.StringComparison.Ordinal )))
                    {
                        _invoiceNum = value;
                        OnPropertyChanged("InvoiceNum");
                    }
                }
            }

            /// <summary>
            /// Companion flag for InvoiceNum, excluded from the table by NotMapped.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int InvoiceNumValidationFlag
            {
                get { return _invoiceNumValidationFlag; }
                set
                {
                    if (_invoiceNumValidationFlag != value)
                    {
                        _invoiceNumValidationFlag = value;
                        OnPropertyChanged("InvoiceNumValidationFlag");
                    }
                }
            }
            /// <summary>
            /// InvoiceDate is nullable like NoteDate and uses the same Nullable.Equals check, so
            /// only a change of ticks or a move between null and a value raises an event.
            /// </summary>
            public  System.Nullable<System.DateTime> InvoiceDate
            {
                get { return _invoiceDate; }
                set
                {
                    if (!Nullable.Equals(_invoiceDate , value))
                    {
                        _invoiceDate = value;
                        OnPropertyChanged("InvoiceDate");
                    }
                }
            }

            /// <summary>
            /// In-memory flag paired with InvoiceDate.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int InvoiceDateValidationFlag
            {
                get { return _invoiceDateValidationFlag; }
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
            /// PreGSTRegime is held as a string, not a bool, so any text may be stored; the setter
            /// only checks whether it differs ordinally from the current value.
            /// </summary>
            public  string PreGSTRegime
            {
                get { return _preGSTRegime; }
                set
                {
                    if (!string.Equals(_preGSTRegime , value ,(System.StringComparison.Ordinal )))
                    {
                        _preGSTRegime = value;
                        OnPropertyChanged("PreGSTRegime");
                    }
                }
            }

            /// <summary>
            /// Companion flag for PreGSTRegime; it starts at 0 and is never persisted.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int PreGSTRegimeValidationFlag
            {
                get { return _preGSTRegimeValidationFlag; }
                set
                {
                    if (_preGSTRegimeValidationFlag != value)
                    {
                        _preGSTRegimeValidationFlag = value;
                        OnPropertyChanged("PreGSTRegimeValidationFlag");
                    }
                }
            }
            /// <summary>
            /// NoteType is a free string; this class applies no list of allowed values to it.
            /// </summary>
            public  string NoteType
            {
                get { return _noteType; }
                set
                {
                    if (!string.Equals(_noteType , value ,(System.StringComparison.Ordinal )))
                    {
                        _noteType = value;
                        OnPropertyChanged("NoteType");
                    }
                }
            }

            /// <summary>
            /// In-memory flag for NoteType.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int NoteTypeValidationFlag
            {
                get { return _noteTypeValidationFlag; }
                set
                {
                    if (_noteTypeValidationFlag != value)
                    {
                        _noteTypeValidationFlag = value;
                        OnPropertyChanged("NoteTypeValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Reason is stored as given and compared ordinally like the other text values.
            /// </summary>
            public  string Reason
            {
                get { return _reason; }
                set
                {
                    if (!string.Equals(_reason , value ,(System.StringComparison.Ordinal )))
                    {
                        _reason = value;
                        OnPropertyChanged("Reason");
                    }
                }
            }

            /// <summary>
            /// Flag paired with Reason, excluded from mapping.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int ReasonValidationFlag
            {
                get { return _reasonValidationFlag; }
                set
                {
                    if (_reasonValidationFlag != value)
                    {
                        _reasonValidationFlag = value;
                        OnPropertyChanged("ReasonValidationFlag");
                    }
                }
            }
            /// <summary>
            /// InvoiceType is another unconstrained string column.
            /// </summary>
            public  string InvoiceType
            {
                get { return _invoiceType; }
                set
                {
                    if (!string.Equals(_invoiceType , value ,(System.StringComparison.Ordinal )))
                    {
                        _invoiceType = value;
                        OnPropertyChanged("InvoiceType");
                    }
                }
            }

            /// <summary>
            /// In-memory flag for InvoiceType.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int InvoiceTypeValidationFlag
            {
                get { return _invoiceTypeValidationFlag; }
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
            /// SupplyType is a mapped string; case matters when deciding whether it changed.
            /// </summary>
            public  string SupplyType
            {
                get { return _supplyType; }
                set
                {
                    if (!string.Equals(_supplyType , value ,(System.StringComparison.Ordinal )))
                    {
                        _supplyType = value;
                        OnPropertyChanged("SupplyType");
                    }
                }
            }

            /// <summary>
            /// Companion flag for SupplyType, not stored in the table.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int SupplyTypeValidationFlag
            {
                get { return _supplyTypeValidationFlag; }
                set
                {
                    if (_supplyTypeValidationFlag != value)
                    {
                        _supplyTypeValidationFlag = value;
                        OnPropertyChanged("SupplyTypeValidationFlag");
                    }
                }
            }
            /// <summary>
            /// NoteValue is a nullable double, so "no value" (null) is kept apart from 0.
            /// </summary>
            public  System.Nullable<double> NoteValue
            {
                get { return _noteValue; }
                set
                {
                    // Nullable.Equals on doubles uses Double.Equals. NaN counts as equal to NaN,
                    // so assigning NaN twice raises one event, and 0.0 equals -0.0, so switching
                    // between them raises none and keeps the old sign.
                    if (!Nullable.Equals(_noteValue , value))
                    {
                        _noteValue = value;
                        OnPropertyChanged("NoteValue");
                    }
                }
            }

            /// <summary>
            /// In-memory flag for NoteValue.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int NoteValueValidationFlag
            {
                get { return _noteValueValidationFlag; }
                set
                {
                    if (_noteValueValidationFlag != value)
                    {
                        _noteValueValidationFlag = value;
                        OnPropertyChanged("NoteValueValidationFlag");
                    }
                }
            }
            /// <summary>
            /// DefaultValue is metadata only and does not initialize anything. LineNo starts at 0
            /// simply because it is an int. LineNo has no ValidationFlag companion.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public  int LineNo
            {
                get { return _lineNo; }
                set
                {
                    if (_lineNo != value)
                    {
                        _lineNo = value;
                        OnPropertyChanged("LineNo");
                    }
                }
            }
            /// <summary>
            /// DefaultValue(0) does not set the field, so Rate reads as null, not 0, until a value
            /// is assigned.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public  System.Nullable<double> Rate
            {
                get { return _rate; }
                set
                {
                    // Doubles are compared exactly, so 18 and 18.000000001 count as different and
                    // raise an event.
                    if (!Nullable.Equals(_rate , value))
                    {
                        _rate = value;
                        OnPropertyChanged("Rate");
                    }
                }
            }

            /// <summary>
            /// Companion flag for Rate, never saved.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int RateValidationFlag
            {
                get { return _rateValidationFlag; }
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
            /// As with Rate, the attribute leaves TaxableValue null on a new row; code that adds
            /// amounts must handle null.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public  System.Nullable<double> TaxableValue
            {
                get { return _taxableValue; }
                set
                {
                    // A move from null to 0 counts as a change and raises an event, because
                    // Nullable.Equals treats null and 0 as different.
                    if (!Nullable.Equals(_taxableValue , value))
                    {
                        _taxableValue = value;
                        OnPropertyChanged("TaxableValue");
                    }
                }
            }

            /// <summary>
            /// In-memory flag for TaxableValue.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int TaxableValueValidationFlag
            {
                get { return _taxableValueValidationFlag; }
                set
                {
                    if (_taxableValueValidationFlag != value)
                    {
                        _taxableValueValidationFlag = value;
                        OnPropertyChanged("TaxableValueValidationFlag");
                    }
                }
            }
            /// <summary>
            /// IGSTAmt is an independent nullable double; nothing in this class ties it to Rate or
            /// TaxableValue.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public  System.Nullable<double> IGSTAmt
            {
                get { return _iGSTAmt; }
                set
                {
                    if (!Nullable.Equals(_iGSTAmt , value))
                    {
                        _iGSTAmt = value;
                        OnPropertyChanged("IGSTAmt");
                    }
                }
            }

            /// <summary>
            /// Flag paired with IGSTAmt.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int IGSTAmtValidationFlag
            {
                get { return _iGSTAmtValidationFlag; }
                set
                {
                    if (_iGSTAmtValidationFlag != value)
                    {
                        _iGSTAmtValidationFlag = value;
                        OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// CGSTAmt is stored separately from IGSTAmt and SGSTAmt; the class does not require
            /// any of them to be zero or non-zero together.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public  System.Nullable<double> CGSTAmt
            {
                get { return _cGSTAmt; }
                set
                {
                    if (!Nullable.Equals(_cGSTAmt , value))
                    {
                        _cGSTAmt = value;
                        OnPropertyChanged("CGSTAmt");
                    }
                }
            }

            /// <summary>
            /// In-memory flag for CGSTAmt.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int CGSTAmtValidationFlag
            {
                get { return _cGSTAmtValidationFlag; }
                set
                {
                    if (_cGSTAmtValidationFlag != value)
                    {
                        _cGSTAmtValidationFlag = value;
                        OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// SGSTAmt uses the same nullable double rule as the other amounts.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public  System.Nullable<double> SGSTAmt
            {
                get { return _sGSTAmt; }
                set
                {
                    if (!Nullable.Equals(_sGSTAmt , value))
                    {
                        _sGSTAmt = value;
                        OnPropertyChanged("SGSTAmt");
                    }
                }
            }

            /// <summary>
            /// Companion flag for SGSTAmt, not mapped.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int SGSTAmtValidationFlag
            {
                get { return _sGSTAmtValidationFlag; }
                set
                {
                    if (_sGSTAmtValidationFlag != value)
                    {
                        _sGSTAmtValidationFlag = value;
                        OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// InvCessAmt is the last of the separately held amounts; it too stays null until
            /// assigned.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public  System.Nullable<double> InvCessAmt
            {
                get { return _invCessAmt; }
                set
                {
                    if (!Nullable.Equals(_invCessAmt , value))
                    {
                        _invCessAmt = value;
                        OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            /// <summary>
            /// In-memory flag for InvCessAmt.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public  int InvCessAmtValidationFlag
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
            /// TotalAmount has no ValidationFlag companion. Nothing in this class sums the other
            /// amounts into it, so it holds only what a caller assigns; setting CGSTAmt, for
            /// example, does not change it.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public  System.Nullable<double> TotalAmount
            {
                get { return _totalAmount; }
                set
                {
                    if (!Nullable.Equals(_totalAmount , value))
                    {
                        _totalAmount = value;
                        OnPropertyChanged("TotalAmount");
                    }
                }
            }
            /// <summary>
            /// ErrorMessage is a mapped column, unlike the ValidationFlag values, so text placed
            /// here is saved with the row.
            /// </summary>
            public  string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    if (!string.Equals(_errorMessage , value ,(System.StringComparison.Ordinal )))
                    {
                        _errorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }
            /// <summary>
            /// ErrorCode is also persisted and compared ordinally; the class puts no format on it.
            /// </summary>
            public  string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (!string.Equals(_errorCode , value ,(System.StringComparison.Ordinal )))
                    {
                        _errorCode = value;
                        OnPropertyChanged("ErrorCode");
                    }
                }
            }
            /// <summary>
            /// The field: target applies NonSerialized to the event's backing delegate field, so
            /// binary serialization of a row does not try to carry its subscribers along.
            /// </summary>
            [field: System.NonSerialized]
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Public and virtual, so a derived class can override it and any caller can raise an
            /// event for any name, even one that is not a property. Every setter in this class
            /// calls it only after writing its field.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local first means a handler removed on another thread
                // between the null check and the call cannot turn the invocation into a null
                // reference.
                System.ComponentModel.PropertyChangedEventHandler p = this.PropertyChanged;

                if ((p != null))
                {
                    // With no subscribers p is null and nothing happens. Otherwise each handler
                    // receives this row as sender and a new args object carrying the name.
                    p(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
            
            #region VariableDeclaration

            
            /// <summary>
            /// Within CDNur each of these fields is read and written only by its own property, so
            /// code that assigns a field directly would skip the change event.
            /// </summary>
            private int _id;
            
            private int _gstr4Id;
            
            private string _ctlUploadFlag;
            
            private string _actionFlag;
            
            private int _actionFlagValidationFlag;
            
            private string _checkSum;
            
            private string _noteNum;
            
            private int _noteNumValidationFlag;
            
            /// <summary>
            /// Nullable DateTime backing field; its default is null.
            /// </summary>
            private System.Nullable<System.DateTime> _noteDate;
            
            private int _noteDateValidationFlag;
            
            private string _invoiceNum;
            
            private int _invoiceNumValidationFlag;
            
            private System.Nullable<System.DateTime> _invoiceDate;
            
            private int _invoiceDateValidationFlag;
            
            private string _preGSTRegime;
            
            private int _preGSTRegimeValidationFlag;
            
            private string _noteType;
            
            private int _noteTypeValidationFlag;
            
            private string _reason;
            
            #endregion

            
            /// <summary>
            /// Backing store for ReasonValidationFlag; like the other flags it defaults to 0.
            /// </summary>
            private int _reasonValidationFlag;
            
            private string _invoiceType;
            
            private int _invoiceTypeValidationFlag;
            
            private string _supplyType;
            
            private int _supplyTypeValidationFlag;
            
            /// <summary>
            /// Backing store for NoteValue; it starts null.
            /// </summary>
            private System.Nullable<double> _noteValue;
            #region VariableDeclaration

            
            private int _noteValueValidationFlag;
            
            /// <summary>
            /// LineNo's field starts at 0, which agrees with its DefaultValue attribute.
            /// </summary>
            private int _lineNo;
            
            /// <summary>
            /// Starts null despite the DefaultValue(0) on Rate.
            /// </summary>
            private System.Nullable<double> _rate;
            
            private int _rateValidationFlag;
            
            private System.Nullable<double> _taxableValue;
            
            private int _taxableValueValidationFlag;
            
            private System.Nullable<double> _iGSTAmt;
            
            private int _iGSTAmtValidationFlag;
            
            private System.Nullable<double> _cGSTAmt;
            
            private int _cGSTAmtValidationFlag;
            
            private System.Nullable<double> _sGSTAmt;
            
            private int _sGSTAmtValidationFlag;
            
            private System.Nullable<double> _invCessAmt;
            
            private int _invCessAmtValidationFlag;
            
            /// <summary>
            /// TotalAmount's field; only its setter changes it.
            /// </summary>
            private System.Nullable<double> _totalAmount;
            
            /// <summary>
            /// ErrorMessage and ErrorCode default to null, so an untouched row reports no error
            /// text.
            /// </summary>
            private string _errorMessage;
            
            private string _errorCode;

            #endregion

        }
        #endregion

        #region ClassCDNurA
        /// <summary>
        /// CDNurA 
        /// </summary>
        [Table("FormGSTR4CDNURA")]
        public partial class CDNurA : System.ComponentModel.INotifyPropertyChanged
        {
            #region VariableDeclaration
            
            /// <summary>
            /// CDNurA holds the same kinds of fields as CDNur, with the same defaults, plus the
            /// OriginalNoteNum and OriginalNoteDate pair and their flags.
            /// </summary>
            private int _id;
            
            private int _gstr4Id;
            
            private string _ctlUploadFlag;
            
            private string _actionFlag;
            
            private int _actionFlagValidationFlag;
            
            private string _checkSum;
            
            /// <summary>
            /// Holds OriginalNoteNum, starting null.
            /// </summary>
            private string _originalNoteNum;
            
            private int _originalNoteNumValidationFlag;
            
            /// <summary>
            /// Nullable date for OriginalNoteDate; null until assigned.
            /// </summary>
            private System.Nullable<System.DateTime> _originalNoteDate;
            
            private int _originalNoteDateValidationFlag;
            
            private string _noteNum;
            
            private int _noteNumValidationFlag;
            
            private System.Nullable<System.DateTime> _noteDate;
            
            private int _noteDateValidationFlag;
            
            private string _invoiceNum;
            
            private int _invoiceNumValidationFlag;
            
            private System.Nullable<System.DateTime> _invoiceDate;
            
            private int _invoiceDateValidationFlag;
            
            private string _preGSTRegime;
            
            private int _preGSTRegimeValidationFlag;
            
            private string _noteType;
            
            private int _noteTypeValidationFlag;
            
            private string _reason;
            
            private int _reasonValidationFlag;
            
            private string _invoiceType;
            
            private int _invoiceTypeValidationFlag;
            
            private string _supplyType;
            
            private int _supplyTypeValidationFlag;
            
            /// <summary>
            /// NoteValue's backing field in CDNurA; like the other nullable amounts below it, it
            /// starts null.
            /// </summary>
            private System.Nullable<double> _noteValue;
            
            private int _noteValueValidationFlag;
            
            private int _lineNo;
            
            private System.Nullable<double> _rate;
            
            private int _rateValidationFlag;
            
            private System.Nullable<double> _taxableValue;
            
            private int _taxableValueValidationFlag;
            
            private System.Nullable<double> _iGSTAmt;
            
            private int _iGSTAmtValidationFlag;
            
            private System.Nullable<double> _cGSTAmt;
            
            private int _cGSTAmtValidationFlag;
            
            private System.Nullable<double> _sGSTAmt;
            
            private int _sGSTAmtValidationFlag;
            
            private System.Nullable<double> _invCessAmt;
            
            private int _invCessAmtValidationFlag;
            

            /// <summary>
            /// TotalAmount's backing field in CDNurA, starting null.
            /// </summary>
            private System.Nullable<double> _totalAmount;
            #endregion
       
            
            /// <summary>
            /// Starts null, as in CDNur.
            /// </summary>
            private string _errorMessage;
            
            private string _errorCode;

            /// <summary>
            /// Key marks Id as the primary key of FormGSTR4CDNURA, a different table from CDNur's,
            /// so an Id value here and the same number in CDNur are unrelated rows.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    // As in CDNur, only a different int causes a write and a notification.
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }
            /// <summary>
            /// Gstr4Id behaves exactly as in CDNur: a mapped int updated only when it changes.
            /// </summary>
            public int Gstr4Id
            {
                get { return _gstr4Id; }
                set
                {
                    if (_gstr4Id != value)
                    {
                        _gstr4Id = value;
                        OnPropertyChanged("Gstr4Id");
                    }
                }
            }
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    // Same ordinal, case-sensitive rule as in CDNur; leaving out the extra
                    // parentheses there does not change the behavior.
                    if (!string.Equals(_ctlUploadFlag, value, System.StringComparison.Ordinal))
                    {
                        _ctlUploadFlag = value;
                        OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }
            /// <summary>
            /// ActionFlag in CDNurA follows the same rule and has its own NotMapped companion
            /// below.
            /// </summary>
            public string ActionFlag
            {
                get { return _actionFlag; }
                set
                {
                    if (!string.Equals(_actionFlag, value, System.StringComparison.Ordinal))
                    {
                        _actionFlag = value;
                        OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>
            /// Not mapped, so it is lost when the row is saved and read back.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public int ActionFlagValidationFlag
            {
                get { return _actionFlagValidationFlag; }
                set
                {
                    if (_actionFlagValidationFlag != value)
                    {
                        _actionFlagValidationFlag = value;
                        OnPropertyChanged("ActionFlagValidationFlag");
                    }
                }
            }
            /// <summary>
            /// CheckSum is stored as assigned, with no computation or companion flag.
            /// </summary>
            public string CheckSum
            {
                get { return _checkSum; }
                set
                {
                    if (!string.Equals(_checkSum, value, System.StringComparison.Ordinal))
                    {
                        _checkSum = value;
                        OnPropertyChanged("CheckSum");
                    }
                }
            }
            /// <summary>
            /// OriginalNoteNum exists only in CDNurA and sits alongside NoteNum as a separate
            /// value; setting one never changes the other.
            /// </summary>
            public string OriginalNoteNum
            {
                get { return _originalNoteNum; }
                set
                {
                    // Ordinal comparison again: a change of case alone raises an event.
                    if (!string.Equals(_originalNoteNum, value, System.StringComparison.Ordinal))
                    {
                        _originalNoteNum = value;
                        OnPropertyChanged("OriginalNoteNum");
                    }
                }
            }

            /// <summary>
            /// In-memory flag for OriginalNoteNum, starting at 0.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public int OriginalNoteNumValidationFlag
            {
                get { return _originalNoteNumValidationFlag; }
                set
                {
                    if (_originalNoteNumValidationFlag != value)
                    {
                        _originalNoteNumValidationFlag = value;
                        OnPropertyChanged("OriginalNoteNumValidationFlag");
                    }
                }
            }
            /// <summary>
            /// OriginalNoteDate is nullable, so a row may carry no date for it even when NoteDate
            /// is set.
            /// </summary>
            public  System.Nullable<System.DateTime> OriginalNoteDate
            {
                get { return _originalNoteDate; }
                set
                {
                    // Compared with Nullable.Equals, so only a change of ticks or a move between
                    // null and a value counts; a change of DateTimeKind alone is ignored.
                    if (!Nullable.Equals(_originalNoteDate, value))
                    {
                        _originalNoteDate = value;
                        OnPropertyChanged("OriginalNoteDate");
                    }
                }
            }

            /// <summary>
            /// NotMapped flag for OriginalNoteDate.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
            public int OriginalNoteDateValidationFlag
            {
                get { return _originalNoteDateValidationFlag; }
                set
                {
                    if (_originalNoteDateValidationFlag != value)
                    {
                        _originalNoteDateValidationFlag = value;
                        OnPropertyChanged("OriginalNoteDateValidationFlag");
                    }
                }
            }
            /// <summary>
            /// NoteNum in CDNurA works as in CDNur and is independent of OriginalNoteNum.
            /// </summary>
            public string NoteNum
            {
                get { return _noteNum; }
                set
                {
                    // Null over null or an identical string raises nothing.
                    if (!string.Equals(_noteNum, value, System.StringComparison.Ordinal))
                    {
                        _noteNum = value;
                        // The name passed must stay "NoteNum" for listeners to match it, just as
                        // in CDNur.
                        OnPropertyChanged("NoteNum");
                    }
                }
            }
        }

        #endregion
    }

#endregion

}
