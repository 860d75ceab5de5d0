/*
 * Defines change-notifying invoice row classes nested inside Gstr1, two of them mapped to database
 * tables through Entity Framework data annotations. Every property setter follows one pattern: it
 * compares the incoming value with its backing field and returns early on a match; otherwise it
 * stores the value and calls OnPropertyChanged with the property's name, which raises
 * PropertyChanged. Each validation-flag integer sits next to the value it describes, and like
 * PayLoadGeneratedFlag it is excluded from mapping with NotMapped, so those flags live only in
 * memory. Event subscribers are held in fields marked NonSerialized, so formatters that honour
 * that attribute leave bound listeners out of the serialized data.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;



namespace EvviTo.Core
{
    public partial class Gstr1 : INotifyPropertyChanged
    {
        #region Nested type: B2BAInv

        public partial class B2BAInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing delegate for the explicitly implemented event below; declaring it as an
            /// ordinary field lets NonSerialized attach to it directly.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// Handlers are combined into and removed from _propertyChanged with delegate addition
            /// and subtraction; removing the last handler sets the field back to null, which is the
            /// case OnPropertyChanged tests for before raising.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }

            /// <summary>
            /// Not mapped to a column, so the value exists only on the in-memory object and is back
            /// at its default after a fresh load.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return _payLoadGeneratedFlag; }
                set
                {
                    // Returning on an equal value keeps a two-way binding that writes back the
                    // number it just read from raising a redundant notification.
                    if (_payLoadGeneratedFlag == value)
                        return;
                    _payLoadGeneratedFlag = value;
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }

            #region INotifyPropertyChanged Members

            /// <summary>
            /// Copies the delegate into a local before the null test, so a handler removed on
            /// another thread between the test and the call cannot turn the call into a null
            /// dereference; it is virtual, and an override that skips the base call silences every
            /// notification from this row.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var ph = _propertyChanged;
                if (ph != null)
                    ph(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion
        }

        #endregion

        #region Nested type: B2CLInv

        /// <summary>
        /// Entity Framework maps this class to the FormGSTR1B2CLInv table; by convention every
        /// property without NotMapped becomes a column there, so renaming a mapped property changes
        /// the column name it expects.
        /// </summary>
        [Table("FormGSTR1B2CLInv")]
        public class B2CLInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Validation state for each checked value; being ints they start at 0, so a fresh
            /// instance reports 0 for every flag until validation assigns something else, and none
            /// of them reach the database because their properties are NotMapped.
            /// </summary>
            private int _ActionFlagValidationFlag;
            private int _InvId;
            private int _InvoiceDateValidationFlag;
            private int _InvoiceNumValidationFlag;
            private int _InvoiceValueValidationFlag;
            private int _PayLoadGeneratedFlag;
            private int _POSValidationFlag;
            private string _EcomCTIN;
            private int _EcomCTINValidationFlag;
            private string _EcomCTINTradeName;
            /// <summary>
            /// Monetary and percentage fields are nullable doubles, so null (nothing supplied)
            /// stays distinct from 0 in every equality test the setters make.
            /// </summary>
            private double? _InvoiceValue;
            private string _InvoiceNum;
            private DateTime? _InvoiceDate;
            private string _IsSupplyCoveredUnderSec7IgstAct;
            private double? _DifferentialPercent;
            private int _DifferentialPercentValidationFlag;
            /// <summary>
            /// Nullable, so an unset line number is null rather than 0.
            /// </summary>
            private int? _LineNo;

            #region ctlUploadFlag

            private string _ctlUploadFlag;

            #endregion

            #region ActionFlag

            private string _ActionFlag;

            #endregion

            private int _Gstr1Id;
            private double? _Rate;

            #region CheckSum

            private string _CheckSum;

            #endregion

            private int _RateValidationFlag;
            private string _POS;
            private string _ErrorMessage;
            private string _ErrorCode;
            private double? _IGSTAmt;
            private int _IGSTAmtValidationFlag;
            private double? _InvCessAmt;
            private int _InvCessAmtValidationFlag;
            private double? _TaxableValue;
            private int _TaxableValueValidationFlag;
            private double? _TotalAmount;

            /// <summary>
            /// Field-like event; the field: target puts NonSerialized on the compiler-generated
            /// delegate field, since the attribute cannot be applied to the event itself.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            #region InvId

            /// <summary>
            /// Primary key of the row; with a single int key, Entity Framework treats the value as
            /// store-generated by default, so unsaved rows normally hold 0.
            /// </summary>
            [Key]
            public int InvId
            {
                get { return _InvId; }
                set
                {
                    // Plain int comparison: assigning 0 to a fresh instance matches the default
                    // and raises nothing.
                    if (_InvId == value)
                        return;
                    _InvId = value;
                    OnPropertyChanged("InvId");
                }
            }

            #endregion

            #region Gstr1Id

            /// <summary>
            /// Because an int can never be null, Required adds no check beyond the non-null column
            /// an int already gets, and a zero id still passes validation.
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

            #endregion

            #region ctlUploadFlag

            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    // Ordinal comparison makes case differences count as changes, and null versus
                    // empty string also differs, so assigning "" over null stores it and raises
                    // ctlUploadFlag.
                    if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
                        return;
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            #endregion

            /// <summary>
            /// In-memory result of checking ActionFlag; only ActionFlag itself is persisted.
            /// </summary>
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
            /// Mapped string stored exactly as assigned; no value set is enforced here.
            /// </summary>
            public string ActionFlag
            {
                get { return _ActionFlag; }
                set
                {
                    if (string.Equals(_ActionFlag, value, StringComparison.Ordinal))
                        return;
                    _ActionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            

            /// <summary>
            /// Persisted as given; nothing in this class computes or verifies the checksum against
            /// the other fields.
            /// </summary>
            public string CheckSum
            {
                get { return _CheckSum; }
                set
                {
                    if (string.Equals(_CheckSum, value, StringComparison.Ordinal))
                        return;
                    _CheckSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// Ordinal equality, so "inv1" replacing "INV1" counts as a change and is stored.
            /// </summary>
            public string InvoiceNum
            {
                get { return _InvoiceNum; }
                set
                {
                    if (string.Equals(_InvoiceNum, value, StringComparison.Ordinal))
                        return;
                    _InvoiceNum = value;
                    OnPropertyChanged("InvoiceNum");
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
                    _InvoiceNumValidationFlag = value;
                    OnPropertyChanged("InvoiceNumValidationFlag");
                }
            }

            /// <summary>
            /// Nullable.Equals on DateTime? compares ticks only, not DateTimeKind, so assigning the
            /// same instant with another Kind returns early and keeps the old Kind; a Local value
            /// replaced by a Utc value with identical ticks is not stored and raises nothing.
            /// </summary>
            public DateTime? InvoiceDate
            {
                get { return _InvoiceDate; }
                set
                {
                    if (Nullable.Equals(_InvoiceDate, value))
                        return;
                    _InvoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// Flag for the date check, kept apart from the date so that resetting one does not
            /// touch the other.
            /// </summary>
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return _InvoiceDateValidationFlag; }
                set
                {
                    if (_InvoiceDateValidationFlag == value)
                        return;
                    _InvoiceDateValidationFlag = value;
                    OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }

            /// <summary>
            /// DefaultValue is metadata read by designers and some serializers; it does not assign
            /// the field, so a new instance returns null here, not 0, until something sets it.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get { return _InvoiceValue; }
                set
                {
                    // Two nulls compare equal while null and 0 differ: going from null to 0 raises
                    // InvoiceValue and a second 0 does not; because double.Equals treats NaN as
                    // equal to NaN, a repeated NaN is also ignored.
                    if (Nullable.Equals(_InvoiceValue, value))
                        return;
                    _InvoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }

            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get { return _InvoiceValueValidationFlag; }
                set
                {
                    if (_InvoiceValueValidationFlag == value)
                        return;
                    _InvoiceValueValidationFlag = value;
                    OnPropertyChanged("InvoiceValueValidationFlag");
                }
            }

            /// <summary>
            /// Place-of-supply text, compared ordinally like the other strings.
            /// </summary>
            public string POS
            {
                get { return _POS; }
                set
                {
                    if (string.Equals(_POS, value, StringComparison.Ordinal))
                        return;
                    _POS = value;
                    OnPropertyChanged("POS");
                }
            }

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

            /// <summary>
            /// Mapped string; its validation result goes to EcomCTINValidationFlag rather than into
            /// this value.
            /// </summary>
            public string EcomCTIN
            {
                get { return _EcomCTIN; }
                set
                {
                    if (string.Equals(_EcomCTIN, value, StringComparison.Ordinal))
                        return;
                    _EcomCTIN = value;
                    OnPropertyChanged("EcomCTIN");
                }
            }

            [NotMapped]
            public int EcomCTINValidationFlag
            {
                get { return _EcomCTINValidationFlag; }
                set
                {
                    if (_EcomCTINValidationFlag == value)
                        return;
                    _EcomCTINValidationFlag = value;
                    OnPropertyChanged("EcomCTINValidationFlag");
                }
            }


            /// <summary>
            /// Unlike EcomCTIN, the trade name is NotMapped, so it never reaches the table and
            /// stays null after a load until code sets it.
            /// </summary>
            [NotMapped]
            public string EcomCTINTradeName
            {
                get { return _EcomCTINTradeName; }
                set
                {
                    if (string.Equals(_EcomCTINTradeName, value, StringComparison.Ordinal))
                        return;
                    _EcomCTINTradeName = value;
                    OnPropertyChanged("EcomCTINTradeName");
                }
            }

            /// <summary>
            /// Nullable, so a row with no differential percentage keeps null instead of being read
            /// as 0 percent.
            /// </summary>
            public double? DifferentialPercent
            {
                get { return _DifferentialPercent; }
                set
                {
                    if (Nullable.Equals(_DifferentialPercent, value))
                        return;
                    _DifferentialPercent = value;
                    OnPropertyChanged("DifferentialPercent");
                }
            }

            /// <summary>
            /// Not persisted, like every validation flag in this class.
            /// </summary>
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


            /// <summary>
            /// Nullable comparison, so changing null to 0 is a real change and raises LineNo.
            /// </summary>
            public int? LineNo
            {
                get { return _LineNo; }
                set
                {
                    if (Nullable.Equals(_LineNo, value))
                        return;
                    _LineNo = value;
                    OnPropertyChanged("LineNo");
                }
            }

            /// <summary>
            /// Same null-versus-zero rule as InvoiceValue; the DefaultValue attribute does not give
            /// a new row a zero taxable value.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _TaxableValue; }
                set
                {
                    if (Nullable.Equals(_TaxableValue, value))
                        return;
                    _TaxableValue = value;
                    OnPropertyChanged("TaxableValue");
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
                    _TaxableValueValidationFlag = value;
                    OnPropertyChanged("TaxableValueValidationFlag");
                }
            }

            /// <summary>
            /// Rate is stored as supplied; this class does not check it against the taxable value
            /// or the tax amounts.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _Rate; }
                set
                {
                    if (Nullable.Equals(_Rate, value))
                        return;
                    _Rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            /// <summary>
            /// Holds the outcome of checking Rate and is lost on reload.
            /// </summary>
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

            
            /// <summary>
            /// Stored independently of Rate and TaxableValue; no setter recomputes it when either
            /// changes.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _IGSTAmt; }
                set
                {
                    if (Nullable.Equals(_IGSTAmt, value))
                        return;
                    _IGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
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
                    _IGSTAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Cess amount, nullable, with its own in-memory validation flag.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _InvCessAmt; }
                set
                {
                    if (Nullable.Equals(_InvCessAmt, value))
                        return;
                    _InvCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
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
                    _InvCessAmtValidationFlag = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }
          
            /// <summary>
            /// Stored as assigned; nothing here adds TaxableValue, IGSTAmt and InvCessAmt into it,
            /// so callers must keep the figures consistent.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _TotalAmount; }
                set
                {
                    if (Nullable.Equals(_TotalAmount, value))
                        return;
                    _TotalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }


            /// <summary>
            /// Mapped, unlike the validation flags, so an error text written here persists with the
            /// row.
            /// </summary>
            public string ErrorMessage
            {
                get { return _ErrorMessage; }
                set
                {
                    if (string.Equals(_ErrorMessage, value, StringComparison.Ordinal))
                        return;
                    _ErrorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Persisted alongside ErrorMessage; each raises its own notification, so a view bound
            /// to both sees two events when both change.
            /// </summary>
            public string ErrorCode
            {
                get { return _ErrorCode; }
                set
                {
                    if (string.Equals(_ErrorCode, value, StringComparison.Ordinal))
                        return;
                    _ErrorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// NotMapped, so whether a payload was generated is known only for the lifetime of this
            /// object.
            /// </summary>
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
            /// Kept as a string rather than a bool, so any text is accepted and the comparison is
            /// case-sensitive.
            /// </summary>
            public string IsSupplyCoveredUnderSec7IgstAct
            {
                get { return _IsSupplyCoveredUnderSec7IgstAct; }
                set
                {
                    if (string.Equals(_IsSupplyCoveredUnderSec7IgstAct, value, StringComparison.Ordinal))
                        return;
                    _IsSupplyCoveredUnderSec7IgstAct = value;
                    OnPropertyChanged("IsSupplyCoveredUnderSec7IgstAct");
                }
            }

            #region INotifyPropertyChanged Members

            /// <summary>
            /// Reads the field-like event into a local before testing it, for the same reason as in
            /// B2BAInv, so a concurrent unsubscribe cannot null it between the test and the call.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var ph = PropertyChanged;
                if (ph != null)
                    ph(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion
        }

        #endregion

        #region Nested type: B2CLAInv

        [Table("FormGSTR1B2CLAInv")]
        public partial class B2CLAInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Validation flags for this amendment row, including separate ones for the original
            /// invoice number and date; all start at 0.
            /// </summary>
            private int _ActionFlagValidationFlag;
            private int _InvId;
            private int _InvoiceDateValidationFlag;
            private int _InvoiceNumValidationFlag;
            private int _InvoiceValueValidationFlag;
            private int _OriginalInvoiceDateValidationFlag;
            private int _OriginalInvoiceNumValidationFlag;
            private int _POSValidationFlag;

            #region ctlUploadFlag

            private string _ctlUploadFlag;

            #endregion

            #region ActionFlag

            private string _ActionFlag;

            #endregion

            #region CheckSum

            private string _CheckSum;

            #endregion

            private double? _InvoiceValue;
            private string _InvoiceNum;
            /// <summary>
            /// The original invoice number and date are held separately from InvoiceNum and
            /// InvoiceDate, so each pair can be set and validated independently.
            /// </summary>
            private string _OriginalInvoiceNum;
            private DateTime? _InvoiceDate;
            private DateTime? _OriginalInvoiceDate;
            private string _POS;
            private int _Gstr1Id;

            private string _ecomCTIN;
            private int _ecomCTINValidationFlag;
            private string _ecomCTINTradeName;
            private double? _differentialPercent;
            private int _differentialPercentValidationFlag;
            private int? _lineNo;
            private int _lineNoValidationFlag;
            private double? _taxableValue;
            private int _taxableValueValidationFlag;
            private double? _rate;
            private int _rateValidationFlag;
            private double? _iGSTAmt;
            private int _iGSTAmtValidationFlag;
            private double? _invCessAmt;
            private int _invCessAmtValidationFlag;
            private double? _totalAmount;
            private string _errorMessage;
            private string _errorCode;
            private int _payLoadGeneratedFlag;
            private string _isSupplyCoveredUnderSec7IgstAct;

            /// <summary>
            /// Subscriber list for PropertyChanged; NonSerialized keeps bound handlers out of any
            /// serialized copy of the row.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            #region InvId

            /// <summary>
            /// Primary key of the FormGSTR1B2CLAInv table, following the same store-generated
            /// convention as B2CLInv.InvId.
            /// </summary>
            [Key]
            public int InvId
            {
                get { return _InvId; }
                set
                {
                    if (_InvId == value)
                        return;
                    _InvId = value;
                    OnPropertyChanged("InvId");
                }
            }

            #endregion

            #region Gstr1Id

            /// <summary>
            /// As in B2CLInv, Required on an int does not reject 0.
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

            #endregion

            #region ctlUploadFlag

            /// <summary>
            /// Ordinal string comparison, so a change of case alone is stored and raises
            /// ctlUploadFlag.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
                        return;
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            #endregion

            /// <summary>
            /// In-memory only; persisting it would need the NotMapped attribute removed and a
            /// matching column.
            /// </summary>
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
            /// Persisted string, compared ordinally before each store.
            /// </summary>
            public string ActionFlag
            {
                get { return _ActionFlag; }
                set
                {
                    if (string.Equals(_ActionFlag, value, StringComparison.Ordinal))
                        return;
                    _ActionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            

            /// <summary>
            /// Passed through unchanged; no logic here derives it from the other fields.
            /// </summary>
            public string CheckSum
            {
                get { return _CheckSum; }
                set
                {
                    if (string.Equals(_CheckSum, value, StringComparison.Ordinal))
                        return;
                    _CheckSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// Changing this raises only OriginalInvoiceNum, never InvoiceNum, so bindings on the
            /// two numbers update independently.
            /// </summary>
            public string OriginalInvoiceNum
            {
                get { return _OriginalInvoiceNum; }
                set
                {
                    if (string.Equals(_OriginalInvoiceNum, value, StringComparison.Ordinal))
                        return;
                    _OriginalInvoiceNum = value;
                    OnPropertyChanged("OriginalInvoiceNum");
                }
            }

            /// <summary>
            /// Flag for the original invoice number, kept apart from the one for the current
            /// number.
            /// </summary>
            [NotMapped]
            public int OriginalInvoiceNumValidationFlag
            {
                get { return _OriginalInvoiceNumValidationFlag; }
                set
                {
                    if (_OriginalInvoiceNumValidationFlag == value)
                        return;
                    _OriginalInvoiceNumValidationFlag = value;
                    OnPropertyChanged("OriginalInvoiceNumValidationFlag");
                }
            }

            /// <summary>
            /// Same tick-only comparison as InvoiceDate, so a value differing only in DateTimeKind
            /// is not stored.
            /// </summary>
            public DateTime? OriginalInvoiceDate
            {
                get { return _OriginalInvoiceDate; }
                set
                {
                    if (Nullable.Equals(_OriginalInvoiceDate, value))
                        return;
                    _OriginalInvoiceDate = value;
                    OnPropertyChanged("OriginalInvoiceDate");
                }
            }

            /// <summary>
            /// Not persisted; it starts at 0 on every loaded row.
            /// </summary>
            [NotMapped]
            public int OriginalInvoiceDateValidationFlag
            {
                get { return _OriginalInvoiceDateValidationFlag; }
                set
                {
                    if (_OriginalInvoiceDateValidationFlag == value)
                        return;
                    _OriginalInvoiceDateValidationFlag = value;
                    OnPropertyChanged("OriginalInvoiceDateValidationFlag");
                }
            }

            /// <summary>
            /// Current invoice number, compared ordinally like OriginalInvoiceNum.
            /// </summary>
            public string InvoiceNum
            {
                get { return _InvoiceNum; }
                set
                {
                    if (string.Equals(_InvoiceNum, value, StringComparison.Ordinal))
                        return;
                    _InvoiceNum = value;
                    OnPropertyChanged("InvoiceNum");
                }
            }

            /// <summary>
            /// Check result for InvoiceNum, held only in memory.
            /// </summary>
            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get { return _InvoiceNumValidationFlag; }
                set
                {
                    if (_InvoiceNumValidationFlag == value)
                        return;
                    _InvoiceNumValidationFlag = value;
                    OnPropertyChanged("InvoiceNumValidationFlag");
                }
            }

            /// <summary>
            /// A change of Kind with identical ticks is ignored here as well.
            /// </summary>
            public DateTime? InvoiceDate
            {
                get { return _InvoiceDate; }
                set
                {
                    if (Nullable.Equals(_InvoiceDate, value))
                        return;
                    _InvoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// NotMapped like the other flags.
            /// </summary>
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return _InvoiceDateValidationFlag; }
                set
                {
                    if (_InvoiceDateValidationFlag == value)
                        return;
                    _InvoiceDateValidationFlag = value;
                    OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }

            /// <summary>
            /// As in B2CLInv, DefaultValue does not set the field, so a new row starts with null.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get { return _InvoiceValue; }
                set
                {
                    if (Nullable.Equals(_InvoiceValue, value))
                        return;
                    _InvoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }

            /// <summary>
            /// In-memory flag for the invoice value check.
            /// </summary>
            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get { return _InvoiceValueValidationFlag; }
                set
                {
                    if (_InvoiceValueValidationFlag == value)
                        return;
                    _InvoiceValueValidationFlag = value;
                    OnPropertyChanged("InvoiceValueValidationFlag");
                }
            }

            /// <summary>
            /// Place-of-supply text for the amended row, stored as given.
            /// </summary>
            public string POS
            {
                get { return _POS; }
                set
                {
                    if (string.Equals(_POS, value, StringComparison.Ordinal))
                        return;
                    _POS = value;
                    OnPropertyChanged("POS");
                }
            }

            /// <summary>
            /// In-memory flag for the place-of-supply check, raised under its own name like every
            /// other flag.
            /// </summary>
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
        }

        #endregion
    }
}
