/*
 * Defines change-notifying data models for invoice rows, nested inside Gstr1: B2BInv and the
 * table-mapped B2BAInv. Each public property wraps a private field. Its setter returns early when
 * the new value equals the stored one; otherwise it stores the value and raises PropertyChanged
 * with the property's name, so a bound view refreshes only on real changes. Data-annotation
 * attributes decide persistence: [Table] and [Key] map B2BAInv to a table, while [NotMapped] keeps
 * validation flags, view state and looked-up trade names in memory only. No setter checks or
 * converts its input; every value is stored as given.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;

namespace EvviTo.Core
{
    public partial class Gstr1 : INotifyPropertyChanged
    {
        #region B2B  Table

        public partial class B2BInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for B2BInv's properties. The string fields and _irnGenDate start as
            /// null, and the int and byte fields start at zero, until a setter assigns them.
            /// </summary>
            private string _errorCode;
            private int _payLoadGeneratedFlag;
            private string _invoiceSourceType;
            private string _iRN;
            /// <summary>
            /// The IRN generation time is held as a nullable DateTime, but _autoDraftedDate below
            /// holds its date as plain text, so no parsing or format check applies to it here.
            /// </summary>
            private DateTime? _irnGenDate;
            private string _eInvoiceStatus;
            private string _autoDraftStatus;
            private string _autoDraftedDate;
            /// <summary>
            /// A byte holds only 0 to 255. Storing a wider integer here needs an explicit cast, and
            /// in an unchecked context that cast wraps, so (byte)256 becomes 0 and (byte)300
            /// becomes 44.
            /// </summary>
            private byte _reconcilationFlag;
            private string _flag;
            private string _viewMode;
            /// <summary>
            /// String == compares contents, not references. Assigning an equal string held in a
            /// different instance raises no event, and neither does assigning null when the field
            /// is already null.
            /// </summary>
            public string ErrorCode
            {
                get { return _errorCode; }
                set { if (_errorCode == value) return; _errorCode = value; OnPropertyChanged("ErrorCode"); }
            }
            /// <summary>
            /// Entity Framework ignores [NotMapped] properties. This value is never read from or
            /// written to the database, so each loaded entity starts with it at zero until code
            /// sets it.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return _payLoadGeneratedFlag; }
                set { if (_payLoadGeneratedFlag == value) return; _payLoadGeneratedFlag = value; OnPropertyChanged("PayLoadGeneratedFlag"); }
            }
            public string InvoiceSourceType
            {
                get { return _invoiceSourceType; }
                set { if (_invoiceSourceType == value) return; _invoiceSourceType = value; OnPropertyChanged("InvoiceSourceType"); }
            }
            public string IRN
            {
                get { return _iRN; }
                set { if (_iRN == value) return; _iRN = value; OnPropertyChanged("IRN"); }
            }
            /// <summary>
            /// For a nullable DateTime, == treats two nulls as equal and a null against a value as
            /// unequal. Clearing a set date raises an event, but clearing an already empty one does
            /// not.
            /// </summary>
            public DateTime? IrnGenDate
            {
                get { return _irnGenDate; }
                set { if (_irnGenDate == value) return; _irnGenDate = value; OnPropertyChanged("IrnGenDate"); }
            }
            public string EInvoiceStatus
            {
                get { return _eInvoiceStatus; }
                set { if (_eInvoiceStatus == value) return; _eInvoiceStatus = value; OnPropertyChanged("EInvoiceStatus"); }
            }
            public string AutoDraftStatus
            {
                get { return _autoDraftStatus; }
                set { if (_autoDraftStatus == value) return; _autoDraftStatus = value; OnPropertyChanged("AutoDraftStatus"); }
            }
            public string AutoDraftedDate
            {
                get { return _autoDraftedDate; }
                set { if (_autoDraftedDate == value) return; _autoDraftedDate = value; OnPropertyChanged("AutoDraftedDate"); }
            }
            /// <summary>
            /// This flag is in-memory only, like PayLoadGeneratedFlag. It is reset to zero on each
            /// load and never saved.
            /// </summary>
            [NotMapped]
            public byte ReconcilationFlag
            {
                get { return _reconcilationFlag; }
                set { if (_reconcilationFlag == value) return; _reconcilationFlag = value; OnPropertyChanged("ReconcilationFlag"); }
            }
            /// <summary>
            /// Flag and ViewMode are unmapped strings. They exist only while the object lives and
            /// are not stored with the row.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return _flag; }
                set { if (_flag == value) return; _flag = value; OnPropertyChanged("Flag"); }
            }
            [NotMapped]
            public string ViewMode
            {
                get { return _viewMode; }
                set { if (_viewMode == value) return; _viewMode = value; OnPropertyChanged("ViewMode"); }
            }

            /// <summary>
            /// The field: target puts NonSerialized on the compiler-generated delegate field behind
            /// the event. Binary serialization of an invoice therefore does not try to carry its
            /// subscribers, such as bound views, along with it.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Each setter calls this after writing its field, so a handler that reads the property
            /// back sees the new value. It is virtual, so a derived class can override how
            /// notifications are raised.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The delegate is copied to a local before the null check. If the last subscriber
                // detaches on another thread between the check and the call, the local copy still
                // holds the old delegate, and the call cannot hit a null reference.
                PropertyChangedEventHandler handler = PropertyChanged;

                if (handler != null)
                {
                    // The sender is this invoice, and each raise builds a new event-args object
                    // that carries only the property name. Listeners must read the current value
                    // from the object itself.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

        }



        #endregion

        #region B2BA  Table
        [Table("FormGSTR1B2BAInv")]
        public partial class B2BAInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for the primary key. It is zero until assigned or filled in from the
            /// database.
            /// </summary>
            private int _invid;
            /// <summary>
            /// [Key] marks InvId as the primary key of the FormGSTR1B2BAInv table that the
            /// class-level [Table] attribute names.
            /// </summary>
            [Key]
            public int InvId
            {
                get { return _invid; }
                set { if (_invid == value) return; _invid = value; OnPropertyChanged("InvId"); }
            }
            private int _gstr1id;
            /// <summary>
            /// A plain int can never be null, so [Required] is always satisfied here. A Gstr1Id of
            /// 0 passes validation just as any other number does.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get { return _gstr1id; }
                set { if (_gstr1id == value) return; _gstr1id = value; OnPropertyChanged("Gstr1Id"); }
            }
            private string _ctluploadflag;
            /// <summary>
            /// The string passed to OnPropertyChanged must match the property name exactly,
            /// including the lower-case "ctl". If the property is renamed without changing the
            /// literal, bindings on the new name silently stop refreshing.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return _ctluploadflag; }
                set { if (_ctluploadflag == value) return; _ctluploadflag = value; OnPropertyChanged("ctlUploadFlag"); }
            }
            private string _ctin;
            public string CTIN
            {
                get { return _ctin; }
                set { if (_ctin == value) return; _ctin = value; OnPropertyChanged("CTIN"); }
            }
            private int _ctinvalflag;
            /// <summary>
            /// From here on, most input fields are paired with an unmapped int ...ValidationFlag.
            /// The flag sits next to its field, starts at zero, is never persisted, and only
            /// notifies listeners like any other property.
            /// </summary>
            [NotMapped]
            public int CtinValidationFlag
            {
                get { return _ctinvalflag; }
                set { if (_ctinvalflag == value) return; _ctinvalflag = value; OnPropertyChanged("CtinValidationFlag"); }
            }
            private string _ctintradename;
            /// <summary>
            /// The trade name for the CTIN is unmapped. It is not saved with the row, so it is
            /// empty after every load until something fills it.
            /// </summary>
            [NotMapped]
            public string CTINTradeName
            {
                get { return _ctintradename; }
                set { if (_ctintradename == value) return; _ctintradename = value; OnPropertyChanged("CTINTradeName"); }
            }
            private string _counterpartyfilingstatus;
            public string CounterPartyFilingStatus
            {
                get { return _counterpartyfilingstatus; }
                set { if (_counterpartyfilingstatus == value) return; _counterpartyfilingstatus = value; OnPropertyChanged("CounterPartyFilingStatus"); }
            }
            private string _actionflag;
            public string ActionFlag
            {
                get { return _actionflag; }
                set { if (_actionflag == value) return; _actionflag = value; OnPropertyChanged("ActionFlag"); }
            }
            private string _checksum;
            public string CheckSum
            {
                get { return _checksum; }
                set { if (_checksum == value) return; _checksum = value; OnPropertyChanged("CheckSum"); }
            }
            private string _uploadedby;
            public string UploadedBy
            {
                get { return _uploadedby; }
                set { if (_uploadedby == value) return; _uploadedby = value; OnPropertyChanged("UploadedBy"); }
            }
            private string _invoicenum;
            public string InvoiceNum
            {
                get { return _invoicenum; }
                set { if (_invoicenum == value) return; _invoicenum = value; OnPropertyChanged("InvoiceNum"); }
            }
            private int _invoicenumvalidationflag;
            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get { return _invoicenumvalidationflag; }
                set { if (_invoicenumvalidationflag == value) return; _invoicenumvalidationflag = value; OnPropertyChanged("InvoiceNumValidationFlag"); }
            }
            private DateTime? _invoicedate;
            /// <summary>
            /// DisplayFormat controls only how the date is shown: two-digit day, two-digit month
            /// and four-digit year, separated by hyphens. It does not change how the value is
            /// stored or parsed, and by default it does not apply in edit mode.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? InvoiceDate
            {
                get { return _invoicedate; }
                set { if (_invoicedate == value) return; _invoicedate = value; OnPropertyChanged("InvoiceDate"); }
            }
            private int _invoicedatevalidationflag;
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return _invoicedatevalidationflag; }
                set { if (_invoicedatevalidationflag == value) return; _invoicedatevalidationflag = value; OnPropertyChanged("InvoiceDateValidationFlag"); }
            }
            private string _originalinvoicenum;
            public string OriginalInvoiceNum
            {
                get { return _originalinvoicenum; }
                set { if (_originalinvoicenum == value) return; _originalinvoicenum = value; OnPropertyChanged("OriginalInvoiceNum"); }
            }
            private int _originalinvoicenumvalidationflag;
            [NotMapped]
            public int OriginalInvoiceNumValidationFlag
            {
                get { return _originalinvoicenumvalidationflag; }
                set { if (_originalinvoicenumvalidationflag == value) return; _originalinvoicenumvalidationflag = value; OnPropertyChanged("OriginalInvoiceNumValidationFlag"); }
            }
            private DateTime? _originalinvoicedate;
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? OriginalInvoiceDate
            {
                get { return _originalinvoicedate; }
                set { if (_originalinvoicedate == value) return; _originalinvoicedate = value; OnPropertyChanged("OriginalInvoiceDate"); }
            }
            private int _originalinvoicedatevalidationflag;
            [NotMapped]
            public int OriginalInvoiceDateValidationFlag
            {
                get { return _originalinvoicedatevalidationflag; }
                set { if (_originalinvoicedatevalidationflag == value) return; _originalinvoicedatevalidationflag = value; OnPropertyChanged("OriginalInvoiceDateValidationFlag"); }
            }
            /// <summary>
            /// Amounts are binary doubles, so the setter's == compares exact values. A result such
            /// as 0.1 + 0.2 differs from 0.3 and counts as a change. NaN never equals itself, so
            /// assigning NaN again raises the event each time.
            /// </summary>
            private double? _invoicevalue;
            public double? InvoiceValue
            {
                get { return _invoicevalue; }
                set { if (_invoicevalue == value) return; _invoicevalue = value; OnPropertyChanged("InvoiceValue"); }
            }
            private int _invoicevaluevalidationflag;
            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get { return _invoicevaluevalidationflag; }
                set { if (_invoicevaluevalidationflag == value) return; _invoicevaluevalidationflag = value; OnPropertyChanged("InvoiceValueValidationFlag"); }
            }
            private string _pos;
            public string POS
            {
                get { return _pos; }
                set { if (_pos == value) return; _pos = value; OnPropertyChanged("POS"); }
            }
            private int _posvalidationflag;
            [NotMapped]
            public int POSValidationFlag
            {
                get { return _posvalidationflag; }
                set { if (_posvalidationflag == value) return; _posvalidationflag = value; OnPropertyChanged("POSValidationFlag"); }
            }
            private string _reversecharge;
            public string ReverseCharge
            {
                get { return _reversecharge; }
                set { if (_reversecharge == value) return; _reversecharge = value; OnPropertyChanged("ReverseCharge"); }
            }
            private int _reversechargevalidationflag;
            [NotMapped]
            public int ReverseChargeValidationFlag
            {
                get { return _reversechargevalidationflag; }
                set { if (_reversechargevalidationflag == value) return; _reversechargevalidationflag = value; OnPropertyChanged("ReverseChargeValidationFlag"); }
            }
            private string _ecomctin;
            public string EcomCTIN
            {
                get { return _ecomctin; }
                set { if (_ecomctin == value) return; _ecomctin = value; OnPropertyChanged("EcomCTIN"); }
            }
            private int _ecomctinvalidationflag;
            [NotMapped]
            public int EcomCTINValidationFlag
            {
                get { return _ecomctinvalidationflag; }
                set { if (_ecomctinvalidationflag == value) return; _ecomctinvalidationflag = value; OnPropertyChanged("EcomCTINValidationFlag"); }
            }
            private string _ecomctintradename;
            [NotMapped]
            public string EcomCTINTradeName
            {
                get { return _ecomctintradename; }
                set { if (_ecomctintradename == value) return; _ecomctintradename = value; OnPropertyChanged("EcomCTINTradeName"); }
            }
            private string _invoicetype;
            public string InvoiceType
            {
                get { return _invoicetype; }
                set { if (_invoicetype == value) return; _invoicetype = value; OnPropertyChanged("InvoiceType"); }
            }
            private int _invoicetypevalidationflag;
            [NotMapped]
            public int InvoiceTypeValidationFlag
            {
                get { return _invoicetypevalidationflag; }
                set { if (_invoicetypevalidationflag == value) return; _invoicetypevalidationflag = value; OnPropertyChanged("InvoiceTypeValidationFlag"); }
            }
            private double? _diffpercent;
            /// <summary>
            /// DefaultValue(0) is only metadata for designers and serializers. The backing field
            /// still starts as null, and nothing here copies the attribute's value into it.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercent
            {
                get { return _diffpercent; }
                set { if (_diffpercent == value) return; _diffpercent = value; OnPropertyChanged("DifferentialPercent"); }
            }
            private int _diffpercentvalidationflag;
            [NotMapped]
            public int DifferentialPercentValidationFlag
            {
                get { return _diffpercentvalidationflag; }
                set { if (_diffpercentvalidationflag == value) return; _diffpercentvalidationflag = value; OnPropertyChanged("DifferentialPercentValidationFlag"); }
            }
            private string _counterpartyflag;
            public string CounterPartyFlag
            {
                get { return _counterpartyflag; }
                set { if (_counterpartyflag == value) return; _counterpartyflag = value; OnPropertyChanged("CounterPartyFlag"); }
            }
            private string _originalperiod;
            public string OriginalPeriod
            {
                get { return _originalperiod; }
                set { if (_originalperiod == value) return; _originalperiod = value; OnPropertyChanged("OriginalPeriod"); }
            }
            /// <summary>
            /// The line number is nullable, so a row can exist without one. Moving from null to 0
            /// counts as a change and raises an event.
            /// </summary>
            private int? _lineno;
            public int? LineNo
            {
                get { return _lineno; }
                set { if (_lineno == value) return; _lineno = value; OnPropertyChanged("LineNo"); }
            }
            private int _linenovalidationflag;
            [NotMapped]
            public int LineNoValidationFlag
            {
                get { return _linenovalidationflag; }
                set { if (_linenovalidationflag == value) return; _linenovalidationflag = value; OnPropertyChanged("LineNoValidationFlag"); }
            }
            private double? _rate;
            /// <summary>
            /// Rate follows the same pattern: nullable, starting null despite DefaultValue(0), with
            /// an unmapped validation flag after it.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _rate; }
                set { if (_rate == value) return; _rate = value; OnPropertyChanged("Rate"); }
            }
            private int _ratevalidationflag;
            [NotMapped]
            public int RateValidationFlag
            {
                get { return _ratevalidationflag; }
                set { if (_ratevalidationflag == value) return; _ratevalidationflag = value; OnPropertyChanged("RateValidationFlag"); }
            }
            private double? _taxable;
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _taxable; }
                set { if (_taxable == value) return; _taxable = value; OnPropertyChanged("TaxableValue"); }
            }
            private int _taxablevalidationflag;
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return _taxablevalidationflag; }
                set { if (_taxablevalidationflag == value) return; _taxablevalidationflag = value; OnPropertyChanged("TaxableValueValidationFlag"); }
            }
            /// <summary>
            /// The IGST, CGST, SGST and cess amounts are independent fields. No setter here
            /// recalculates one from another or from TaxableValue and Rate.
            /// </summary>
            private double? _igst;
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _igst; }
                set { if (_igst == value) return; _igst = value; OnPropertyChanged("IGSTAmt"); }
            }
            private int _igstvalidationflag;
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return _igstvalidationflag; }
                set { if (_igstvalidationflag == value) return; _igstvalidationflag = value; OnPropertyChanged("IGSTAmtValidationFlag"); }
            }
            private double? _cgst;
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return _cgst; }
                set { if (_cgst == value) return; _cgst = value; OnPropertyChanged("CGSTAmt"); }
            }
            private int _cgstvalidationflag;
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return _cgstvalidationflag; }
                set { if (_cgstvalidationflag == value) return; _cgstvalidationflag = value; OnPropertyChanged("CGSTAmtValidationFlag"); }
            }
            private double? _sgst;
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _sgst; }
                set { if (_sgst == value) return; _sgst = value; OnPropertyChanged("SGSTAmt"); }
            }
            private int _sgstvalidationflag;
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return _sgstvalidationflag; }
                set { if (_sgstvalidationflag == value) return; _sgstvalidationflag = value; OnPropertyChanged("SGSTAmtValidationFlag"); }
            }
            private double? _invcess;
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _invcess; }
                set { if (_invcess == value) return; _invcess = value; OnPropertyChanged("InvCessAmt"); }
            }
            private int _invcessvalidationflag;
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return _invcessvalidationflag; }
                set { if (_invcessvalidationflag == value) return; _invcessvalidationflag = value; OnPropertyChanged("InvCessAmtValidationFlag"); }
            }
            /// <summary>
            /// TotalAmount has no paired validation flag, and this class does not derive it from
            /// TaxableValue and the tax amounts. It holds whatever value is assigned.
            /// </summary>
            private double? _totalamount;
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _totalamount; }
                set { if (_totalamount == value) return; _totalamount = value; OnPropertyChanged("TotalAmount"); }
            }
            /// <summary>
            /// Unlike the validation flags, ErrorMessage and ErrorCode have no [NotMapped]
            /// attribute. They are mapped columns, so their text is saved and reloaded with the
            /// row.
            /// </summary>
            private string _errormessage;
            public string ErrorMessage
            {
                get { return _errormessage; }
                set { if (_errormessage == value) return; _errormessage = value; OnPropertyChanged("ErrorMessage"); }
            }
            private string _errorcode;
            public string ErrorCode
            {
                get { return _errorcode; }
                set { if (_errorcode == value) return; _errorcode = value; OnPropertyChanged("ErrorCode"); }
            }
            private int _payLoadGeneratedFlag;
        }
        #endregion
    }


}
