#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr2
    {
        /// <summary>
        /// The table name is set here rather than taken from the class name. A mapping layer that
        /// honours this attribute reads and writes rows of FormGSTR2EcomaInv, and outside code
        /// reaches the type as Gstr2.EcomaDetails because it is nested.
        /// </summary>
        [Table("FormGSTR2EcomaInv")]
        
        public class EcomaDetails : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields start at the language defaults: null for strings and for nullable
            /// numbers and dates, and 0 for int and byte. No constructor or initializer changes
            /// them, so a new instance has every text, amount and date null and every flag 0 until
            /// something assigns them.
            /// </summary>
            private int _Id;
            private int _Gstr2Id;
            private string _ctlUploadFlag;
            private string _CTIN;
            private string _CTINTradeName;
            /// <summary>
            /// Each byte mismatch field pairs with the value field just above it and can hold 0 to
            /// 255. The class gives no meaning to any particular number; it only stores and reports
            /// what is set.
            /// </summary>
            private byte _CTINMismatchFlag;
            private string _CounterPartyFilingStatus;
            private string _ActionFlag;
            private string _CheckSum;
            private string _InvoiceNum;
            private byte _InvoiceNumMismatchFlag;
            private DateTime? _InvoiceDate;
            private byte _InvoiceDateMismatchFlag;
            private double? _InvoiceValue;
            private byte _InvoiceValueMismatchFlag;
            private string _POS;
            private byte _POSMismatchFlag;
            private string _ReverseCharge;
            private byte _ReverseChargeMismatchFlag;
            private string _InvoiceType;
            private byte _InvoiceTypeMismatchFlag;
            private string _OriginalInvoiceNum;
            private byte _OriginalInvoiceNumMismatchFlag;
            private DateTime? _OriginalInvoiceDate;
            private byte _OriginalInvoiceDateMismatchFlag;
            private string _UploadedBy;
            private byte _ReconcilationFlag;
            private string _CounterPartyFlag;
            private string _OriginalPeriod;
            private int _LineNo;
            private double? _TaxableValue;
            private byte _TaxableValueMismatchFlag;
            private double? _Rate;
            private byte _RateMismatchFlag;
            private double? _IGSTAmt;
            private byte _IGSTAmtMismatchFlag;
            private double? _CGSTAmt;
            private byte _CGSTAmtMismatchFlag;
            private double? _SGSTAmt;
            private byte _SGSTAmtMismatchFlag;
            private double? _InvCessAmt;
            private byte _InvCessAmtMismatchFlag;
            private double? _TotalAmount;
            private string _ErrorMessage;
            private string _ErrorCode;
            private string _ViewMode;
            private string _FilingPeriod;
            private string _Flag;
            private string _Gstr3BFilingStatus;
            private string _DateOfCancellationOfSupplier;
            private string _DateOfFilingGstr1Or5OfSupplier;
            private string _FilingPeriodOfGstr1Or5OfSupplier;
            private string _ReturnPeriodInWhichOriginalInvoiceIsVisible;
            private string _AmendmentType;

            /// <summary>
            /// The key property is a plain int with no generation setting in this file, so a new
            /// instance reports 0 until the caller or the persistence layer assigns a value.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _Id;}
                set
                {
                    // Setting the value already held does nothing. On a fresh object, assigning Id
                    // = 0 matches the default 0, so no PropertyChanged event fires.
                    if (_Id != value)
                    {
                        _Id = value;
                        // The field is written before the event is raised, so a handler that reads
                        // Id inside its callback already sees the new value.
                        OnPropertyChanged("Id");
                    }
                }
            }

            /// <summary>
            /// This is stored as an ordinary mapped int column. No relationship attribute or
            /// navigation property is declared here, so nothing in this class checks that the
            /// number refers to an existing record.
            /// </summary>
            public int Gstr2Id
            {
                get { return _Gstr2Id;}
                set
                {
                    if (_Gstr2Id != value)
                    {
                        _Gstr2Id = value;
                        OnPropertyChanged("Gstr2Id");
                    }
                }
            }

            
            /// <summary>
            /// The name is used as it stands. Like every string property here, it accepts any text
            /// including null and an empty string, and it is persisted because it carries no
            /// NotMapped mark.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag;}
                set
                {
                    // Static string.Equals compares ordinally and case-sensitively, and it treats
                    // two nulls as equal. Changing "ab" to "AB" therefore raises an event, and so
                    // does changing null to "". Assigning null again over null raises nothing.
                    if (!string.Equals(_ctlUploadFlag, value))
                    {
                        _ctlUploadFlag = value;
                        OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            

            public string CTIN
            {
                get { return _CTIN;}
                set
                {
                    if (!string.Equals(_CTIN, value))
                    {
                        _CTIN = value;
                        OnPropertyChanged("CTIN");
                    }
                }
            }

            /// <summary>
            /// NotMapped keeps this value out of the table. It must be filled in memory by whatever
            /// loads or shows the row, and a reload from the database leaves it null.
            /// </summary>
            [NotMapped]
            public string CTINTradeName
            {
                get { return _CTINTradeName;}
                set
                {
                    if (!string.Equals(_CTINTradeName, value))
                    {
                        _CTINTradeName = value;
                        OnPropertyChanged("CTINTradeName");
                    }
                }
            }

            /// <summary>
            /// The mismatch flag is in-memory only, like all of its siblings. A value set here is
            /// lost when the row is saved and read back, and any byte is accepted without a range
            /// check.
            /// </summary>
            [NotMapped]
            public byte CTINMismatchFlag
            {
                get { return _CTINMismatchFlag;}
                set
                {
                    if (_CTINMismatchFlag != value)
                    {
                        _CTINMismatchFlag = value;
                        OnPropertyChanged("CTINMismatchFlag");
                    }
                }
            }

            public string CounterPartyFilingStatus
            {
                get { return _CounterPartyFilingStatus;}
                set
                {
                    if (!string.Equals(_CounterPartyFilingStatus, value))
                    {
                        _CounterPartyFilingStatus = value;
                        OnPropertyChanged("CounterPartyFilingStatus");
                    }
                }
            }

            /// <summary>
            /// ActionFlag is persisted as free text. The class defines no allowed set of values, so
            /// any validation must happen wherever it is assigned or consumed.
            /// </summary>
            public string ActionFlag
            {
                get { return _ActionFlag;}
                set
                {
                    if (!string.Equals(_ActionFlag, value))
                    {
                        _ActionFlag = value;
                        OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>
            /// The checksum is only stored and returned. This class neither computes it from the
            /// other fields nor checks it when they change, so editing an amount leaves CheckSum as
            /// it was.
            /// </summary>
            public string CheckSum
            {
                get { return _CheckSum;}
                set
                {
                    if (!string.Equals(_CheckSum, value))
                    {
                        _CheckSum = value;
                        OnPropertyChanged("CheckSum");
                    }
                }
            }

            public string InvoiceNum
            {
                get { return _InvoiceNum;}
                set
                {
                    if (!string.Equals(_InvoiceNum, value))
                    {
                        _InvoiceNum = value;
                        OnPropertyChanged("InvoiceNum");
                    }
                }
            }

            [NotMapped]
            public byte InvoiceNumMismatchFlag
            {
                get { return _InvoiceNumMismatchFlag;}
                set
                {
                    if (_InvoiceNumMismatchFlag != value)
                    {
                        _InvoiceNumMismatchFlag = value;
                        OnPropertyChanged("InvoiceNumMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// Nullable DateTime uses the lifted != operator. Null equals null, null differs from
            /// any date, and two dates are compared by ticks only, not by DateTimeKind.
            /// </summary>
            public DateTime? InvoiceDate
            {
                get { return _InvoiceDate;}
                set
                {
                    // Because Kind is ignored, assigning a date with the same ticks but a
                    // different Kind counts as no change. The field then keeps its old Kind and no
                    // event fires; for example, switching from an Unspecified to a Utc value of
                    // the same instant is dropped.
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
                get { return _InvoiceDateMismatchFlag;}
                set
                {
                    if (_InvoiceDateMismatchFlag != value)
                    {
                        _InvoiceDateMismatchFlag = value;
                        OnPropertyChanged("InvoiceDateMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// DefaultValue(0) is descriptive metadata for designers and serializers that read it.
            /// It does not set the field, which still starts as null, so readers of InvoiceValue
            /// must handle null.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get { return _InvoiceValue;}
                set
                {
                    // Nullable.Equals treats null and null as equal and null and 0 as different,
                    // so clearing a 0 to null raises an event. It compares doubles with Equals,
                    // which counts NaN as equal to NaN, so assigning NaN twice raises only once.
                    if (!Nullable.Equals(_InvoiceValue, value))
                    {
                        _InvoiceValue = value;
                        OnPropertyChanged("InvoiceValue");
                    }
                }
            }

            [NotMapped]
            public byte InvoiceValueMismatchFlag
            {
                get { return _InvoiceValueMismatchFlag;}
                set
                {
                    if (_InvoiceValueMismatchFlag != value)
                    {
                        _InvoiceValueMismatchFlag = value;
                        OnPropertyChanged("InvoiceValueMismatchFlag");
                    }
                }
            }

            public string POS
            {
                get { return _POS;}
                set
                {
                    if (!string.Equals(_POS, value))
                    {
                        _POS = value;
                        OnPropertyChanged("POS");
                    }
                }
            }

            [NotMapped]
            public byte POSMismatchFlag
            {
                get { return _POSMismatchFlag;}
                set
                {
                    if (_POSMismatchFlag != value)
                    {
                        _POSMismatchFlag = value;
                        OnPropertyChanged("POSMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// ReverseCharge is kept as text rather than a bool, so the column holds whatever text
            /// the source supplied; no normalization or case folding happens here.
            /// </summary>
            public string ReverseCharge
            {
                get { return _ReverseCharge;}
                set
                {
                    if (!string.Equals(_ReverseCharge, value))
                    {
                        _ReverseCharge = value;
                        OnPropertyChanged("ReverseCharge");
                    }
                }
            }

            [NotMapped]
            public byte ReverseChargeMismatchFlag
            {
                get { return _ReverseChargeMismatchFlag;}
                set
                {
                    if (_ReverseChargeMismatchFlag != value)
                    {
                        _ReverseChargeMismatchFlag = value;
                        OnPropertyChanged("ReverseChargeMismatchFlag");
                    }
                }
            }

            public string InvoiceType
            {
                get { return _InvoiceType;}
                set
                {
                    if (!string.Equals(_InvoiceType, value))
                    {
                        _InvoiceType = value;
                        OnPropertyChanged("InvoiceType");
                    }
                }
            }

            [NotMapped]
            public byte InvoiceTypeMismatchFlag
            {
                get { return _InvoiceTypeMismatchFlag;}
                set
                {
                    if (_InvoiceTypeMismatchFlag != value)
                    {
                        _InvoiceTypeMismatchFlag = value;
                        OnPropertyChanged("InvoiceTypeMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// The original invoice number, and the date below it, are stored alongside the current
            /// invoice fields as separate nullable columns. Nothing here requires them to be filled
            /// together or to differ from InvoiceNum.
            /// </summary>
            public string OriginalInvoiceNum
            {
                get { return _OriginalInvoiceNum;}
                set
                {
                    if (!string.Equals(_OriginalInvoiceNum, value))
                    {
                        _OriginalInvoiceNum = value;
                        OnPropertyChanged("OriginalInvoiceNum");
                    }
                }
            }

            [NotMapped]
            public byte OriginalInvoiceNumMismatchFlag
            {
                get { return _OriginalInvoiceNumMismatchFlag;}
                set
                {
                    if (_OriginalInvoiceNumMismatchFlag != value)
                    {
                        _OriginalInvoiceNumMismatchFlag = value;
                        OnPropertyChanged("OriginalInvoiceNumMismatchFlag");
                    }
                }
            }

            public DateTime? OriginalInvoiceDate
            {
                get { return _OriginalInvoiceDate;}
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
                get { return _OriginalInvoiceDateMismatchFlag;}
                set
                {
                    if (_OriginalInvoiceDateMismatchFlag != value)
                    {
                        _OriginalInvoiceDateMismatchFlag = value;
                        OnPropertyChanged("OriginalInvoiceDateMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// UploadedBy is free text persisted with the row. This class never sets it itself, so
            /// it stays null unless a caller fills it.
            /// </summary>
            public string UploadedBy
            {
                get { return _UploadedBy;}
                set
                {
                    if (!string.Equals(_UploadedBy, value))
                    {
                        _UploadedBy = value;
                        OnPropertyChanged("UploadedBy");
                    }
                }
            }

            /// <summary>
            /// Unlike the per-field mismatch flags, this byte is mapped and therefore survives a
            /// save and reload. Its starting value is 0, and any byte value is accepted.
            /// </summary>
            public byte ReconcilationFlag
            {
                get { return _ReconcilationFlag;}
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
            /// CounterPartyFlag is a persisted string. It is separate from the byte flags and from
            /// the in-memory Flag further down, and no code here links the three.
            /// </summary>
            public string CounterPartyFlag
            {
                get { return _CounterPartyFlag;}
                set
                {
                    if (!string.Equals(_CounterPartyFlag, value))
                    {
                        _CounterPartyFlag = value;
                        OnPropertyChanged("CounterPartyFlag");
                    }
                }
            }

            /// <summary>
            /// OriginalPeriod is persisted text. By contrast, FilingPeriod below is in-memory only,
            /// so a period that must survive a reload belongs in this property.
            /// </summary>
            public string OriginalPeriod
            {
                get { return _OriginalPeriod;}
                set
                {
                    if (!string.Equals(_OriginalPeriod, value))
                    {
                        _OriginalPeriod = value;
                        OnPropertyChanged("OriginalPeriod");
                    }
                }
            }

            /// <summary>
            /// For an int, the DefaultValue(0) attribute matches the language default of 0, so a
            /// fresh instance already reports 0. Setting 0 on it raises no event.
            /// </summary>
            [DefaultValue(0)]
            public int LineNo
            {
                get { return _LineNo;}
                set
                {
                    if (_LineNo != value)
                    {
                        _LineNo = value;
                        OnPropertyChanged("LineNo");
                    }
                }
            }

            /// <summary>
            /// The taxable value, rate and the tax and cess amounts each follow the same
            /// nullable-double pattern. They start null, compare with Nullable.Equals, and reject
            /// no value, including negatives.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _TaxableValue;}
                set
                {
                    if (!Nullable.Equals(_TaxableValue, value))
                    {
                        _TaxableValue = value;
                        OnPropertyChanged("TaxableValue");
                    }
                }
            }
 
            [NotMapped]
            public byte TaxableValueMismatchFlag
            {
                get { return _TaxableValueMismatchFlag;}
                set
                {
                    if (_TaxableValueMismatchFlag != value)
                    {
                        _TaxableValueMismatchFlag = value;
                        OnPropertyChanged("TaxableValueMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// Rate has no range or unit check here, so 18 and 0.18 are both stored exactly as
            /// given; the meaning of the number depends on the code that fills it.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _Rate;}
                set
                {
                    if (!Nullable.Equals(_Rate, value))
                    {
                        _Rate = value;
                        OnPropertyChanged("Rate");
                    }
                }
            }

            [NotMapped]
            public byte RateMismatchFlag
            {
                get { return _RateMismatchFlag;}
                set
                {
                    if (_RateMismatchFlag != value)
                    {
                        _RateMismatchFlag = value;
                        OnPropertyChanged("RateMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// The amount and its mismatch flag are independent: setting IGSTAmt never resets or
            /// updates IGSTAmtMismatchFlag, so a caller that changes the amount must update the
            /// flag itself if it matters.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _IGSTAmt;}
                set
                {
                    if (!Nullable.Equals(_IGSTAmt, value))
                    {
                        _IGSTAmt = value;
                        OnPropertyChanged("IGSTAmt");
                    }
                }
            }

            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get { return _IGSTAmtMismatchFlag;}
                set
                {
                    if (_IGSTAmtMismatchFlag != value)
                    {
                        _IGSTAmtMismatchFlag = value;
                        OnPropertyChanged("IGSTAmtMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// A blank line is missing before this attribute, but the declaration is a separate
            /// property with its own backing field, like its neighbours.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return _CGSTAmt;}
                set
                {
                    if (!Nullable.Equals(_CGSTAmt, value))
                    {
                        _CGSTAmt = value;
                        OnPropertyChanged("CGSTAmt");
                    }
                }
            }

            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get { return _CGSTAmtMismatchFlag;}
                set
                {
                    if (_CGSTAmtMismatchFlag != value)
                    {
                        _CGSTAmtMismatchFlag = value;
                        OnPropertyChanged("CGSTAmtMismatchFlag");
                    }
                }
            }

            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _SGSTAmt;}
                set
                {
                    if (!Nullable.Equals(_SGSTAmt, value))
                    {
                        _SGSTAmt = value;
                        OnPropertyChanged("SGSTAmt");
                    }
                }
            }

            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get { return _SGSTAmtMismatchFlag;}
                set
                {
                    if (_SGSTAmtMismatchFlag != value)
                    {
                        _SGSTAmtMismatchFlag = value;
                        OnPropertyChanged("SGSTAmtMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// The cess amount is persisted like the other amounts, while its mismatch flag below
            /// is memory-only.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _InvCessAmt;}
                set
                {
                    if (!Nullable.Equals(_InvCessAmt, value))
                    {
                        _InvCessAmt = value;
                        OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get { return _InvCessAmtMismatchFlag;}
                set
                {
                    if (_InvCessAmtMismatchFlag != value)
                    {
                        _InvCessAmtMismatchFlag = value;
                        OnPropertyChanged("InvCessAmtMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// TotalAmount is both NotMapped and plain storage. Nothing here sums the taxable value
            /// and tax amounts into it, so it stays null unless a caller assigns it, and it is lost
            /// on reload.
            /// </summary>
            [NotMapped]
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _TotalAmount;}
                set
                {
                    if (!Nullable.Equals(_TotalAmount, value))
                    {
                        _TotalAmount = value;
                        OnPropertyChanged("TotalAmount");
                    }
                }
            }

        
            /// <summary>
            /// The error text and the error code below are both persisted. This class never fills
            /// or clears them, so they keep any earlier value until a caller assigns a new one.
            /// </summary>
            public string ErrorMessage
            {
                get { return _ErrorMessage;}
                set
                {
                    if (!string.Equals(_ErrorMessage, value))
                    {
                        _ErrorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            public string ErrorCode
            {
                get { return _ErrorCode;}
                set
                {
                    if (!string.Equals(_ErrorCode, value))
                    {
                        _ErrorCode = value;
                        OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// ViewMode is memory-only state carried on the entity and never saved. Changing it
            /// still raises PropertyChanged, so bound views react to it like any other property.
            /// </summary>
            [NotMapped]
            public string ViewMode
            {
                get { return _ViewMode;}
                set
                {
                    if (!string.Equals(_ViewMode, value))
                    {
                        _ViewMode = value;
                        OnPropertyChanged("ViewMode");
                    }
                }
            }

            /// <summary>
            /// FilingPeriod is NotMapped, so each load from the table leaves it null until the
            /// caller sets it again.
            /// </summary>
            [NotMapped]
            public string FilingPeriod
            {
                get { return _FilingPeriod;}
                set
                {
                    if (!string.Equals(_FilingPeriod, value))
                    {
                        _FilingPeriod = value;
                        OnPropertyChanged("FilingPeriod");
                    }
                }
            }

            /// <summary>
            /// Flag is in-memory text, not the persisted ctlUploadFlag or CounterPartyFlag. Values
            /// put here disappear on reload.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return _Flag;}
                set
                {
                    if (!string.Equals(_Flag, value))
                    {
                        _Flag = value;
                        OnPropertyChanged("Flag");
                    }
                }
            }

            /// <summary>
            /// Gstr3BFilingStatus is persisted as free text with no fixed set of allowed values in
            /// this class.
            /// </summary>
            public string Gstr3BFilingStatus
            {
                get { return _Gstr3BFilingStatus;}
                set
                {
                    if (!string.Equals(_Gstr3BFilingStatus, value))
                    {
                        _Gstr3BFilingStatus = value;
                        OnPropertyChanged("Gstr3BFilingStatus");
                    }
                }
            }

            /// <summary>
            /// This date, and the filing date below, are stored as strings rather than DateTime?.
            /// The setter does no parsing, so any format or non-date text is kept unchanged, and
            /// string comparison decides whether the value changed.
            /// </summary>
            public string DateOfCancellationOfSupplier
            {
                get { return _DateOfCancellationOfSupplier;}
                set
                {
                    if (!string.Equals(_DateOfCancellationOfSupplier, value))
                    {
                        _DateOfCancellationOfSupplier = value;
                        OnPropertyChanged("DateOfCancellationOfSupplier");
                    }
                }
            }

            public string DateOfFilingGstr1Or5OfSupplier
            {
                get { return _DateOfFilingGstr1Or5OfSupplier;}
                set
                {
                    if (!string.Equals(_DateOfFilingGstr1Or5OfSupplier, value))
                    {
                        _DateOfFilingGstr1Or5OfSupplier = value;
                        OnPropertyChanged("DateOfFilingGstr1Or5OfSupplier");
                    }
                }
            }

            /// <summary>
            /// The supplier filing period is a string like the other period fields. No format check
            /// or link to FilingPeriod or OriginalPeriod exists here.
            /// </summary>
            public string FilingPeriodOfGstr1Or5OfSupplier
            {
                get { return _FilingPeriodOfGstr1Or5OfSupplier;}
                set
                {
                    if (!string.Equals(_FilingPeriodOfGstr1Or5OfSupplier, value))
                    {
                        _FilingPeriodOfGstr1Or5OfSupplier = value;
                        OnPropertyChanged("FilingPeriodOfGstr1Or5OfSupplier");
                    }
                }
            }

            /// <summary>
            /// This is persisted text, compared ordinally like every string property. Whitespace or
            /// case differences count as changes and raise an event.
            /// </summary>
            public string ReturnPeriodInWhichOriginalInvoiceIsVisible
            {
                get { return _ReturnPeriodInWhichOriginalInvoiceIsVisible;}
                set
                {
                    if (!string.Equals(_ReturnPeriodInWhichOriginalInvoiceIsVisible, value))
                    {
                        _ReturnPeriodInWhichOriginalInvoiceIsVisible = value;
                        OnPropertyChanged("ReturnPeriodInWhichOriginalInvoiceIsVisible");
                    }
                }
            }

            /// <summary>
            /// AmendmentType is persisted free text. No code here ties it to the original invoice
            /// fields being present.
            /// </summary>
            public string AmendmentType
            {
                get { return _AmendmentType;}
                set
                {
                    if (!string.Equals(_AmendmentType, value))
                    {
                        _AmendmentType = value;
                        OnPropertyChanged("AmendmentType");
                    }
                }
            }


            /// <summary>
            /// The field-targeted attribute marks the event's backing field as non-serialized. A
            /// serializer that honours NonSerialized therefore skips the subscriber list instead of
            /// trying to write every listening object along with the entity.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Every property setter routes through this single method, so an override in a derived
            /// class can observe or alter notification for all properties. The name is passed as a
            /// literal string, so renaming a property without updating its literal leaves listeners
            /// hearing the old name.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Reading the event into a local takes one snapshot of the subscriber list. A
                // listener that unsubscribes on another thread between the null check and the call
                // then cannot make the invocation hit null.
                PropertyChangedEventHandler handler = PropertyChanged;
                // When no one has subscribed, handler is null and the call is skipped, so setters
                // work the same with or without listeners. Each change allocates fresh event args
                // carrying the property's name.
                handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

        }
    }
}
