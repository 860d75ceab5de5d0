/*
 * Holds two change-notifying records nested in Gstr1: an export-invoice amendment row, and an
 * HSN-wise summary row that Entity Framework maps to the table FormGSTR1HsnSummary. Every property
 * setter compares the incoming value with its backing field and returns when they match. Otherwise
 * it stores the value and calls OnPropertyChanged with the property's name, which passes that name
 * to the subscribed handlers. Many data values have an int ...ValidationFlag marked NotMapped, so
 * those flags live only in memory. No setter validates, converts or derives anything, so
 * properties can be set in any order; TaxAmount is the only computed member.
 */
#region Using
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
#endregion

// Gstr1 POCO Classes
namespace EvviTo.Core
{
    #region GSTR1
    
    public partial class Gstr1 : INotifyPropertyChanged
    {
        #region Export Invoice Amendment

        public partial class ExportInvAmedment : INotifyPropertyChanged
        {
            /// <summary>
            /// These are the backing fields of the export amendment row. The nullable numbers and
            /// dates start as null and the int flags start at 0, because no constructor or
            /// initializer here assigns them.
            /// </summary>
            private double? _invoiceValue;
            private int _invoiceValueValidationFlag;
            private string _shippingBillPortCode;
            private int _shippingBillPortCodeValidationFlag;
            private string _shippingBillNo;
            private int _shippingBillNoValidationFlag;
            private DateTime? _shippingBillDate;
            private int _shippingBillDateValidationFlag;
            private double? _differentialPercent;
            private int _differentialPercentValidationFlag;
            private double? _rate;
            private int _rateValidationFlag;
            private double? _taxableValue;
            private int _taxableValueValidationFlag;
            private double? _iGSTAmt;
            private int _iGSTAmtValidationFlag;
            private int _originalInvoiceDateValidationFlag;
            private double? _invCessAmt;
            private int _invCessAmtValidationFlag;
            private double? _totalAmount;
            private string _errorMessage;
            private string _errorCode;
            private int _payLoadGeneratedFlag;
            /// <summary>
            /// OnPropertyChanged and the event accessors both read and write this single delegate
            /// field. NonSerialized applies to fields, so the subscriber list is left out of
            /// field-based serialization of the row.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            private string _invoiceNo;
            private int _invoiceNoValidationFlag;
            private DateTime? _invoiceDate;
            private int _invoiceDateValidationFlag;
            /// <summary>
            /// NotMapped keeps this flag out of the database, so a row loaded by Entity Framework
            /// starts at 0. Assigning the current value raises nothing: 0 then 0 is silent, while 0
            /// then 2 raises one notification.
            /// </summary>
            [NotMapped]
            public int OriginalInvoiceDateValidationFlag
            {
                get { return _originalInvoiceDateValidationFlag; }
                set
                {
                    if (_originalInvoiceDateValidationFlag == value) return;
                    _originalInvoiceDateValidationFlag = value;
                    OnPropertyChanged(nameof(OriginalInvoiceDateValidationFlag));
                }
            }

            /// <summary>
            /// The static string.Equals compares ordinally and is case-sensitive, and it accepts
            /// nulls on either side. "a" replaced by "A" raises a notification, and so does
            /// swapping null for an empty string, because the two are not equal.
            /// </summary>
            public string InvoiceNo
            {
                get { return _invoiceNo; }
                set
                {
                    if (string.Equals(_invoiceNo, value)) return;
                    _invoiceNo = value;
                    OnPropertyChanged(nameof(InvoiceNo));
                }
            }

            /// <summary>
            /// The int is stored exactly as given. This class gives no meaning to particular
            /// values, and raising the event is the only effect of a change.
            /// </summary>
            [NotMapped]
            public int InvoiceNoValidationFlag
            {
                get { return _invoiceNoValidationFlag; }
                set
                {
                    if (_invoiceNoValidationFlag == value) return;
                    _invoiceNoValidationFlag = value;
                    OnPropertyChanged(nameof(InvoiceNoValidationFlag));
                }
            }

            /// <summary>
            /// Lifted == on DateTime? treats two nulls as equal and a null against any date as
            /// unequal. DateTime equality compares ticks only, so assigning the same instant with a
            /// different DateTimeKind raises no notification and leaves the old Kind in the field.
            /// </summary>
            public DateTime? InvoiceDate
            {
                get { return _invoiceDate; }
                set
                {
                    if (_invoiceDate == value) return;
                    _invoiceDate = value;
                    OnPropertyChanged(nameof(InvoiceDate));
                }
            }

            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return _invoiceDateValidationFlag; }
                set
                {
                    if (_invoiceDateValidationFlag == value) return;
                    _invoiceDateValidationFlag = value;
                    OnPropertyChanged(nameof(InvoiceDateValidationFlag));
                }
            }

            /// <summary>
            /// DefaultValue is metadata only and does not assign the field, so a new instance reads
            /// null here. Because null == 0 is false for double?, the first assignment of 0 still
            /// raises a notification.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get { return _invoiceValue; }
                set
                {
                    // For double?, NaN never equals itself, so assigning NaN again raises a
                    // notification every time. 0.0 and -0.0 compare equal, so switching between
                    // them is silent and the old sign stays in the field.
                    if (_invoiceValue == value) return;
                    _invoiceValue = value;
                    OnPropertyChanged(nameof(InvoiceValue));
                }
            }

            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get { return _invoiceValueValidationFlag; }
                set
                {
                    if (_invoiceValueValidationFlag == value) return;
                    _invoiceValueValidationFlag = value;
                    OnPropertyChanged(nameof(InvoiceValueValidationFlag));
                }
            }

            /// <summary>
            /// The port code is stored untrimmed and compared ordinally, so " X" and "X" count as
            /// different values and each change between them raises a notification.
            /// </summary>
            public string ShippingBillPortCode
            {
                get { return _shippingBillPortCode; }
                set
                {
                    if (string.Equals(_shippingBillPortCode, value)) return;
                    _shippingBillPortCode = value;
                    OnPropertyChanged(nameof(ShippingBillPortCode));
                }
            }

            [NotMapped]
            public int ShippingBillPortCodeValidationFlag
            {
                get { return _shippingBillPortCodeValidationFlag; }
                set
                {
                    if (_shippingBillPortCodeValidationFlag == value) return;
                    _shippingBillPortCodeValidationFlag = value;
                    OnPropertyChanged(nameof(ShippingBillPortCodeValidationFlag));
                }
            }

            public string ShippingBillNo
            {
                get { return _shippingBillNo; }
                set
                {
                    if (string.Equals(_shippingBillNo, value)) return;
                    _shippingBillNo = value;
                    OnPropertyChanged(nameof(ShippingBillNo));
                }
            }

            [NotMapped]
            public int ShippingBillNoValidationFlag
            {
                get { return _shippingBillNoValidationFlag; }
                set
                {
                    if (_shippingBillNoValidationFlag == value) return;
                    _shippingBillNoValidationFlag = value;
                    OnPropertyChanged(nameof(ShippingBillNoValidationFlag));
                }
            }

            /// <summary>
            /// The shipping bill date is held independently of InvoiceDate. No check here orders
            /// the two dates or relates them in any way.
            /// </summary>
            public DateTime? ShippingBillDate
            {
                get { return _shippingBillDate; }
                set
                {
                    if (_shippingBillDate == value) return;
                    _shippingBillDate = value;
                    OnPropertyChanged(nameof(ShippingBillDate));
                }
            }

            [NotMapped]
            public int ShippingBillDateValidationFlag
            {
                get { return _shippingBillDateValidationFlag; }
                set
                {
                    if (_shippingBillDateValidationFlag == value) return;
                    _shippingBillDateValidationFlag = value;
                    OnPropertyChanged(nameof(ShippingBillDateValidationFlag));
                }
            }

            /// <summary>
            /// Nothing here bounds the percentage, so 65 and 0.65 are both accepted as given.
            /// Interpreting the value is left to whatever reads it.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercent
            {
                get { return _differentialPercent; }
                set
                {
                    if (_differentialPercent == value) return;
                    _differentialPercent = value;
                    OnPropertyChanged(nameof(DifferentialPercent));
                }
            }

            [NotMapped]
            public int DifferentialPercentValidationFlag
            {
                get { return _differentialPercentValidationFlag; }
                set
                {
                    if (_differentialPercentValidationFlag == value) return;
                    _differentialPercentValidationFlag = value;
                    OnPropertyChanged(nameof(DifferentialPercentValidationFlag));
                }
            }

            /// <summary>
            /// Changing Rate does not recompute TaxableValue or IGSTAmt. Each amount keeps its own
            /// value until it is assigned directly.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _rate; }
                set
                {
                    if (_rate == value) return;
                    _rate = value;
                    OnPropertyChanged(nameof(Rate));
                }
            }

            [NotMapped]
            public int RateValidationFlag
            {
                get { return _rateValidationFlag; }
                set
                {
                    if (_rateValidationFlag == value) return;
                    _rateValidationFlag = value;
                    OnPropertyChanged(nameof(RateValidationFlag));
                }
            }

            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _taxableValue; }
                set
                {
                    if (_taxableValue == value) return;
                    _taxableValue = value;
                    OnPropertyChanged(nameof(TaxableValue));
                }
            }

            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return _taxableValueValidationFlag; }
                set
                {
                    if (_taxableValueValidationFlag == value) return;
                    _taxableValueValidationFlag = value;
                    OnPropertyChanged(nameof(TaxableValueValidationFlag));
                }
            }

            /// <summary>
            /// IGSTAmt is stored independently, so a rate of 18 with a taxable value of 1000 does
            /// not force 180 here.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _iGSTAmt; }
                set
                {
                    if (_iGSTAmt == value) return;
                    _iGSTAmt = value;
                    OnPropertyChanged(nameof(IGSTAmt));
                }
            }

            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return _iGSTAmtValidationFlag; }
                set
                {
                    if (_iGSTAmtValidationFlag == value) return;
                    _iGSTAmtValidationFlag = value;
                    OnPropertyChanged(nameof(IGSTAmtValidationFlag));
                }
            }

            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _invCessAmt; }
                set
                {
                    if (_invCessAmt == value) return;
                    _invCessAmt = value;
                    OnPropertyChanged(nameof(InvCessAmt));
                }
            }

            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return _invCessAmtValidationFlag; }
                set
                {
                    if (_invCessAmtValidationFlag == value) return;
                    _invCessAmtValidationFlag = value;
                    OnPropertyChanged(nameof(InvCessAmtValidationFlag));
                }
            }

            /// <summary>
            /// TotalAmount has no companion validation flag and is never recomputed. With
            /// TaxableValue 1000, IGSTAmt 180 and InvCessAmt 0 it keeps whatever was last assigned,
            /// whether that is 1180 or not.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _totalAmount; }
                set
                {
                    if (_totalAmount == value) return;
                    _totalAmount = value;
                    OnPropertyChanged(nameof(TotalAmount));
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode are set separately and each raises its own name. Clearing
            /// one leaves the other as it was.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    if (string.Equals(_errorMessage, value)) return;
                    _errorMessage = value;
                    OnPropertyChanged(nameof(ErrorMessage));
                }
            }

            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (string.Equals(_errorCode, value)) return;
                    _errorCode = value;
                    OnPropertyChanged(nameof(ErrorCode));
                }
            }

            /// <summary>
            /// PayLoadGeneratedFlag is NotMapped, so it exists only for the life of the instance. A
            /// row rebuilt from storage starts at 0.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return _payLoadGeneratedFlag; }
                set
                {
                    if (_payLoadGeneratedFlag == value) return;
                    _payLoadGeneratedFlag = value;
                    OnPropertyChanged(nameof(PayLoadGeneratedFlag));
                }
            }

            /// <summary>
            /// The explicit accessors combine and remove delegates on _propertyChanged. Subscribing
            /// the same handler twice makes it run twice per change, and each removal takes away
            /// one of those subscriptions.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }
            
            /// <summary>
            /// The delegate is copied to a local before the null check, so a handler removed
            /// between the check and the call cannot leave a null to invoke. The method is public
            /// and virtual and does not check the name, so any string passed in reaches the
            /// handlers unchanged.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var handler = this._propertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region HSN Summary

        /// <summary>
        /// The Table attribute maps this class to FormGSTR1HsnSummary. Entity Framework maps each
        /// public read-write property unless it is marked NotMapped.
        /// </summary>
        [Table("FormGSTR1HsnSummary")]
        public class HsnSummary : INotifyPropertyChanged
        {
            /// <summary>
            /// These are the backing fields of the summary row. Nullable numbers start as null and
            /// int flags and ids start at 0 until they are assigned.
            /// </summary>
            private int _hsnSumId;
            private int _gstr1Id;
            private string _ctlUploadFlag;
            private string _actionFlag;
            private int _actionFlagValidationFlag;
            private string _checkSum;
            private int? _sno;
            private int _snoValidationFlag;
            private string _hsnSac;
            private int _hsnSacValidationFlag;
            private string _description;
            private int _descriptionValidationFlag;
            private string _unitOfMeasure;
            private int _unitOfMeasureValidationFlag;
            private double? _quantity;
            private int _quantityValidationFlag;
            private double? _totalValue;
            private int _totalValueValidationFlag;
            private double? _rate;
            private int _rateValidationFlag;
            private double? _taxableValue;
            private int _taxableValueValidationFlag;
            private double? _igstamt;
            private double? _cgstamt;
            private double? _sgstamt;
            private double? _invCessAmt;
            private double? _totalAmount;
            private string _errorMessage;
            private string _errorCode;
            private int _payLoadGeneratedFlag;

            /// <summary>
            /// This is the single int Key. Under Code First conventions it is treated as
            /// store-generated, so a new row gets its value from the database when it is saved, and
            /// the setter raises a notification when that value arrives.
            /// </summary>
            [Key]
            public int HsnSumId
            {
                get { return _hsnSumId; }
                set
                {
                    if (_hsnSumId == value) return;
                    _hsnSumId = value;
                    OnPropertyChanged(nameof(HsnSumId));
                }
            }

            /// <summary>
            /// Required on a non-nullable int makes the column NOT NULL, but 0 still passes because
            /// an int always has a value. Gstr1Id holds the parent's id as a plain column, since
            /// this class declares no navigation property.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get { return _gstr1Id; }
                set
                {
                    if (_gstr1Id == value) return;
                    _gstr1Id = value;
                    OnPropertyChanged(nameof(Gstr1Id));
                }
            }

            /// <summary>
            /// ctlUploadFlag is a mapped string with no companion validation flag. It follows the
            /// same ordinal equality check as the other strings.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    if (string.Equals(_ctlUploadFlag, value)) return;
                    _ctlUploadFlag = value;
                    OnPropertyChanged(nameof(ctlUploadFlag));
                }
            }

            /// <summary>
            /// ActionFlag is stored as given and paired with ActionFlagValidationFlag. A change in
            /// case alone, such as "a" to "A", counts as a new value and raises a notification.
            /// </summary>
            public string ActionFlag
            {
                get { return _actionFlag; }
                set
                {
                    if (string.Equals(_actionFlag, value)) return;
                    _actionFlag = value;
                    OnPropertyChanged(nameof(ActionFlag));
                }
            }

            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get { return _actionFlagValidationFlag; }
                set
                {
                    if (_actionFlagValidationFlag == value) return;
                    _actionFlagValidationFlag = value;
                    OnPropertyChanged(nameof(ActionFlagValidationFlag));
                }
            }

            /// <summary>
            /// The checksum is stored as given and is not computed from the other fields. Editing
            /// any amount leaves CheckSum unchanged.
            /// </summary>
            public string CheckSum
            {
                get { return _checkSum; }
                set
                {
                    if (string.Equals(_checkSum, value)) return;
                    _checkSum = value;
                    OnPropertyChanged(nameof(CheckSum));
                }
            }
            
            /// <summary>
            /// SNo is an int? whose DefaultValue is metadata only, so it reads null until it is
            /// set. Setting it to 0 from null raises a notification.
            /// </summary>
            [DefaultValue(0)]
            public int? SNo
            {
                get { return _sno; }
                set
                {
                    if (_sno == value) return;
                    _sno = value;
                    OnPropertyChanged(nameof(SNo));
                }
            }

            [NotMapped]
            public int SNoValidationFlag
            {
                get { return _snoValidationFlag; }
                set
                {
                    if (_snoValidationFlag == value) return;
                    _snoValidationFlag = value;
                    OnPropertyChanged(nameof(SNoValidationFlag));
                }
            }

            /// <summary>
            /// Keeping HSN/SAC as a string preserves leading zeros. "0401" stays "0401" here,
            /// whereas a numeric type would turn it into 401.
            /// </summary>
            public string HsnSac
            {
                get { return _hsnSac; }
                set
                {
                    if (string.Equals(_hsnSac, value)) return;
                    _hsnSac = value;
                    OnPropertyChanged(nameof(HsnSac));
                }
            }

            [NotMapped]
            public int HsnSacValidationFlag
            {
                get { return _hsnSacValidationFlag; }
                set
                {
                    if (_hsnSacValidationFlag == value) return;
                    _hsnSacValidationFlag = value;
                    OnPropertyChanged(nameof(HsnSacValidationFlag));
                }
            }

            public string Description
            {
                get { return _description; }
                set
                {
                    if (string.Equals(_description, value)) return;
                    _description = value;
                    OnPropertyChanged(nameof(Description));
                }
            }

            [NotMapped]
            public int DescriptionValidationFlag
            {
                get { return _descriptionValidationFlag; }
                set
                {
                    if (_descriptionValidationFlag == value) return;
                    _descriptionValidationFlag = value;
                    OnPropertyChanged(nameof(DescriptionValidationFlag));
                }
            }
            
            /// <summary>
            /// Units are compared ordinally, so "NOS" and "nos" are treated as different values.
            /// </summary>
            public string UnitOfMeasure
            {
                get { return _unitOfMeasure; }
                set
                {
                    if (string.Equals(_unitOfMeasure, value)) return;
                    _unitOfMeasure = value;
                    OnPropertyChanged(nameof(UnitOfMeasure));
                }
            }

            [NotMapped]
            public int UnitOfMeasureValidationFlag
            {
                get { return _unitOfMeasureValidationFlag; }
                set
                {
                    if (_unitOfMeasureValidationFlag == value) return;
                    _unitOfMeasureValidationFlag = value;
                    OnPropertyChanged(nameof(UnitOfMeasureValidationFlag));
                }
            }

            /// <summary>
            /// Quantity is a double?, so fractional quantities such as 2.5 are accepted, and no
            /// sign check is made.
            /// </summary>
            [DefaultValue(0)]
            public double? Quantity
            {
                get { return _quantity; }
                set
                {
                    if (_quantity == value) return;
                    _quantity = value;
                    OnPropertyChanged(nameof(Quantity));
                }
            }

            [NotMapped]
            public int QuantityValidationFlag
            {
                get { return _quantityValidationFlag; }
                set
                {
                    if (_quantityValidationFlag == value) return;
                    _quantityValidationFlag = value;
                    OnPropertyChanged(nameof(QuantityValidationFlag));
                }
            }
            
            /// <summary>
            /// TotalValue is not derived from Quantity, Rate or the tax amounts. It keeps exactly
            /// what was assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalValue
            {
                get { return _totalValue; }
                set
                {
                    if (_totalValue == value) return;
                    _totalValue = value;
                    OnPropertyChanged(nameof(TotalValue));
                }
            }

            [NotMapped]
            public int TotalValueValidationFlag
            {
                get { return _totalValueValidationFlag; }
                set
                {
                    if (_totalValueValidationFlag == value) return;
                    _totalValueValidationFlag = value;
                    OnPropertyChanged(nameof(TotalValueValidationFlag));
                }
            }

            /// <summary>
            /// Rate is stored independently, so changing it leaves TaxableValue and all the tax
            /// amounts untouched.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _rate; }
                set
                {
                    if (_rate == value) return;
                    _rate = value;
                    OnPropertyChanged(nameof(Rate));
                }
            }

            [NotMapped]
            public int RateValidationFlag
            {
                get { return _rateValidationFlag; }
                set
                {
                    if (_rateValidationFlag == value) return;
                    _rateValidationFlag = value;
                    OnPropertyChanged(nameof(RateValidationFlag));
                }
            }
            
            /// <summary>
            /// TaxableValue follows the same nullable comparison, so assigning 0 over null raises a
            /// notification.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _taxableValue; }
                set
                {
                    if (_taxableValue == value) return;
                    _taxableValue = value;
                    OnPropertyChanged(nameof(TaxableValue));
                }
            }

            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return _taxableValueValidationFlag; }
                set
                {
                    if (_taxableValueValidationFlag == value) return;
                    _taxableValueValidationFlag = value;
                    OnPropertyChanged(nameof(TaxableValueValidationFlag));
                }
            }

            /// <summary>
            /// IGSTAmt has no validation flag. TaxAmount reads a null here as 0 rather than making
            /// the sum null.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _igstamt; }
                set
                {
                    if (_igstamt == value) return;
                    _igstamt = value;
                    OnPropertyChanged(nameof(IGSTAmt));
                }
            }

            /// <summary>
            /// The CGSTAmt, SGSTAmt and IGSTAmt setters raise only their own names, and nothing
            /// raises TaxAmount. A listener showing TaxAmount has to re-read it when it sees any of
            /// those three names.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return _cgstamt; }
                set
                {
                    if (_cgstamt == value) return;
                    _cgstamt = value;
                    OnPropertyChanged(nameof(CGSTAmt));
                }
            }

            /// <summary>
            /// TaxAmount worked through: with IGSTAmt null, CGSTAmt 9 and SGSTAmt 9 it reads 18,
            /// and with all three null it reads 0, never null.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _sgstamt; }
                set
                {
                    if (_sgstamt == value) return;
                    _sgstamt = value;
                    OnPropertyChanged(nameof(SGSTAmt));
                }
            }

            /// <summary>
            /// Cess is left out of TaxAmount. IGSTAmt 18 with InvCessAmt 2 gives a TaxAmount of 18,
            /// not 20.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _invCessAmt; }
                set
                {
                    if (_invCessAmt == value) return;
                    _invCessAmt = value;
                    OnPropertyChanged(nameof(InvCessAmt));
                }
            }

            /// <summary>
            /// TotalAmount is stored as given. Nothing in this class derives it from the other
            /// amounts, so it can disagree with them.
            /// </summary>
            /// <summary>
            /// IGST, CGST and SGST together (cess apart), as the HSN grids add them up; not stored.
            /// </summary>
            [NotMapped]
            public double? TaxAmount => (IGSTAmt ?? 0) + (CGSTAmt ?? 0) + (SGSTAmt ?? 0);

            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _totalAmount; }
                set
                {
                    if (_totalAmount == value) return;
                    _totalAmount = value;
                    OnPropertyChanged(nameof(TotalAmount));
                }
            }

            /// <summary>
            /// ErrorMessage is a mapped string, compared ordinally like the other strings. It is
            /// changed independently of ErrorCode.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    if (string.Equals(_errorMessage, value)) return;
                    _errorMessage = value;
                    OnPropertyChanged(nameof(ErrorMessage));
                }
            }

            /// <summary>
            /// Setting ErrorCode alone leaves ErrorMessage as it was, so the pair can go out of
            /// step.
            /// </summary>
            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (string.Equals(_errorCode, value)) return;
                    _errorCode = value;
                    OnPropertyChanged(nameof(ErrorCode));
                }
            }

            /// <summary>
            /// This flag is NotMapped, so its value is lost when the row is reloaded. A reloaded
            /// row starts at 0.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return _payLoadGeneratedFlag; }
                set
                {
                    if (_payLoadGeneratedFlag == value) return;
                    _payLoadGeneratedFlag = value;
                    OnPropertyChanged(nameof(PayLoadGeneratedFlag));
                }
            }
            
            /// <summary>
            /// The field: target applies NonSerialized to the delegate field that the compiler
            /// generates for this field-like event.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;
            
            /// <summary>
            /// This works the same way as the export row's method: it copies the event to a local
            /// once, checks it for null, and passes the name through unchecked.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var handler = this.PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
    #endregion
}
