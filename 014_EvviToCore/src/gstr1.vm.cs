/*
 * Defines two row models nested inside Gstr1. They hold per-line rates, amounts, error text and
 * flag values, and they tell listeners through INotifyPropertyChanged whenever a value really
 * changes. Each property setter first compares the incoming value with its backing field:
 * ordinally for strings, with Nullable.Equals for nullable doubles, and with == for bytes and
 * ints. Only when the values differ does the setter store the new value and call OnPropertyChanged
 * with the property's name. Members marked NotMapped are left out of the Entity Framework mapping,
 * so they live only in memory. DBEcomB2caDetail is tied to the FormGSTR1EcomB2caDetail table, with
 * Id as its key. Each class keeps its subscribers in a field marked NonSerialized.
 */
namespace EvviTo.Core
{
    using EvviTo.API;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public partial class Gstr1 : INotifyPropertyChanged
    {
        public partial class DBEcomB2baDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// rcs backs TaxableValueFlag. As a byte it holds only 0 to 255, so copying an int
            /// validation value into it needs an explicit cast, and values above 255 wrap in
            /// unchecked code.
            /// </summary>
            private byte rcs;
            /// <summary>
            /// rcu backs IGSTAmt, and rcx, rda, rdd and rdg back CGSTAmt, SGSTAmt, InvCessAmt and
            /// TotalAmount. All start as null, which is a different value from 0, so the first
            /// assignment of 0.0 to a fresh row still raises a change.
            /// </summary>
            private double? rcu;
            private double? rcx;
            private double? rda;
            private double? rdd;
            private double? rdg;
            /// <summary>
            /// rdi and rdj back ErrorMessage and ErrorCode; rdm and rdn back Flag and ViewMode. All
            /// four start null, and in the ordinal setter checks null and the empty string count as
            /// different values.
            /// </summary>
            private string rdi;
            private string rdj;
            private string rdm;
            private string rdn;
            /// <summary>
            /// Holds the combined delegate behind PropertyChanged. NonSerialized keeps it out of
            /// binary serialization, so a deserialized row starts with no subscribers and has to be
            /// bound again.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChangedHandlers;
            /// <summary>
            /// rcm backs Checksum and is compared ordinally. A change in letter case alone, such as
            /// "ab12" to "AB12", counts as a new value and raises "Checksum".
            /// </summary>
            private string rcm;
            /// <summary>
            /// _srNo backs SrNo. Nullable.Equals treats two nulls as equal, so setting an already
            /// null SrNo to null raises nothing.
            /// </summary>
            private int? _srNo;
            /// <summary>
            /// rco and rcr back Rate and TaxableValue. Both start null even though their properties
            /// carry DefaultValue(0).
            /// </summary>
            private double? rco;
            private double? rcr;
            /// <summary>
            /// NotMapped keeps this flag out of the Entity Framework column mapping, so its value
            /// is not saved and is back at its field default when the row is loaded again. The same
            /// holds for every NotMapped member below.
            /// </summary>
            [NotMapped]
            public int OriginalInvoiceDateValidationFlag
            {
                get { return this.originalInvoiceDateValidationFlag; }
                set
                {
                    // The equality guard skips redundant writes, so a two-way binding that writes
                    // back the value it just received does not raise a second event.
                    if (this.originalInvoiceDateValidationFlag != value)
                    {
                        this.originalInvoiceDateValidationFlag = value;
                        // The literal must match the property name exactly. A renamed property
                        // with a stale literal would leave bound views showing the old value.
                        OnPropertyChanged("OriginalInvoiceDateValidationFlag");
                    }
                }
            }
            public string Checksum { get { return this.rcm; } set { if (!System.String.Equals(this.rcm, value, System.StringComparison.Ordinal)) { this.rcm = value; OnPropertyChanged("Checksum"); } } }
            /// <summary>
            /// Tracing the setter: changing SrNo from 3 to 3 raises nothing, while changing it from
            /// 3 to null raises "SrNo" once.
            /// </summary>
            public int? SrNo { get { return this._srNo; } set { if (!System.Nullable.Equals(this._srNo, value)) { this._srNo = value; OnPropertyChanged("SrNo"); } } }
            /// <summary>
            /// DefaultValue(0) is metadata that designers or serializers may read. It never assigns
            /// rco, so Rate reads null until something sets it.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate { get { return this.rco; } set { if (!System.Nullable.Equals(this.rco, value)) { this.rco = value; OnPropertyChanged("Rate"); } } }
            /// <summary>
            /// Mismatch flags are bytes while validation flags such as RateValidationFlag are ints,
            /// so one kind cannot be assigned to the other without a cast.
            /// </summary>
            [NotMapped]
            public byte RateMismatchFlag
            {
                get { return this.rateMismatchFlag; }
                set
                {
                    if (this.rateMismatchFlag != value)
                    {
                        this.rateMismatchFlag = value;
                        OnPropertyChanged("RateMismatchFlag");
                    }
                }
            }
            [NotMapped]
            public int RateValidationFlag
            {
                get { return this.rateValidationFlag; }
                set
                {
                    if (this.rateValidationFlag != value)
                    {
                        this.rateValidationFlag = value;
                        OnPropertyChanged("RateValidationFlag");
                    }
                }
            }
            /// <summary>
            /// For doubles, Nullable.Equals falls back to Double.Equals. That treats NaN as equal
            /// to NaN, so assigning NaN twice raises "TaxableValue" only once. It also treats 0.0
            /// and -0.0 as equal, so switching between them is skipped.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue { get { return this.rcr; } set { if (!System.Nullable.Equals(this.rcr, value)) { this.rcr = value; OnPropertyChanged("TaxableValue"); } } }
            /// <summary>
            /// This flag is stored in rcs, and its name does not follow the ...MismatchFlag pattern
            /// of its neighbours. Code that walks the mismatch flags by name must list it
            /// separately.
            /// </summary>
            [NotMapped]
            public byte TaxableValueFlag
            {
                get { return this.rcs; }
                set
                {
                    if (this.rcs != value)
                    {
                        this.rcs = value;
                        OnPropertyChanged("TaxableValueFlag");
                    }
                }
            }
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return this.taxableValueValidationFlag; }
                set
                {
                    if (this.taxableValueValidationFlag != value)
                    {
                        this.taxableValueValidationFlag = value;
                        OnPropertyChanged("TaxableValueValidationFlag");
                    }
                }
            }
            /// <summary>
            /// IGSTAmt pairs with a byte mismatch flag and an int validation flag. Changing the
            /// amount raises only "IGSTAmt", and nothing here resets or recomputes the paired
            /// flags.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt { get { return this.rcu; } set { if (!System.Nullable.Equals(this.rcu, value)) { this.rcu = value; OnPropertyChanged("IGSTAmt"); } } }
            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get { return this.igstAmtMismatchFlag; }
                set
                {
                    if (this.igstAmtMismatchFlag != value)
                    {
                        this.igstAmtMismatchFlag = value;
                        OnPropertyChanged("IGSTAmtMismatchFlag");
                    }
                }
            }
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return this.igstAmtValidationFlag; }
                set
                {
                    if (this.igstAmtValidationFlag != value)
                    {
                        this.igstAmtValidationFlag = value;
                        OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// CGSTAmt follows the same pattern as IGSTAmt: null until assigned, one event per real
            /// change, and flags left untouched when the amount moves.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt { get { return this.rcx; } set { if (!System.Nullable.Equals(this.rcx, value)) { this.rcx = value; OnPropertyChanged("CGSTAmt"); } } }
            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get { return this.cgstAmtMismatchFlag; }
                set
                {
                    if (this.cgstAmtMismatchFlag != value)
                    {
                        this.cgstAmtMismatchFlag = value;
                        OnPropertyChanged("CGSTAmtMismatchFlag");
                    }
                }
            }
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return this.cgstAmtValidationFlag; }
                set
                {
                    if (this.cgstAmtValidationFlag != value)
                    {
                        this.cgstAmtValidationFlag = value;
                        OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// SGSTAmt is stored in rda. A null-to-value or value-to-null change raises "SGSTAmt",
            /// but writing the same number again does not.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt { get { return this.rda; } set { if (!System.Nullable.Equals(this.rda, value)) { this.rda = value; OnPropertyChanged("SGSTAmt"); } } }
            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get { return this.sgstAmtMismatchFlag; }
                set
                {
                    if (this.sgstAmtMismatchFlag != value)
                    {
                        this.sgstAmtMismatchFlag = value;
                        OnPropertyChanged("SGSTAmtMismatchFlag");
                    }
                }
            }
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return this.sgstAmtValidationFlag; }
                set
                {
                    if (this.sgstAmtValidationFlag != value)
                    {
                        this.sgstAmtValidationFlag = value;
                        OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// InvCessAmt is stored in rdd with the same nullable comparison, so a null cess and a
            /// cess of 0 are distinct states.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt { get { return this.rdd; } set { if (!System.Nullable.Equals(this.rdd, value)) { this.rdd = value; OnPropertyChanged("InvCessAmt"); } } }
            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get { return this.invCessAmtMismatchFlag; }
                set
                {
                    if (this.invCessAmtMismatchFlag != value)
                    {
                        this.invCessAmtMismatchFlag = value;
                        OnPropertyChanged("InvCessAmtMismatchFlag");
                    }
                }
            }
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return this.invCessAmtValidationFlag; }
                set
                {
                    if (this.invCessAmtValidationFlag != value)
                    {
                        this.invCessAmtValidationFlag = value;
                        OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// TotalAmount is stored exactly as given. No setter here adds the taxable value, taxes
            /// and cess into it, so it changes only when assigned directly.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount { get { return this.rdg; } set { if (!System.Nullable.Equals(this.rdg, value)) { this.rdg = value; OnPropertyChanged("TotalAmount"); } } }
            /// <summary>
            /// TotalAmount has a mismatch flag but no validation flag in this class, unlike the
            /// rate and tax amounts above.
            /// </summary>
            [NotMapped]
            public byte TotalAmountMismatchFlag
            {
                get { return this.totalAmountMismatchFlag; }
                set
                {
                    if (this.totalAmountMismatchFlag != value)
                    {
                        this.totalAmountMismatchFlag = value;
                        OnPropertyChanged("TotalAmountMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// ErrorMessage and ErrorCode raise separate events, so setting both fires two
            /// notifications in the order they are assigned.
            /// </summary>
            public string ErrorMessage { get { return this.rdi; } set { if (!System.String.Equals(this.rdi, value, System.StringComparison.Ordinal)) { this.rdi = value; OnPropertyChanged("ErrorMessage"); } } }
            public string ErrorCode { get { return this.rdj; } set { if (!System.String.Equals(this.rdj, value, System.StringComparison.Ordinal)) { this.rdj = value; OnPropertyChanged("ErrorCode"); } } }
            /// <summary>
            /// PayLoadGeneratedFlag is an int held only in memory, so it returns to 0 when the row
            /// is loaded again.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return this.payLoadGeneratedFlag; }
                set
                {
                    if (this.payLoadGeneratedFlag != value)
                    {
                        this.payLoadGeneratedFlag = value;
                        OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }
            /// <summary>
            /// The property name and the event literal share the spelling ReconcilationFlag, so a
            /// rename has to change both together or bindings stop updating.
            /// </summary>
            [NotMapped]
            public byte ReconcilationFlag
            {
                get { return this.reconcilationFlag; }
                set
                {
                    if (this.reconcilationFlag != value)
                    {
                        this.reconcilationFlag = value;
                        OnPropertyChanged("ReconcilationFlag");
                    }
                }
            }
            /// <summary>
            /// Flag and ViewMode are NotMapped strings, compared ordinally like the mapped strings,
            /// so "Edit" and "edit" count as different values.
            /// </summary>
            [NotMapped]
            public string Flag { get { return this.rdm; } set { if (!System.String.Equals(this.rdm, value, System.StringComparison.Ordinal)) { this.rdm = value; OnPropertyChanged("Flag"); } } }
            [NotMapped]
            public string ViewMode { get { return this.rdn; } set { if (!System.String.Equals(this.rdn, value, System.StringComparison.Ordinal)) { this.rdn = value; OnPropertyChanged("ViewMode"); } } }
            /// <summary>
            /// The explicit accessors only combine and remove delegates in the NonSerialized field.
            /// Removing a handler that was never added leaves the list unchanged, and removing the
            /// last one sets the field back to null.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { this._propertyChangedHandlers += value; }
                remove { this._propertyChangedHandlers -= value; }
            }
            /// <summary>
            /// The handler is copied to a local before the null check, so a subscriber removed
            /// between the check and the call cannot cause a null invocation. Handlers run
            /// synchronously on the setter's thread with this row as sender. Being virtual, the
            /// method can be overridden to add work to every notification.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName) { var handler = this._propertyChangedHandlers; if (handler != null) { handler(this, new PropertyChangedEventArgs(propertyName)); } }
        }
        [Table("FormGSTR1EcomB2caDetail")]
        public partial class DBEcomB2caDetail : INotifyPropertyChanged
        {
            private int _id;
            /// <summary>
            /// Key marks Id as the primary key. By Entity Framework convention an int key is
            /// store-generated, so a new row keeps Id 0 until it is saved.
            /// </summary>
            [Key]
            public int Id { get { return this._id; } set { if (this._id != value) { this._id = value; OnPropertyChanged("Id"); } } }
            private int _gstr1Id;
            /// <summary>
            /// Required on a non-nullable int never fails validation because 0 is still a value. A
            /// row with no parent assigned keeps Gstr1Id at 0 and passes.
            /// </summary>
            [Required]
            public int Gstr1Id { get { return this._gstr1Id; } set { if (this._gstr1Id != value) { this._gstr1Id = value; OnPropertyChanged("Gstr1Id"); } } }
            private string _ctlUploadFlag;
            /// <summary>
            /// The property name starts in lower case, and the event literal matches that exact
            /// casing, so bindings must use "ctlUploadFlag" as written.
            /// </summary>
            public string ctlUploadFlag { get { return this._ctlUploadFlag; } set { if (!System.String.Equals(this._ctlUploadFlag, value, System.StringComparison.Ordinal)) { this._ctlUploadFlag = value; OnPropertyChanged("ctlUploadFlag"); } } }
            private string _stin;
            /// <summary>
            /// STIN is a mapped string. Its mismatch flag, validation flag and trade name below are
            /// NotMapped companions, so only the STIN text itself is persisted.
            /// </summary>
            public string STIN { get { return this._stin; } set { if (!System.String.Equals(this._stin, value, System.StringComparison.Ordinal)) { this._stin = value; OnPropertyChanged("STIN"); } } }
            private byte _stinMismatchFlag;
            /// <summary>
            /// The byte mismatch flag and the int validation flag for STIN are independent fields.
            /// Setting one never changes or notifies the other.
            /// </summary>
            [NotMapped]
            public byte STINMismatchFlag
            {
                get { return this._stinMismatchFlag; }
                set
                {
                    if (this._stinMismatchFlag != value)
                    {
                        this._stinMismatchFlag = value;
                        OnPropertyChanged("STINMismatchFlag");
                    }
                }
            }
            private int _stinValidationFlag;
            [NotMapped]
            public int STINValidationFlag
            {
                get { return this._stinValidationFlag; }
                set
                {
                    if (this._stinValidationFlag != value)
                    {
                        this._stinValidationFlag = value;
                        OnPropertyChanged("STINValidationFlag");
                    }
                }
            }
            private string _stinTradeName;
            /// <summary>
            /// STINTradeName is kept in memory only, so it is empty after a reload until something
            /// fills it again.
            /// </summary>
            [NotMapped]
            public string STINTradeName { get { return this._stinTradeName; } set { if (!System.String.Equals(this._stinTradeName, value, System.StringComparison.Ordinal)) { this._stinTradeName = value; OnPropertyChanged("STINTradeName"); } } }
            private string _actionFlag;
            /// <summary>
            /// ActionFlag is a mapped string with ordinal change detection and no companion flags.
            /// </summary>
            public string ActionFlag { get { return this._actionFlag; } set { if (!System.String.Equals(this._actionFlag, value, System.StringComparison.Ordinal)) { this._actionFlag = value; OnPropertyChanged("ActionFlag"); } } }
            private string _pos;
            /// <summary>
            /// POS follows the same pattern as STIN: a mapped value with NotMapped mismatch and
            /// validation flags that start at 0.
            /// </summary>
            public string POS { get { return this._pos; } set { if (!System.String.Equals(this._pos, value, System.StringComparison.Ordinal)) { this._pos = value; OnPropertyChanged("POS"); } } }
            private byte _posMismatchFlag;
            [NotMapped]
            public byte POSMismatchFlag
            {
                get { return this._posMismatchFlag; }
                set
                {
                    if (this._posMismatchFlag != value)
                    {
                        this._posMismatchFlag = value;
                        OnPropertyChanged("POSMismatchFlag");
                    }
                }
            }
            private int _posValidationFlag;
            [NotMapped]
            public int POSValidationFlag
            {
                get { return this._posValidationFlag; }
                set
                {
                    if (this._posValidationFlag != value)
                    {
                        this._posValidationFlag = value;
                        OnPropertyChanged("POSValidationFlag");
                    }
                }
            }
            private string _supplyType;
            /// <summary>
            /// SupplyType has a validation flag but no mismatch flag, so it cannot take part in a
            /// check that reads mismatch bytes.
            /// </summary>
            public string SupplyType { get { return this._supplyType; } set { if (!System.String.Equals(this._supplyType, value, System.StringComparison.Ordinal)) { this._supplyType = value; OnPropertyChanged("SupplyType"); } } }
            private int _supplyTypeValidationFlag;
            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get { return this._supplyTypeValidationFlag; }
                set
                {
                    if (this._supplyTypeValidationFlag != value)
                    {
                        this._supplyTypeValidationFlag = value;
                        OnPropertyChanged("SupplyTypeValidationFlag");
                    }
                }
            }
            private string _originalMonth;
            /// <summary>
            /// OriginalMonth is stored as free text rather than a date. The setter accepts any
            /// string, including empty, and raises "OriginalMonth" once per distinct value.
            /// </summary>
            public string OriginalMonth { get { return this._originalMonth; } set { if (!System.String.Equals(this._originalMonth, value, System.StringComparison.Ordinal)) { this._originalMonth = value; OnPropertyChanged("OriginalMonth"); } } }
            private int _originalMonthValidationFlag;
            [NotMapped]
            public int OriginalMonthValidationFlag
            {
                get { return this._originalMonthValidationFlag; }
                set
                {
                    if (this._originalMonthValidationFlag != value)
                    {
                        this._originalMonthValidationFlag = value;
                        OnPropertyChanged("OriginalMonthValidationFlag");
                    }
                }
            }
            private string _originalStin;
            /// <summary>
            /// OriginalSTIN mirrors STIN with its own mismatch flag, validation flag and NotMapped
            /// trade name. The two sets of flags are stored separately.
            /// </summary>
            public string OriginalSTIN { get { return this._originalStin; } set { if (!System.String.Equals(this._originalStin, value, System.StringComparison.Ordinal)) { this._originalStin = value; OnPropertyChanged("OriginalSTIN"); } } }
            private byte _originalStinMismatchFlag;
            [NotMapped]
            public byte OriginalSTINMismatchFlag
            {
                get { return this._originalStinMismatchFlag; }
                set
                {
                    if (this._originalStinMismatchFlag != value)
                    {
                        this._originalStinMismatchFlag = value;
                        OnPropertyChanged("OriginalSTINMismatchFlag");
                    }
                }
            }
            private int _originalStinValidationFlag;
            [NotMapped]
            public int OriginalSTINValidationFlag
            {
                get { return this._originalStinValidationFlag; }
                set
                {
                    if (this._originalStinValidationFlag != value)
                    {
                        this._originalStinValidationFlag = value;
                        OnPropertyChanged("OriginalSTINValidationFlag");
                    }
                }
            }
            private string _originalStinTradeName;
            /// <summary>
            /// Like STINTradeName, OriginalSTINTradeName is memory-only and is not restored from
            /// the table.
            /// </summary>
            [NotMapped]
            public string OriginalSTINTradeName { get { return this._originalStinTradeName; } set { if (!System.String.Equals(this._originalStinTradeName, value, System.StringComparison.Ordinal)) { this._originalStinTradeName = value; OnPropertyChanged("OriginalSTINTradeName"); } } }
            private string _checksum;
            /// <summary>
            /// Checksum here has the same ordinal comparison as in DBEcomB2baDetail, so a change in
            /// case alone counts as a new checksum.
            /// </summary>
            public string Checksum { get { return this._checksum; } set { if (!System.String.Equals(this._checksum, value, System.StringComparison.Ordinal)) { this._checksum = value; OnPropertyChanged("Checksum"); } } }
            private double? _rate;
            /// <summary>
            /// _rate starts null. DefaultValue(0) never assigns it, so Rate reads null until set.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate { get { return this._rate; } set { if (!System.Nullable.Equals(this._rate, value)) { this._rate = value; OnPropertyChanged("Rate"); } } }
            private byte _rateMismatchFlag;
            [NotMapped]
            public byte RateMismatchFlag
            {
                get { return this._rateMismatchFlag; }
                set
                {
                    if (this._rateMismatchFlag != value)
                    {
                        this._rateMismatchFlag = value;
                        OnPropertyChanged("RateMismatchFlag");
                    }
                }
            }
            private int _rateValidationFlag;
            [NotMapped]
            public int RateValidationFlag
            {
                get { return this._rateValidationFlag; }
                set
                {
                    if (this._rateValidationFlag != value)
                    {
                        this._rateValidationFlag = value;
                        OnPropertyChanged("RateValidationFlag");
                    }
                }
            }
            private double? _taxableValue;
            /// <summary>
            /// TaxableValue uses Nullable.Equals. Tracing it: 100.0 to 100.0 raises nothing, while
            /// 100.0 to null raises "TaxableValue".
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue { get { return this._taxableValue; } set { if (!System.Nullable.Equals(this._taxableValue, value)) { this._taxableValue = value; OnPropertyChanged("TaxableValue"); } } }
            private byte _taxableValueFlag;
            [NotMapped]
            public byte TaxableValueFlag
            {
                get { return this._taxableValueFlag; }
                set
                {
                    if (this._taxableValueFlag != value)
                    {
                        this._taxableValueFlag = value;
                        OnPropertyChanged("TaxableValueFlag");
                    }
                }
            }
            private int _taxableValueValidationFlag;
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return this._taxableValueValidationFlag; }
                set
                {
                    if (this._taxableValueValidationFlag != value)
                    {
                        this._taxableValueValidationFlag = value;
                        OnPropertyChanged("TaxableValueValidationFlag");
                    }
                }
            }
            private double? _igstAmt;
            /// <summary>
            /// IGSTAmt starts null, and a change to it leaves IGSTAmtMismatchFlag and
            /// IGSTAmtValidationFlag at whatever they were.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt { get { return this._igstAmt; } set { if (!System.Nullable.Equals(this._igstAmt, value)) { this._igstAmt = value; OnPropertyChanged("IGSTAmt"); } } }
            private byte _igstAmtMismatchFlag;
            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get { return this._igstAmtMismatchFlag; }
                set
                {
                    if (this._igstAmtMismatchFlag != value)
                    {
                        this._igstAmtMismatchFlag = value;
                        OnPropertyChanged("IGSTAmtMismatchFlag");
                    }
                }
            }
            private int _igstAmtValidationFlag;
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return this._igstAmtValidationFlag; }
                set
                {
                    if (this._igstAmtValidationFlag != value)
                    {
                        this._igstAmtValidationFlag = value;
                        OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }
            private double? _cgstAmt;
            /// <summary>
            /// CGSTAmt behaves like IGSTAmt: a nullable value compared with Nullable.Equals, with
            /// flags kept separate.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt { get { return this._cgstAmt; } set { if (!System.Nullable.Equals(this._cgstAmt, value)) { this._cgstAmt = value; OnPropertyChanged("CGSTAmt"); } } }
            private byte _cgstAmtMismatchFlag;
            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get { return this._cgstAmtMismatchFlag; }
                set
                {
                    if (this._cgstAmtMismatchFlag != value)
                    {
                        this._cgstAmtMismatchFlag = value;
                        OnPropertyChanged("CGSTAmtMismatchFlag");
                    }
                }
            }
            private int _cgstAmtValidationFlag;
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return this._cgstAmtValidationFlag; }
                set
                {
                    if (this._cgstAmtValidationFlag != value)
                    {
                        this._cgstAmtValidationFlag = value;
                        OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// These backing fields match the names and types of the remaining B2ba values. The
            /// nullable doubles start null, the byte and int flags start at 0, and the strings
            /// start null.
            /// </summary>
            private double? _sgstAmt;
            private byte _sgstAmtMismatchFlag;
            private int _sgstAmtValidationFlag;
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
            /// <summary>
            /// NonSerialized keeps this subscriber delegate out of binary serialization. A
            /// deserialized row therefore starts with no listeners attached.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;
        }
    }
}
