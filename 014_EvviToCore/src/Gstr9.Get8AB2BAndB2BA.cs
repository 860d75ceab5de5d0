using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.ComponentModel;

namespace EvviTo.Core
{
    public partial class Gstr9 : INotifyPropertyChanged
    {
        public partial class Get8ADetails : INotifyPropertyChanged
        {
            public partial class B2BInvoices : INotifyPropertyChanged
            {
                /// <summary>
                /// Every double? field here starts as null, which the code keeps distinct from
                /// zero. A record whose amounts were never assigned reads null, not 0.
                /// </summary>
                private double? _sgstAmount;
                /// <summary>
                /// Holds the raw text behind ItcEligible. Nothing restricts it to a fixed set of
                /// values.
                /// </summary>
                private string _itcEligible;
                private string _reasonForNonAccounting;
                private string _dateOfFilingGstr1Or5OfSupplier;
                /// <summary>
                /// Backs ErrorMessage, which is NotMapped, so this field is filled only by code
                /// running in the current session.
                /// </summary>
                private string _errorMessage;
                /// <summary>
                /// Backs Gstr2bPrd. Unlike FYAsPer2BPeriod, that property has no NotMapped
                /// attribute, even though the two fields are declared next to each other.
                /// </summary>
                private string _gstr2bPrd;
                private string _fYAsPer2BPeriod;
                /// <summary>
                /// The four ActualITC fields follow the order Igst, Cgst, Sgst, Cess, the same
                /// order used by the ActualITC properties of B2BAInvoices.
                /// </summary>
                private double? _actualITCIgst;
                private double? _actualITCCgst;
                private double? _actualITCSgst;
                private double? _actualITCCess;
                /// <summary>
                /// The event's add and remove accessors write to this delegate, and
                /// OnPropertyChanged reads it. NonSerialized keeps subscribers out of
                /// formatter-based serialization, so after deserialization this field is null and
                /// setters raise nothing until handlers subscribe again.
                /// </summary>
                [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
                /// <summary>
                /// Backs IgstAmount. Like its neighbours, it stays null until a setter stores a
                /// value.
                /// </summary>
                private double? _igstAmount;
                private double? _cgstAmount;
                /// <summary>
                /// Setters in this class follow one rule. Skip equal values, store the new value,
                /// then raise PropertyChanged under the property's exact name, which binding code
                /// matches as a string.
                /// </summary>
                public string InvoiceType
                {
                    // Returns the stored text unchanged, with no trimming or case folding, so
                    // callers comparing types must match case themselves.
                    get
                    { 
                        return  _invoiceType;
                    }
                    set
                    {
                        // The comparison is ordinal and case-sensitive. null and "" are different
                        // values, so switching between them raises the event.
                        if ( String.Equals(_invoiceType, value))
                        {
                            // An equal value neither writes the field nor raises the event, so
                            // repeated assignments from a binding loop end here.
                            return;
                        }
                    
						// The field is written before the event. If a handler throws, the new
						// value is already kept and the exception reaches the caller of the
						// setter.
						_invoiceType = value;
                    
						// Handlers run synchronously on the setter's thread and finish before the
						// setter returns.
						OnPropertyChanged("InvoiceType");
                    }
                }
                
                /// <summary>
                /// DefaultValue(0) does not initialise _igstAmount. The property reads null until it is
                /// set.
                /// </summary>
                [DefaultValue(0)]
                public double? IgstAmount
                {
                    get
                    { 
                        // Returns null when unset. C# lifts arithmetic over nullables, so
                        // IgstAmount + CgstAmount with values 100 and null yields null, not 100.
                        return  _igstAmount;
                    }
                    set
                    {
                        // Nullable Equals handles a null field without throwing. null-to-null and
                        // NaN-to-NaN count as no change.
                        if ( _igstAmount.Equals(value))
                        {
                            return;
                        }
                    
						// The double is stored exactly as given; no rounding to currency precision
						// happens here.
						_igstAmount = value;
                    
						OnPropertyChanged("IgstAmount");
                    }
                }
                
                /// <summary>
                /// Compared through double.Equals, so 0.0 and -0.0 count as equal: setting -0.0
                /// over 0.0 leaves the field untouched and raises nothing.
                /// </summary>
                [DefaultValue(0)]
                public double? CgstAmount
                {
                    get
                    { 
                        return  _cgstAmount;
                    }
                    set
                    {
                        // A null field never throws here, because Equals is called on the Nullable
                        // struct, not on a boxed value.
                        if ( _cgstAmount.Equals(value))
                        {
                            return;
                        }
                    
						_cgstAmount = value;
                    
						OnPropertyChanged("CgstAmount");
                    }
                }
                
                /// <summary>
                /// Same null-versus-zero rule as IgstAmount. An unset SGST reads null, and code
                /// that sums components must decide how to treat that.
                /// </summary>
                [DefaultValue(0)]
                public double? SgstAmount
                {
                    get
                    { 
                        return  _sgstAmount;
                    }
                    set
                    {
                        if ( _sgstAmount.Equals(value))
                        {
                            return;
                        }
                    
						_sgstAmount = value;
                    
						OnPropertyChanged("SgstAmount");
                    }
                }
                
                /// <summary>
                /// Here CessAmount is double?, while B2BAInvoices.CessAmount is a plain double.
                /// Casting this value directly throws InvalidOperationException when it is null, so
                /// copying it across needs a fallback such as ?? 0.
                /// </summary>
                [DefaultValue(0)]
                public double? CessAmount
                {
                    get
                    { 
                        return  _cessAmount;
                    }
                    set
                    {
                        if ( _cessAmount.Equals(value))
                        {
                            return;
                        }
                    
						_cessAmount = value;
                    
						OnPropertyChanged("CessAmount");
                    }
                }
                
                /// <summary>
                /// Taxable value can be null, zero or negative. The setter accepts all three and
                /// raises the event for each change between them.
                /// </summary>
                [DefaultValue(0)]
                public double? TaxableValue
                {
                    get
                    { 
                        return  _taxableValue;
                    }
                    set
                    {
                        if ( _taxableValue.Equals(value))
                        {
                            return;
                        }
                    
						_taxableValue = value;
                    
						OnPropertyChanged("TaxableValue");
                    }
                }
                
                /// <summary>
                /// This is stored as text, not a bool. Any value other than the exact previous
                /// string, including a change in case, raises the event.
                /// </summary>
                public string ItcEligible
                {
                    // Returns whatever text was stored. Code testing eligibility must compare
                    // strings, and case matters, because "Y" and "y" are different values.
                    get
                    { 
                        return  _itcEligible;
                    }
                    set
                    {
                        if ( String.Equals(_itcEligible, value))
                        {
                            return;
                        }
                    
						_itcEligible = value;
                    
						OnPropertyChanged("ItcEligible");
                    }
                }

                /// <summary>
                /// Free text with no length or content check. An empty string is stored and is a
                /// change from null.
                /// </summary>
                public string ReasonForNonAccounting
                {
                    get
                    { 
                        return  _reasonForNonAccounting;
                    }
                    set
                    {
                        if ( String.Equals(_reasonForNonAccounting, value))
                        {
                            return;
                        }
                    
						_reasonForNonAccounting = value;
                    
						OnPropertyChanged("ReasonForNonAccounting");
                    }
                }
                
                /// <summary>
                /// The filing date is kept as text, not DateTime, so no parsing happens.
                /// "01-04-2023" replaced by "2023-04-01" counts as a change even if both mean the
                /// same day.
                /// </summary>
                public string DateOfFilingGstr1Or5OfSupplier
                {
                    get
                    { 
                        return  _dateOfFilingGstr1Or5OfSupplier;
                    }
                    set
                    {
                        if ( String.Equals(_dateOfFilingGstr1Or5OfSupplier, value))
                        {
                            return;
                        }
                    
						_dateOfFilingGstr1Or5OfSupplier = value;
                    
						OnPropertyChanged("DateOfFilingGstr1Or5OfSupplier");
                    }
                }
                
                /// <summary>
                /// [NotMapped] keeps this off the table, so it is lost after a reload.
                /// </summary>
                [NotMapped]
                public string ErrorMessage
                {
                    // Getter returns null until some code sets an error. Nothing in this class
                    // clears it on its own.
                    get
                    { 
                        return  _errorMessage;
                    }
                    set
                    {
                        if ( String.Equals(_errorMessage, value))
                        {
                            return;
                        }
                    
						_errorMessage = value;
                    
						OnPropertyChanged("ErrorMessage");
                    }
                }
                
                /// <summary>
                /// Stored as plain text with no format check, so any period string is accepted.
                /// </summary>
                public string Gstr2bPrd
                {
                    get
                    { 
                        return  _gstr2bPrd;
                    }
                    set
                    {
                        if ( String.Equals(_gstr2bPrd, value))
                        {
                            return;
                        }
                    
						_gstr2bPrd = value;
                    
						OnPropertyChanged("Gstr2bPrd");
                    }
                }
                
                /// <summary>
                /// This property is held in memory only and is not persisted.
                /// </summary>
                [NotMapped]
                public string FYAsPer2BPeriod
                {
                    // The getter only returns what was last assigned in memory; the field is
                    // filled by no code in this class.
                    get
                    { 
                        return  _fYAsPer2BPeriod;
                    }
                    set
                    {
                        if ( String.Equals(_fYAsPer2BPeriod, value))
                        {
                            return;
                        }
                    
						_fYAsPer2BPeriod = value;
                    
						OnPropertyChanged("FYAsPer2BPeriod");
                    }
                }
                
                /// <summary>
                /// ActualITCIgst, ActualITCCgst, ActualITCSgst and ActualITCCess each use the same
                /// null-aware comparison and event rule as the invoice amounts above.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualITCIgst
                {
                    get
                    { 
                        return  _actualITCIgst;
                    }
                    set
                    {
                        if ( _actualITCIgst.Equals(value))
                        {
                            return;
                        }
                    
						_actualITCIgst = value;
                    
						OnPropertyChanged("ActualITCIgst");
                    }
                }
                
                /// <summary>
                /// An unset ITC component reads null, so summing the four ActualITC values gives
                /// null if any one of them is missing.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualITCCgst
                {
                    get
                    { 
                        return  _actualITCCgst;
                    }
                    set
                    {
                        if ( _actualITCCgst.Equals(value))
                        {
                            return;
                        }
                    
						_actualITCCgst = value;
                    
						OnPropertyChanged("ActualITCCgst");
                    }
                }
                
                /// <summary>
                /// Setting 0 over null is a change and raises the event; setting null over null is
                /// not.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualITCSgst
                {
                    get
                    { 
                        return  _actualITCSgst;
                    }
                    set
                    {
                        if ( _actualITCSgst.Equals(value))
                        {
                            return;
                        }
                    
						_actualITCSgst = value;
                    
						OnPropertyChanged("ActualITCSgst");
                    }
                }
                
                /// <summary>
                /// Cess here is double?, unlike the plain double CessAmount in B2BAInvoices.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualITCCess
                {
                    get
                    { 
                        return  _actualITCCess;
                    }
                    set
                    {
                        if ( _actualITCCess.Equals(value))
                        {
                            return;
                        }
                    
						_actualITCCess = value;
                    
						OnPropertyChanged("ActualITCCess");
                    }
                }
                
            
                #region INotifyPropertyChanged Implementation

                /// <summary>
                /// Subscriptions are routed to _propertyChanged, which is the delegate OnPropertyChanged reads.
                /// Adding or removing null leaves the list unchanged.
                /// </summary>
                public event PropertyChangedEventHandler PropertyChanged
                {
                    // += combines delegates. Subscribing the same handler twice makes it run twice
                    // per change, and each remove takes off only one copy.
                    add
                    {
                        _propertyChanged += value;
                    }
                    // Removing a handler that was never added leaves _propertyChanged as it was.
                    remove
                    {
                        _propertyChanged -= value;
                    }
                }

                /// <summary>
                /// Raises PropertyChanged with this record as the sender. It does nothing when no
                /// one is subscribed.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // Take a local copy so a subscriber that unsubscribes during the check cannot
                    // cause a null call.
                    PropertyChangedEventHandler handler = _propertyChanged;
                    // With no subscribers the method returns without allocating event arguments.
                    if (handler != null)
                    {
                        // A new PropertyChangedEventArgs is built per call. Handlers run in
                        // subscription order, and if one throws, the ones after it are not called.
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
                #endregion
            }
            
            [Table("FormGstr9Get8ADetailsB2BAInvoices")]
            public partial class B2BAInvoices : INotifyPropertyChanged
            {
                /// <summary>
                /// Backing fields for the mapped properties below. Each setter stores into its
                /// field before raising the event, so a handler that reads the property back sees
                /// the new value.
                /// </summary>
                int _Id;
                /// <summary>
                /// Plain int, so an unassigned value reads 0 rather than null.
                /// </summary>
                int _Gstr9Sec8ADetailId;
                /// <summary>
                /// Holds the supplier GSTIN exactly as set; no length or format check is applied in
                /// the setter.
                /// </summary>
                string _SupplierGstin;
                string _SupplierGstinTradeName;
                string _ReturnPeriod;
                string _OriginalInvoiceNo;
                /// <summary>
                /// Null until set. The setter treats null and a date as different values.
                /// </summary>
                DateTime? _OriginalInvoiceDate;
                string _InvoiceNo;
                DateTime? _InvoiceDate;
                /// <summary>
                /// Null until set, like the other double? amount fields of this class.
                /// </summary>
                double? _InvoiceValue;
                string _PlaceOfSupply;
                string _ReverseCharge;
                string _InvoiceType;
                /// <summary>
                /// The IGST, CGST and SGST fields are nullable, like those in B2BInvoices; only
                /// _CessAmount differs.
                /// </summary>
                double? _IgstAmount;
                double? _CgstAmount;
                double? _SgstAmount;
                /// <summary>
                /// This one field is a plain double, not double?. CessAmount can never be null, and
                /// a new record starts at 0.
                /// </summary>
                double _CessAmount;
                /// <summary>
                /// Nullable like the component amounts, so a missing taxable value stays
                /// distinguishable from zero.
                /// </summary>
                double? _TaxableValue;
                string _ItcEligible;
                string _ReasonForNonAccounting;
                string _DateOfFilingGstr1Or5OfSupplier;
                string _ErrorMessage;
                string _Gstr2bPrd;
                string _FYAsPer2BPeriod;
                /// <summary>
                /// Backs ItcRedReq, kept as text with no fixed set of accepted values.
                /// </summary>
                string _ItcRedReq;
                double? _DeclIgst;
                double? _DeclSgst;
                double? _DeclCgst;
                double? _DeclCess;
                /// <summary>
                /// The ActualITC fields use the order Igst, Cgst, Sgst, Cess; the Decl fields above
                /// use Igst, Sgst, Cgst, Cess.
                /// </summary>
                double? _ActualITCIgst;
                double? _ActualITCCgst;
                double? _ActualITCSgst;
                double? _ActualITCCess;

                /// <summary>
                /// Primary key of the FormGstr9Get8ADetailsB2BAInvoices table.
                /// </summary>
                [Key]
                public int Id
                {
                    // Returns 0 for a record whose key has not been assigned.
                    get
                    { 
                        return  _Id;
                    }
                    set
                    {
                        // Integer ==. A new record with Id 0 receiving 0 raises nothing; receiving
                        // 5 stores 5 and raises "Id".
                        if ( _Id == value)
                        {
                            return;
                        }
                    
						_Id = value;
                    
						OnPropertyChanged("Id");
                    }
                }
                
                /// <summary>
                /// [Required] on a non-nullable int always passes validation, because an unset
                /// value is 0 rather than null.
                /// </summary>
                [Required]
                public int Gstr9Sec8ADetailId
                {
                    // Reads 0 until assigned.
                    get
                    { 
                        return  _Gstr9Sec8ADetailId;
                    }
                    set
                    {
                        // Same integer comparison as Id, so reassigning the current value is
                        // silent.
                        if ( _Gstr9Sec8ADetailId == value)
                        {
                            return;
                        }
                    
						_Gstr9Sec8ADetailId = value;
                    
						OnPropertyChanged("Gstr9Sec8ADetailId");
                    }
                }
                
                /// <summary>
                /// Text setter with an ordinal comparison; surrounding spaces are kept and make a
                /// different value.
                /// </summary>
                public string SupplierGstin
                {
                    get
                    { 
                        return  _SupplierGstin;
                    }
                    set
                    {
                        // String.Equals here is ordinal and case-sensitive. A change in case, or
                        // from null to "", counts as a change and raises the event.
                        if ( String.Equals(_SupplierGstin, value))
                        {
                            return;
                        }
                    
						_SupplierGstin = value;
                    
						OnPropertyChanged("SupplierGstin");
                    }
                }
                
                /// <summary>
                /// [NotMapped] keeps this property out of the table. The value exists only in
                /// memory and is empty again after the record is reloaded.
                /// </summary>
                [NotMapped]
                public string SupplierGstinTradeName
                {
                    // Returns the in-memory name only; nothing in this class fills it from
                    // SupplierGstin.
                    get
                    { 
                        return  _SupplierGstinTradeName;
                    }
                    set
                    {
                        if ( String.Equals(_SupplierGstinTradeName, value))
                        {
                            return;
                        }
                    
						_SupplierGstinTradeName = value;
                    
						OnPropertyChanged("SupplierGstinTradeName");
                    }
                }
                
                /// <summary>
                /// Stored as given text, with no check that it names a valid period.
                /// </summary>
                public string ReturnPeriod
                {
                    get
                    { 
                        return  _ReturnPeriod;
                    }
                    set
                    {
                        if ( String.Equals(_ReturnPeriod, value))
                        {
                            return;
                        }
                    
						_ReturnPeriod = value;
                    
						OnPropertyChanged("ReturnPeriod");
                    }
                }

                /// <summary>
                /// Text field; an empty string and null are different values here, and switching
                /// between them raises the event.
                /// </summary>
                public string OriginalInvoiceNo
                {
                    get
                    {
                        return _OriginalInvoiceNo;
                    }
                    set
                    {
                        if (String.Equals(_OriginalInvoiceNo, value))
                        {
                            return;
                        }

                        _OriginalInvoiceNo = value;

                        OnPropertyChanged("OriginalInvoiceNo");
                    }
                }
                
                /// <summary>
                /// DateTime.Equals compares ticks and ignores Kind. A Utc value with the same ticks
                /// as the stored Local value counts as equal, so the stored Kind is kept and no
                /// event is raised.
                /// </summary>
                public DateTime? OriginalInvoiceDate
                {
                    get
                    { 
                        return  _OriginalInvoiceDate;
                    }
                    set
                    {
                        // Nullable Equals treats two nulls as equal, so setting null again raises
                        // nothing. Going from null to a date, or the reverse, does raise the
                        // event.
                        if ( _OriginalInvoiceDate.Equals(value))
                        {
                            return;
                        }
                    
						_OriginalInvoiceDate = value;
                    
						OnPropertyChanged("OriginalInvoiceDate");
                    }
                }
                
                public string InvoiceNo
                {
                    get
                    { 
                        return  _InvoiceNo;
                    }
                    set
                    {
                        if ( String.Equals(_InvoiceNo, value))
                        {
                            return;
                        }
                    
						_InvoiceNo = value;
                    
						OnPropertyChanged("InvoiceNo");
                    }
                }
                
                /// <summary>
                /// Same tick-only comparison as OriginalInvoiceDate, so a change of DateTimeKind
                /// alone is not seen as a change.
                /// </summary>
                public DateTime? InvoiceDate
                {
                    get
                    { 
                        return  _InvoiceDate;
                    }
                    set
                    {
                        // When both sides hold dates, only the ticks are compared, down to
                        // 100-nanosecond resolution; a date that differs only in time of day is a
                        // change.
                        if ( _InvoiceDate.Equals(value))
                        {
                            return;
                        }
                    
						_InvoiceDate = value;
                    
						OnPropertyChanged("InvoiceDate");
                    }
                }
                
                /// <summary>
                /// DefaultValue(0) is metadata only. It does not set the field, so the property
                /// reads null until a value is assigned.
                /// </summary>
                [DefaultValue(0)]
                public double? InvoiceValue
                {
                    // Returns null until assigned; there is no fallback to 0 here.
                    get
                    { 
                        return  _InvoiceValue;
                    }
                    set
                    {
                        // Nullable<double>.Equals uses double.Equals, so setting NaN over NaN is
                        // treated as no change. Setting 0 over null is a change.
                        if ( _InvoiceValue.Equals(value))
                        {
                            return;
                        }
                    
						_InvoiceValue = value;
                    
						OnPropertyChanged("InvoiceValue");
                    }
                }
                
                /// <summary>
                /// Stored as plain text, so "07" and "7" are different values and each switch
                /// raises the event.
                /// </summary>
                public string PlaceOfSupply
                {
                    get
                    { 
                        return  _PlaceOfSupply;
                    }
                    set
                    {
                        if ( String.Equals(_PlaceOfSupply, value))
                        {
                            return;
                        }
                    
						_PlaceOfSupply = value;
                    
						OnPropertyChanged("PlaceOfSupply");
                    }
                }
                
                /// <summary>
                /// Held as a string, not a bool. Any flag values are whatever callers store,
                /// compared case-sensitively.
                /// </summary>
                public string ReverseCharge
                {
                    get
                    { 
                        return  _ReverseCharge;
                    }
                    set
                    {
                        if ( String.Equals(_ReverseCharge, value))
                        {
                            return;
                        }
                    
						_ReverseCharge = value;
                    
						OnPropertyChanged("ReverseCharge");
                    }
                }
                
                /// <summary>
                /// Same ordinal text comparison as the B2BInvoices InvoiceType, so both records
                /// treat case the same way.
                /// </summary>
                public string InvoiceType
                {
                    get
                    { 
                        return  _InvoiceType;
                    }
                    set
                    {
                        if ( String.Equals(_InvoiceType, value))
                        {
                            return;
                        }
                    
						_InvoiceType = value;
                    
						OnPropertyChanged("InvoiceType");
                    }
                }
                
                /// <summary>
                /// Nullable like in B2BInvoices, so values can be copied between the two types'
                /// IGST properties without conversion.
                /// </summary>
                [DefaultValue(0)]
                public double? IgstAmount
                {
                    get
                    { 
                        return  _IgstAmount;
                    }
                    set
                    {
                        if ( _IgstAmount.Equals(value))
                        {
                            return;
                        }
                    
						_IgstAmount = value;
                    
						OnPropertyChanged("IgstAmount");
                    }
                }
                
                /// <summary>
                /// Setting -0.0 over 0.0 counts as equal under double.Equals and raises nothing.
                /// </summary>
                [DefaultValue(0)]
                public double? CgstAmount
                {
                    get
                    { 
                        return  _CgstAmount;
                    }
                    set
                    {
                        if ( _CgstAmount.Equals(value))
                        {
                            return;
                        }
                    
						_CgstAmount = value;
                    
						OnPropertyChanged("CgstAmount");
                    }
                }
                
                /// <summary>
                /// An unset SGST reads null, which differs from the CessAmount below.
                /// </summary>
                [DefaultValue(0)]
                public double? SgstAmount
                {
                    get
                    { 
                        return  _SgstAmount;
                    }
                    set
                    {
                        if ( _SgstAmount.Equals(value))
                        {
                            return;
                        }
                    
						_SgstAmount = value;
                    
						OnPropertyChanged("SgstAmount");
                    }
                }
                
                /// <summary>
                /// Unlike the other amounts, this is non-nullable and starts at 0, not null.
                /// </summary>
                [DefaultValue(0)]
                public double CessAmount
                {
                    // Never returns null. A record created without a cess value reads 0, so a
                    // missing value and a real zero look the same here.
                    get
                    { 
                        return  _CessAmount;
                    }
                    set
                    {
                        // This uses == rather than Equals. Because NaN == NaN is false, assigning
                        // NaN again raises the event every time, while the double? setters stay
                        // silent for the same input.
                        if ( _CessAmount == value)
                        {
                            // Reached when == is true, which includes -0.0 against 0.0 but never
                            // NaN against NaN.
                            return;
                        }
                    
						// A NaN assigned over a NaN reaches this line, so the field is rewritten
						// and "CessAmount" is raised again.
						_CessAmount = value;
                    
						OnPropertyChanged("CessAmount");
                    }
                }
                
                /// <summary>
                /// Nullable, so taxable value keeps a null state that CessAmount cannot have.
                /// </summary>
                [DefaultValue(0)]
                public double? TaxableValue
                {
                    get
                    { 
                        return  _TaxableValue;
                    }
                    set
                    {
                        if ( _TaxableValue.Equals(value))
                        {
                            return;
                        }
                    
						_TaxableValue = value;
                    
						OnPropertyChanged("TaxableValue");
                    }
                }
                
                /// <summary>
                /// Text comparison is case-sensitive, so "Yes" over "yes" raises the event.
                /// </summary>
                public string ItcEligible
                {
                    get
                    { 
                        return  _ItcEligible;
                    }
                    set
                    {
                        if ( String.Equals(_ItcEligible, value))
                        {
                            return;
                        }
                    
						_ItcEligible = value;
                    
						OnPropertyChanged("ItcEligible");
                    }
                }

                /// <summary>
                /// Free text; nothing in the setter trims or limits it.
                /// </summary>
                public string ReasonForNonAccounting
                {
                    get
                    { 
                        return  _ReasonForNonAccounting;
                    }
                    set
                    {
                        if ( String.Equals(_ReasonForNonAccounting, value))
                        {
                            return;
                        }
                    
						_ReasonForNonAccounting = value;
                    
						OnPropertyChanged("ReasonForNonAccounting");
                    }
                }
                
                /// <summary>
                /// Kept as a string, as in B2BInvoices, so no date parsing or validation happens on
                /// assignment.
                /// </summary>
                public string DateOfFilingGstr1Or5OfSupplier
                {
                    get
                    { 
                        return  _DateOfFilingGstr1Or5OfSupplier;
                    }
                    set
                    {
                        if ( String.Equals(_DateOfFilingGstr1Or5OfSupplier, value))
                        {
                            return;
                        }
                    
						_DateOfFilingGstr1Or5OfSupplier = value;
                    
						OnPropertyChanged("DateOfFilingGstr1Or5OfSupplier");
                    }
                }
                
                /// <summary>
                /// The error text is kept out of the table, so it has to be rebuilt after each
                /// load.
                /// </summary>
                [NotMapped]
                public string ErrorMessage
                {
                    // Returns null until some code assigns an error message.
                    get
                    { 
                        return  _ErrorMessage;
                    }
                    set
                    {
                        if ( String.Equals(_ErrorMessage, value))
                        {
                            return;
                        }
                    
						_ErrorMessage = value;
                    
						OnPropertyChanged("ErrorMessage");
                    }
                }
                
                /// <summary>
                /// Plain text with no format check, so any period string is stored.
                /// </summary>
                public string Gstr2bPrd
                {
                    get
                    { 
                        return  _Gstr2bPrd;
                    }
                    set
                    {
                        if ( String.Equals(_Gstr2bPrd, value))
                        {
                            return;
                        }
                    
						_Gstr2bPrd = value;
                    
						OnPropertyChanged("Gstr2bPrd");
                    }
                }
                
                /// <summary>
                /// This value is held in memory only and is not stored. Anything that needs it must
                /// set it again after loading.
                /// </summary>
                [NotMapped]
                public string FYAsPer2BPeriod
                {
                    // Returns only what was assigned in memory during this session.
                    get
                    { 
                        return  _FYAsPer2BPeriod;
                    }
                    set
                    {
                        if ( String.Equals(_FYAsPer2BPeriod, value))
                        {
                            return;
                        }
                    
						_FYAsPer2BPeriod = value;
                    
						OnPropertyChanged("FYAsPer2BPeriod");
                    }
                }
                
                /// <summary>
                /// Text flag with no fixed set of values; the comparison is ordinal.
                /// </summary>
                public string ItcRedReq
                {
                    get
                    { 
                        return  _ItcRedReq;
                    }
                    set
                    {
                        if ( String.Equals(_ItcRedReq, value))
                        {
                            return;
                        }
                    
						_ItcRedReq = value;
                    
						OnPropertyChanged("ItcRedReq");
                    }
                }
                
                /// <summary>
                /// The Decl* amounts have no counterparts in B2BInvoices. The Decl* and ActualITC*
                /// groups list their components in different orders, so code that copies them by
                /// position would pair the wrong fields.
                /// </summary>
                [DefaultValue(0)]
                public double? DeclIgst
                {
                    // Null until set, so a declared amount that was never filled differs from a
                    // declared zero.
                    get
                    { 
                        return  _DeclIgst;
                    }
                    set
                    {
                        if ( _DeclIgst.Equals(value))
                        {
                            return;
                        }
                    
						_DeclIgst = value;
                    
						OnPropertyChanged("DeclIgst");
                    }
                }
                
                [DefaultValue(0)]
                public double? DeclSgst
                {
                    get
                    { 
                        return  _DeclSgst;
                    }
                    set
                    {
                        // Same nullable comparison as the other amounts: null over null is silent,
                        // 0 over null raises the event.
                        if ( _DeclSgst.Equals(value))
                        {
                            return;
                        }
                    
						_DeclSgst = value;
                    
						OnPropertyChanged("DeclSgst");
                    }
                }
                
                [DefaultValue(0)]
                public double? DeclCgst
                {
                    get
                    { 
                        return  _DeclCgst;
                    }
                    set
                    {
                        // Declared CGST is checked only against its own previous value. No code
                        // here compares it with CgstAmount or ActualITCCgst.
                        if ( _DeclCgst.Equals(value))
                        {
                            return;
                        }
                    
						_DeclCgst = value;
                    
						OnPropertyChanged("DeclCgst");
                    }
                }
                
                [DefaultValue(0)]
                public double? DeclCess
                {
                    get
                    { 
                        return  _DeclCess;
                    }
                    set
                    {
                        // Nullable cess, unlike CessAmount in this class, so a declared cess can
                        // stay null while CessAmount reads 0.
                        if ( _DeclCess.Equals(value))
                        {
                            return;
                        }
                    
						_DeclCess = value;
                    
						OnPropertyChanged("DeclCess");
                    }
                }
                
                /// <summary>
                /// The four ActualITC properties match the B2BInvoices ones in name and type, so
                /// they can be copied across one to one.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualITCIgst
                {
                    get
                    { 
                        return  _ActualITCIgst;
                    }
                    set
                    {
                        if ( _ActualITCIgst.Equals(value))
                        {
                            return;
                        }
                    
						_ActualITCIgst = value;
                    
						OnPropertyChanged("ActualITCIgst");
                    }
                }
                
                [DefaultValue(0)]
                public double? ActualITCCgst
                {
                    get
                    { 
                        return  _ActualITCCgst;
                    }
                    set
                    {
                        // Setting 0 over null counts as a change and raises the event.
                        if ( _ActualITCCgst.Equals(value))
                        {
                            return;
                        }
                    
						_ActualITCCgst = value;
                    
						OnPropertyChanged("ActualITCCgst");
                    }
                }
                
                [DefaultValue(0)]
                public double? ActualITCSgst
                {
                    get
                    { 
                        return  _ActualITCSgst;
                    }
                    set
                    {
                        if ( _ActualITCSgst.Equals(value))
                        {
                            return;
                        }
                    
						_ActualITCSgst = value;
                    
						OnPropertyChanged("ActualITCSgst");
                    }
                }
                
                [DefaultValue(0)]
                public double? ActualITCCess
                {
                    get
                    { 
                        return  _ActualITCCess;
                    }
                    set
                    {
                        // Declared as double?, unlike CessAmount in this class, so an actual ITC
                        // cess can remain null.
                        if ( _ActualITCCess.Equals(value))
                        {
                            return;
                        }
                    
						_ActualITCCess = value;
                    
						OnPropertyChanged("ActualITCCess");
                    }
                }
                
            
                #region INotifyPropertyChanged Implementation

                /// <summary>
                /// The backing delegate is kept out of serialization, so subscribers are not
                /// written out or restored along with the record.
                /// </summary>
                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// Virtual so a derived type can intercept or add to notifications. Each setter
                /// calls it only after its field has changed, and never for an equal value.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // Copy the delegate to a local first. If the last subscriber is removed
                    // between the null check and the call, the call still uses the copy and does
                    // not throw.
                    PropertyChangedEventHandler handler = PropertyChanged;
                    // This is a field-like event, so inside the class PropertyChanged reads the
                    // compiler-generated delegate field, whose add and remove the compiler makes
                    // thread-safe.
                    if (handler != null)
                    {
                        // The property name passed by the setter goes unchanged into the event
                        // arguments; subscribers filter on that string.
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
                #endregion
            }
        }
    }
}
