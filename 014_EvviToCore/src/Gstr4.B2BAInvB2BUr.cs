/*
 * Defines row classes nested in Gstr4 for GSTR-4 invoice data: per-invoice tax amounts with error
 * fields, amended B2B invoice rows mapped to the FormGSTR4B2BAInv table, and unregistered-supplier
 * rows mapped to FormGstr4B2BUR. Every shown property setter follows one pattern: it compares the
 * new value with the stored one, returns early when they are equal, and otherwise stores the value
 * and raises PropertyChanged with the property's name, so bound views refresh only on real
 * changes. Many data values are paired with a validation flag marked NotMapped, which holds
 * in-memory validation state and stays out of the table mapping. Each class marks its event
 * subscribers NonSerialized, so serializers that honor that attribute skip the listeners.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace EvviTo.Core
{
    #region Form GSTR-4 Main Table
    /// <summary>
    /// Define Gstr4 Invoice Schema Properties.
    /// Table Name: FormGstr4 For Main Table.
    /// Table Name: FormGSTR4B2BUR For B2BUR Invoice.
    /// Table Name: FormGSTR4B2BAUR For B2BAUR Invoice.
    /// Table Name: FormGSTR4B2BInv For B2BInvoice.
    /// Implements : Inotify interface method for UI xml binding
    /// </summary>
    public partial class Gstr4 : INotifyPropertyChanged
    {
        #region B2B Invoice Properties

        /// <summary>
        /// Returns GSTR-4 B2B Invoice Schema Properties.
        /// </summary>
        public partial class B2BInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Amount fields start as null and flag fields start as 0. The DefaultValue(0)
            /// attributes on the properties are only metadata and do not initialize these fields,
            /// so an amount reads null until a value is assigned.
            /// </summary>
            private double? _iGSTAmt;
            /// <summary>
            /// Validation state for IGSTAmt lives in its own field, so it can change and notify on
            /// its own without touching the amount.
            /// </summary>
            private int _iGSTAmtValidationFlag;
            private double? _cGSTAmt;
            private int _cGSTAmtValidationFlag;
            private double? _sGSTAmt;
            private int _sGSTAmtValidationFlag;
            private double? _invCessAmt;
            private int _invCessAmtValidationFlag;
            /// <summary>
            /// Unlike the four tax amounts above, TotalAmount has no companion validation flag.
            /// </summary>
            private double? _totalAmount;
            /// <summary>
            /// ErrorMessage and ErrorCode compare with ordinal string equality. Assigning an
            /// identical string, or null over null, raises no event.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;
            /// <summary>
            /// Explicit backing delegate for the custom event accessors on PropertyChanged.
            /// OnPropertyChanged invokes this field. NonSerialized keeps subscribed handlers out of
            /// serialized state.
            /// </summary>
            [System.NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            #region Properties
            /// <summary>
            /// System.Nullable.Equals treats two nulls as equal and compares set values directly.
            /// Setting null over null, or 5.0 over 5.0, returns early with no event, while setting
            /// 0 over null counts as a change and raises IGSTAmt.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public double? IGSTAmt { get => _iGSTAmt; set { if (System.Nullable.Equals(_iGSTAmt, value)) return; _iGSTAmt = value; OnPropertyChanged("IGSTAmt"); } }
            /// <summary>
            /// NotMapped excludes this flag from the database mapping, so it is never persisted and
            /// only travels with the in-memory object.
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag { get => _iGSTAmtValidationFlag; set { if (_iGSTAmtValidationFlag == value) return; _iGSTAmtValidationFlag = value; OnPropertyChanged("IGSTAmtValidationFlag"); } }
            /// <summary>
            /// Same equality-guarded setter as IGSTAmt. An unchanged CGST amount raises nothing.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public double? CGSTAmt { get => _cGSTAmt; set { if (System.Nullable.Equals(_cGSTAmt, value)) return; _cGSTAmt = value; OnPropertyChanged("CGSTAmt"); } }
            [NotMapped]
            public int CGSTAmtValidationFlag { get => _cGSTAmtValidationFlag; set { if (_cGSTAmtValidationFlag == value) return; _cGSTAmtValidationFlag = value; OnPropertyChanged("CGSTAmtValidationFlag"); } }
            /// <summary>
            /// Same guarded pattern for SGSTAmt. Its flag below is likewise NotMapped and in-memory
            /// only.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public double? SGSTAmt { get => _sGSTAmt; set { if (System.Nullable.Equals(_sGSTAmt, value)) return; _sGSTAmt = value; OnPropertyChanged("SGSTAmt"); } }
            [NotMapped]
            public int SGSTAmtValidationFlag { get => _sGSTAmtValidationFlag; set { if (_sGSTAmtValidationFlag == value) return; _sGSTAmtValidationFlag = value; OnPropertyChanged("SGSTAmtValidationFlag"); } }
            /// <summary>
            /// Cess amount uses the same null-aware comparison, so null and 0 are distinct values
            /// here.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public double? InvCessAmt { get => _invCessAmt; set { if (System.Nullable.Equals(_invCessAmt, value)) return; _invCessAmt = value; OnPropertyChanged("InvCessAmt"); } }
            [NotMapped]
            public int InvCessAmtValidationFlag { get => _invCessAmtValidationFlag; set { if (_invCessAmtValidationFlag == value) return; _invCessAmtValidationFlag = value; OnPropertyChanged("InvCessAmtValidationFlag"); } }
            [System.ComponentModel.DefaultValue(0)]
            public double? TotalAmount { get => _totalAmount; set { if (System.Nullable.Equals(_totalAmount, value)) return; _totalAmount = value; OnPropertyChanged("TotalAmount"); } }
            /// <summary>
            /// Ordinal comparison is case-sensitive: changing "abc" to "ABC" counts as a change and
            /// raises ErrorMessage.
            /// </summary>
            public string ErrorMessage { get => _errorMessage; set { if (string.Equals(_errorMessage, value, System.StringComparison.Ordinal)) return; _errorMessage = value; OnPropertyChanged("ErrorMessage"); } }
            public string ErrorCode { get => _errorCode; set { if (string.Equals(_errorCode, value, System.StringComparison.Ordinal)) return; _errorCode = value; OnPropertyChanged("ErrorCode"); } }
            #endregion
            #region Default Methods
            /// <summary>
            /// Represents field values are changed or not.It default raise the field is changed in the class.
            /// </summary>
            /// <param name="propertyName">property Name</param>
            /// <example>
            /// This method has no examples.
            /// </example>
            public virtual void OnPropertyChanged(string propertyName) { _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
            /// <summary>
            /// The add and remove accessors combine handlers into _propertyChanged. Because
            /// OnPropertyChanged reads that same field, a handler added here is called on every
            /// raised change until it is removed.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
            #endregion
        }
        #endregion

        #region B2BA Invoice Properties

        /// <summary>
        /// Table maps this class to FormGSTR4B2BAInv. Unlike its sibling classes, it is not
        /// declared partial.
        /// </summary>
        [Table("FormGSTR4B2BAInv")]
        public class B2BAInv : INotifyPropertyChanged
        {
            #region Properties
            /// <summary>
            /// Id is the primary key through [Key]. It reads 0 until a value is assigned.
            /// </summary>
            private int _Id = 0;
            [Key]
            public int Id { get => _Id; set { if (_Id == value) return; _Id = value; OnPropertyChanged("Id"); } }
            /// <summary>
            /// Gstr4Id is a plain int column. No navigation property or ForeignKey attribute here
            /// ties it to a Gstr4 row.
            /// </summary>
            private int _Gstr4Id = 0; public int Gstr4Id { get => _Gstr4Id; set { if (_Gstr4Id == value) return; _Gstr4Id = value; OnPropertyChanged("Gstr4Id"); } }
            /// <summary>
            /// Persisted string with no validation flag. Its setter compares ordinally like the
            /// other strings.
            /// </summary>
            private string _ctlUploadFlag = null; public string ctlUploadFlag { get => _ctlUploadFlag; set { if (string.Equals(_ctlUploadFlag, value, System.StringComparison.Ordinal)) return; _ctlUploadFlag = value; OnPropertyChanged("ctlUploadFlag"); } }
            /// <summary>
            /// CTIN and its int flag are declared together. Only CTIN is mapped, because the flag
            /// property carries NotMapped.
            /// </summary>
            private string _CTIN = null; private int _CTINValidationFlag = 0;
            public string CTIN { get => _CTIN; set { if (string.Equals(_CTIN, value, System.StringComparison.Ordinal)) return; _CTIN = value; OnPropertyChanged("CTIN"); } }
            [NotMapped]
            public int CTINValidationFlag { get => _CTINValidationFlag; set { if (_CTINValidationFlag == value) return; _CTINValidationFlag = value; OnPropertyChanged("CTINValidationFlag"); } }
            /// <summary>
            /// Unlike the other validation flags, ActionFlagValidationFlag is a string. Its setter
            /// therefore uses ordinal string comparison, and it starts as null rather than 0.
            /// </summary>
            private string _ActionFlag = null; private string _ActionFlagValidationFlag = null;
            public string ActionFlag { get => _ActionFlag; set { if (string.Equals(_ActionFlag, value, System.StringComparison.Ordinal)) return; _ActionFlag = value; OnPropertyChanged("ActionFlag"); } }
            [NotMapped]
            public string ActionFlagValidationFlag { get => _ActionFlagValidationFlag; set { if (string.Equals(_ActionFlagValidationFlag, value, System.StringComparison.Ordinal)) return; _ActionFlagValidationFlag = value; OnPropertyChanged("ActionFlagValidationFlag"); } }
            /// <summary>
            /// CheckSum is stored and notified as given. Nothing in this class computes or checks
            /// it.
            /// </summary>
            private string _CheckSum = null;
            public string CheckSum { get => _CheckSum; set { if (string.Equals(_CheckSum, value, System.StringComparison.Ordinal)) return; _CheckSum = value; OnPropertyChanged("CheckSum"); } }
            /// <summary>
            /// OriginalInvoiceNum and OriginalInvoiceDate hold the invoice being amended, alongside
            /// InvoiceNum and InvoiceDate further down.
            /// </summary>
            private string _OriginalInvoiceNum = null; private int _OriginalInvoiceNumValidationFlag = 0;
            public string OriginalInvoiceNum { get => _OriginalInvoiceNum; set { if (string.Equals(_OriginalInvoiceNum, value, System.StringComparison.Ordinal)) return; _OriginalInvoiceNum = value; OnPropertyChanged("OriginalInvoiceNum"); } }
            [NotMapped]
            public int OriginalInvoiceNumValidationFlag { get => _OriginalInvoiceNumValidationFlag; set { if (_OriginalInvoiceNumValidationFlag == value) return; _OriginalInvoiceNumValidationFlag = value; OnPropertyChanged("OriginalInvoiceNumValidationFlag"); } }
            /// <summary>
            /// Nullable.Equals on DateTime compares ticks only, so assigning the same instant with
            /// a different DateTimeKind returns early and raises no event.
            /// </summary>
            private System.DateTime? _OriginalInvoiceDate = null; private int _OriginalInvoiceDateValidationFlag = 0;
            public System.DateTime? OriginalInvoiceDate { get => _OriginalInvoiceDate; set { if (System.Nullable.Equals(_OriginalInvoiceDate, value)) return; _OriginalInvoiceDate = value; OnPropertyChanged("OriginalInvoiceDate"); } }
            [NotMapped]
            public int OriginalInvoiceDateValidationFlag { get => _OriginalInvoiceDateValidationFlag; set { if (_OriginalInvoiceDateValidationFlag == value) return; _OriginalInvoiceDateValidationFlag = value; OnPropertyChanged("OriginalInvoiceDateValidationFlag"); } }
            private string _InvoiceNum = null; private int _InvoiceNumValidationFlag = 0;
            public string InvoiceNum { get => _InvoiceNum; set { if (string.Equals(_InvoiceNum, value, System.StringComparison.Ordinal)) return; _InvoiceNum = value; OnPropertyChanged("InvoiceNum"); } }
            [NotMapped]
            public int InvoiceNumValidationFlag { get => _InvoiceNumValidationFlag; set { if (_InvoiceNumValidationFlag == value) return; _InvoiceNumValidationFlag = value; OnPropertyChanged("InvoiceNumValidationFlag"); } }
            /// <summary>
            /// Same tick-based date comparison as OriginalInvoiceDate. Its paired flag is not
            /// persisted.
            /// </summary>
            private System.DateTime? _InvoiceDate = null; private int _InvoiceDateValidationFlag = 0;
            public System.DateTime? InvoiceDate { get => _InvoiceDate; set { if (System.Nullable.Equals(_InvoiceDate, value)) return; _InvoiceDate = value; OnPropertyChanged("InvoiceDate"); } }
            [NotMapped]
            public int InvoiceDateValidationFlag { get => _InvoiceDateValidationFlag; set { if (_InvoiceDateValidationFlag == value) return; _InvoiceDateValidationFlag = value; OnPropertyChanged("InvoiceDateValidationFlag"); } }
            /// <summary>
            /// InvoiceValue starts null despite DefaultValue(0), so code reading it must handle
            /// null.
            /// </summary>
            private double? _InvoiceValue = null; private int _InvoiceValueValidationFlag = 0;
            [System.ComponentModel.DefaultValue(0)]
            public double? InvoiceValue { get => _InvoiceValue; set { if (System.Nullable.Equals(_InvoiceValue, value)) return; _InvoiceValue = value; OnPropertyChanged("InvoiceValue"); } }
            [NotMapped]
            public int InvoiceValueValidationFlag { get => _InvoiceValueValidationFlag; set { if (_InvoiceValueValidationFlag == value) return; _InvoiceValueValidationFlag = value; OnPropertyChanged("InvoiceValueValidationFlag"); } }
            /// <summary>
            /// POS is a string column checked by ordinal equality. Its flag is in-memory only.
            /// </summary>
            private string _POS = null; private int _POSValidationFlag = 0;
            public string POS { get => _POS; set { if (string.Equals(_POS, value, System.StringComparison.Ordinal)) return; _POS = value; OnPropertyChanged("POS"); } }
            [NotMapped]
            public int POSValidationFlag { get => _POSValidationFlag; set { if (_POSValidationFlag == value) return; _POSValidationFlag = value; OnPropertyChanged("POSValidationFlag"); } }
            /// <summary>
            /// ReverseCharge is stored as a string, not a bool, and is compared ordinally like
            /// other text.
            /// </summary>
            private string _ReverseCharge = null; private int _ReverseChargeValidationFlag = 0;
            public string ReverseCharge { get => _ReverseCharge; set { if (string.Equals(_ReverseCharge, value, System.StringComparison.Ordinal)) return; _ReverseCharge = value; OnPropertyChanged("ReverseCharge"); } }
            [NotMapped]
            public int ReverseChargeValidationFlag { get => _ReverseChargeValidationFlag; set { if (_ReverseChargeValidationFlag == value) return; _ReverseChargeValidationFlag = value; OnPropertyChanged("ReverseChargeValidationFlag"); } }
            /// <summary>
            /// InvoiceType is kept as a string with its own NotMapped validation flag.
            /// </summary>
            private string _InvoiceType = null; private int _InvoiceTypeValidationFlag = 0;
            public string InvoiceType { get => _InvoiceType; set { if (string.Equals(_InvoiceType, value, System.StringComparison.Ordinal)) return; _InvoiceType = value; OnPropertyChanged("InvoiceType"); } }
            [NotMapped]
            public int InvoiceTypeValidationFlag { get => _InvoiceTypeValidationFlag; set { if (_InvoiceTypeValidationFlag == value) return; _InvoiceTypeValidationFlag = value; OnPropertyChanged("InvoiceTypeValidationFlag"); } }
            /// <summary>
            /// LineNo is a non-nullable int, so it cannot express an absent value. 0 is both its
            /// starting value and its DefaultValue.
            /// </summary>
            private int _LineNo = 0;
            [System.ComponentModel.DefaultValue(0)]
            public int LineNo { get => _LineNo; set { if (_LineNo == value) return; _LineNo = value; OnPropertyChanged("LineNo"); } }
            /// <summary>
            /// TaxableValue is a nullable double. Null and 0 compare as different values in its
            /// setter.
            /// </summary>
            private double? _TaxableValue = null; private int _TaxableValueValidationFlag = 0;
            [System.ComponentModel.DefaultValue(0)]
            public double? TaxableValue { get => _TaxableValue; set { if (System.Nullable.Equals(_TaxableValue, value)) return; _TaxableValue = value; OnPropertyChanged("TaxableValue"); } }
            [NotMapped]
            public int TaxableValueValidationFlag { get => _TaxableValueValidationFlag; set { if (_TaxableValueValidationFlag == value) return; _TaxableValueValidationFlag = value; OnPropertyChanged("TaxableValueValidationFlag"); } }
            /// <summary>
            /// Rate follows the same nullable pattern, and its flag is excluded from mapping.
            /// </summary>
            private double? _Rate = null; private int _RateValidationFlag = 0;
            [System.ComponentModel.DefaultValue(0)]
            public double? Rate { get => _Rate; set { if (System.Nullable.Equals(_Rate, value)) return; _Rate = value; OnPropertyChanged("Rate"); } }
            [NotMapped]
            public int RateValidationFlag { get => _RateValidationFlag; set { if (_RateValidationFlag == value) return; _RateValidationFlag = value; OnPropertyChanged("RateValidationFlag"); } }
            /// <summary>
            /// IGSTAmt through InvCessAmt repeat the B2BInv tax fields, but here each backing field
            /// and its flag are initialized inline to null and 0.
            /// </summary>
            private double? _IGSTAmt = null; private int _IGSTAmtValidationFlag = 0;
            [System.ComponentModel.DefaultValue(0)]
            public double? IGSTAmt { get => _IGSTAmt; set { if (System.Nullable.Equals(_IGSTAmt, value)) return; _IGSTAmt = value; OnPropertyChanged("IGSTAmt"); } }
            [NotMapped]
            public int IGSTAmtValidationFlag { get => _IGSTAmtValidationFlag; set { if (_IGSTAmtValidationFlag == value) return; _IGSTAmtValidationFlag = value; OnPropertyChanged("IGSTAmtValidationFlag"); } }
            private double? _CGSTAmt = null; private int _CGSTAmtValidationFlag = 0;
            [System.ComponentModel.DefaultValue(0)]
            public double? CGSTAmt { get => _CGSTAmt; set { if (System.Nullable.Equals(_CGSTAmt, value)) return; _CGSTAmt = value; OnPropertyChanged("CGSTAmt"); } }
            [NotMapped]
            public int CGSTAmtValidationFlag { get => _CGSTAmtValidationFlag; set { if (_CGSTAmtValidationFlag == value) return; _CGSTAmtValidationFlag = value; OnPropertyChanged("CGSTAmtValidationFlag"); } }
            /// <summary>
            /// SGSTAmt uses the same null-aware guarded setter as the other amounts.
            /// </summary>
            private double? _SGSTAmt = null; private int _SGSTAmtValidationFlag = 0;
            [System.ComponentModel.DefaultValue(0)]
            public double? SGSTAmt { get => _SGSTAmt; set { if (System.Nullable.Equals(_SGSTAmt, value)) return; _SGSTAmt = value; OnPropertyChanged("SGSTAmt"); } }
            [NotMapped]
            public int SGSTAmtValidationFlag { get => _SGSTAmtValidationFlag; set { if (_SGSTAmtValidationFlag == value) return; _SGSTAmtValidationFlag = value; OnPropertyChanged("SGSTAmtValidationFlag"); } }
            /// <summary>
            /// Cess amount with its unpersisted validation flag.
            /// </summary>
            private double? _InvCessAmt = null; private int _InvCessAmtValidationFlag = 0;
            [System.ComponentModel.DefaultValue(0)]
            public double? InvCessAmt { get => _InvCessAmt; set { if (System.Nullable.Equals(_InvCessAmt, value)) return; _InvCessAmt = value; OnPropertyChanged("InvCessAmt"); } }
            [NotMapped]
            public int InvCessAmtValidationFlag { get => _InvCessAmtValidationFlag; set { if (_InvCessAmtValidationFlag == value) return; _InvCessAmtValidationFlag = value; OnPropertyChanged("InvCessAmtValidationFlag"); } }
            /// <summary>
            /// TotalAmount has no validation flag, matching the B2BInv layout.
            /// </summary>
            private double? _TotalAmount = null;
            [System.ComponentModel.DefaultValue(0)]
            public double? TotalAmount { get => _TotalAmount; set { if (System.Nullable.Equals(_TotalAmount, value)) return; _TotalAmount = value; OnPropertyChanged("TotalAmount"); } }
            /// <summary>
            /// ErrorMessage and ErrorCode are mapped string properties. Nothing here marks them
            /// NotMapped, so they are stored with the row.
            /// </summary>
            private string _ErrorMessage = null;
            public string ErrorMessage { get => _ErrorMessage; set { if (string.Equals(_ErrorMessage, value, System.StringComparison.Ordinal)) return; _ErrorMessage = value; OnPropertyChanged("ErrorMessage"); } }
            private string _ErrorCode = null;
            public string ErrorCode { get => _ErrorCode; set { if (string.Equals(_ErrorCode, value, System.StringComparison.Ordinal)) return; _ErrorCode = value; OnPropertyChanged("ErrorCode"); } }
            #endregion
            #region Default Methods
            /// <summary>
            /// Represents field values are changed or not.It default raise the field is changed in the class.
            /// </summary>
            /// <param name="propertyName">property Name</param>
            /// <example>
            /// This method has no examples.
            /// </example>
            public virtual void OnPropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
            /// <summary>
            /// The field: target applies NonSerialized to the delegate field behind this field-like
            /// event. This gives the same subscriber exclusion that B2BInv gets from its explicit
            /// _propertyChanged field.
            /// </summary>
            [field: System.NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;
            #endregion
        }
        #endregion

        #region B2BUr Invoice Properties

        [Table("FormGstr4B2BUR")]
        public partial class B2BUr : INotifyPropertyChanged
        {
            #region Properties
            /// <summary>
            /// Backing fields for an unregistered-supplier invoice row. Compared with B2BAInv,
            /// there is no CTIN or original-invoice data, and SupplyType appears in place of
            /// ReverseCharge and InvoiceType.
            /// </summary>
            private int _id;
            private int _gstr4Id;
            private string _ctlUploadFlag;
            private string _actionFlag;
            /// <summary>
            /// This class keeps its action-flag validation as an int, whereas B2BAInv uses a string
            /// for the same flag.
            /// </summary>
            private int _actionFlagValidationFlag;
            private string _checkSum;
            private string _invoiceNum;
            private int _invoiceNumValidationFlag;
            /// <summary>
            /// Nullable date. A setter using Nullable.Equals would compare it by ticks, as in
            /// B2BAInv.
            /// </summary>
            private System.DateTime? _invoiceDate;
            private int _invoiceDateValidationFlag;
            /// <summary>
            /// Invoice value and its validation flag both default to their type defaults: null and
            /// 0.
            /// </summary>
            private double? _invoiceValue;
            private int _invoiceValueValidationFlag;
            private string _pOS;
            private int _pOSValidationFlag;
            /// <summary>
            /// SupplyType is paired with its own validation flag, in the same way as POS above it.
            /// </summary>
            private string _supplyType;
            private int _supplyTypeValidationFlag;
            /// <summary>
            /// Unlike B2BAInv.LineNo, this line number is nullable, so null can mean no line number
            /// is set.
            /// </summary>
            private int? _lineNo;
            /// <summary>
            /// The taxable value, rate and the four tax amounts each have a nullable double and an
            /// int validation flag, mirroring B2BAInv.
            /// </summary>
            private double? _taxableValue;
            private int _taxableValueValidationFlag;
            private double? _rate;
            private int _rateValidationFlag;
            private double? _iGSTAmt;
            private int _iGSTAmtValidationFlag;
            private double? _cGSTAmt;
            private int _cGSTAmtValidationFlag;
            private double? _sGSTAmt;
            private int _sGSTAmtValidationFlag;
            private double? _invCessAmt;
            private int _invCessAmtValidationFlag;
            private double? wns;
            /// <summary>
            /// The error message and code strings start as null.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;
            /// <summary>
            /// Explicit event backing field marked NonSerialized, as in B2BInv, so handlers are not
            /// carried into serialized data.
            /// </summary>
            [System.NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// Id is the primary key. Its setter raises the Id change only when the new value
            /// differs from the stored one.
            /// </summary>
            [Key]
            public int Id { get => _id; set { if (_id == value) return; _id = value; OnPropertyChanged("Id"); } }
            #endregion
        }
#endregion
    }

    #endregion
}
