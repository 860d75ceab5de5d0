/*
 * Defines change-notifying row types nested in Gstr4 for advance-tax entries and their amendments,
 * mapped to database tables through Entity Framework attributes. Every property setter follows one
 * pattern: compare the incoming value with the stored one, return early when they match, otherwise
 * store it and raise PropertyChanged with the property's name. Each stored value can have an int
 * companion ending in ValidationFlag, marked NotMapped so it is kept in memory but never written
 * to a column. The event accessors share a lock-free compare-and-swap loop over a private delegate
 * field, and OnPropertyChanged reads that same field to notify every subscriber.
 */
namespace EvviTo.Core
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;

    public partial class Gstr4 : INotifyPropertyChanged
    {
		public partial class TXOSA : INotifyPropertyChanged
		{
		    /// <summary>
		    /// Backing delegate for PropertyChanged; NonSerialized leaves subscribers out of binary
		    /// serialization, so a deserialized copy starts with no listeners.
		    /// </summary>
		    [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
			/// <summary>
			/// NotMapped keeps this in-memory flag out of the table schema, so changing it never
			/// alters a stored row.
			/// </summary>
			[NotMapped]
			public int OriginalRateValidationFlag
			{
			    get { return _OriginalRateValidationFlag; }
			    set
			    {
			        // The early return means subscribers hear only real changes; assigning the
			        // current value again raises nothing.
			        if (_OriginalRateValidationFlag == value)
			            return;

			        _OriginalRateValidationFlag = value;
			        OnPropertyChanged(nameof(OriginalRateValidationFlag));
			    }
			}

			
			/// <summary>
			/// DefaultValue is descriptive metadata only and does not initialize the property; a
			/// new instance still reads null here until a value is assigned.
			/// </summary>
			[DefaultValue(0)]
			public double? Rate
			{
			    get { return _Rate; }
			    set
			    {
			        // Nullable.Equals treats two nulls as equal and null against any number as
			        // different, so setting null on a null Rate raises nothing while 0 after null
			        // raises once. It compares with double.Equals, so NaN then NaN counts as no
			        // change, and so does 0.0 then -0.0.
			        if (Nullable.Equals(_Rate, value))
			            return;

			        _Rate = value;
			        OnPropertyChanged(nameof(Rate));
			    }
			}

			
			[NotMapped]
			public int RateValidationFlag
			{
			    get { return _RateValidationFlag; }
			    set
			    {
			        if (_RateValidationFlag == value)
			            return;

			        _RateValidationFlag = value;
			        OnPropertyChanged(nameof(RateValidationFlag));
			    }
			}

			
			[DefaultValue(0)]
			public double? Turnover
			{
			    get { return _Turnover; }
			    set
			    {
			        if (Nullable.Equals(_Turnover, value))
			            return;

			        _Turnover = value;
			        OnPropertyChanged(nameof(Turnover));
			    }
			}

			
			[DefaultValue(0)]
			public double? CGSTAmt
			{
			    get { return _CGSTAmt; }
			    set
			    {
			        if (Nullable.Equals(_CGSTAmt, value))
			            return;

			        _CGSTAmt = value;
			        OnPropertyChanged(nameof(CGSTAmt));
			    }
			}

			
			[NotMapped]
			public int CGSTAmtValidationFlag
			{
			    get { return _CGSTAmtValidationFlag; }
			    set
			    {
			        if (_CGSTAmtValidationFlag == value)
			            return;

			        _CGSTAmtValidationFlag = value;
			        OnPropertyChanged(nameof(CGSTAmtValidationFlag));
			    }
			}

			
			[DefaultValue(0)]
			public double? SGSTAmt
			{
			    get { return _SGSTAmt; }
			    set
			    {
			        if (Nullable.Equals(_SGSTAmt, value))
			            return;

			        _SGSTAmt = value;
			        OnPropertyChanged(nameof(SGSTAmt));
			    }
			}

			
			[NotMapped]
			public int SGSTAmtValidationFlag
			{
			    get { return _SGSTAmtValidationFlag; }
			    set
			    {
			        if (_SGSTAmtValidationFlag == value)
			            return;

			        _SGSTAmtValidationFlag = value;
			        OnPropertyChanged(nameof(SGSTAmtValidationFlag));
			    }
			}

			
			[DefaultValue(0)]
			public double? TotalAmount
			{
			    get { return _TotalAmount; }
			    set
			    {
			        if (Nullable.Equals(_TotalAmount, value))
			            return;

			        _TotalAmount = value;
			        OnPropertyChanged(nameof(TotalAmount));
			    }
			}

			
			public string ErrorMessage
			{
			    get { return _ErrorMessage; }
			    set
			    {
			        // Ordinal comparison is exact and case-sensitive: "e1" replacing "E1" raises a
			        // change, and so does "" replacing null, since an empty string and null are
			        // different values.
			        if (string.Equals(_ErrorMessage, value, StringComparison.Ordinal))
			            return;

			        _ErrorMessage = value;
			        OnPropertyChanged(nameof(ErrorMessage));
			    }
			}

			
			public string ErrorCode
			{
			    get { return _ErrorCode; }
			    set
			    {
			        if (string.Equals(_ErrorCode, value, StringComparison.Ordinal))
			            return;

			        _ErrorCode = value;
			        OnPropertyChanged(nameof(ErrorCode));
			    }
			}

			
			/// <summary>
			/// Custom accessors replace the default event field so that subscribing and
			/// unsubscribing from several threads cannot lose a handler.
			/// </summary>
			public event PropertyChangedEventHandler PropertyChanged
			{
			    add
			    {
			        // Take a snapshot of the current invocation list; s is refreshed by each
			        // failed attempt so the retry builds on the newest list.
			        PropertyChangedEventHandler d, s = _propertyChanged;
			        do
			        {
			            d = s;
			            var p = (PropertyChangedEventHandler)Delegate.Combine(d, value);
			            // CompareExchange installs the combined list only if the field still holds
			            // the snapshot d, and returns what was actually there. If another thread
			            // swapped it meanwhile, s differs from d and the loop retries. The object
			            // cast makes the test a reference comparison instead of delegate equality.
			            s = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, p, d);
			        } while ((object)s != d);
			    }
			    remove
			    {
			        // Removal follows the same retry loop as add; removing a handler that was
			        // never added leaves the list unchanged and the first exchange succeeds.
			        PropertyChangedEventHandler d, s = _propertyChanged;
			        do
			        {
			            d = s;
			            // Delegate.Remove drops only the last matching occurrence, so a handler
			            // added twice needs two removals, and removing the last handler leaves
			            // null.
			            var p = (PropertyChangedEventHandler)Delegate.Remove(d, value);
			            s = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, p, d);
			        } while ((object)s != d);
			    }
			}

			
			/// <summary>
			/// Virtual so a derived type can add behaviour around notification; every setter in
			/// this class routes through here after storing its new value.
			/// </summary>
			public virtual void OnPropertyChanged(string propertyName)
			{
			    // Copying the field to a local first means a concurrent removal that sets it to
			    // null cannot cause a null dereference between the check and the call.
			    var event1 = _propertyChanged;
			    // With no subscribers the null-conditional call does nothing; otherwise handlers
			    // run synchronously on the setter's thread, with this instance as sender.
			    event1?.Invoke(this, new PropertyChangedEventArgs(propertyName));

			}
		}

		
		/// <summary>
		/// Table maps this class to the named table, so each instance is one advance-tax row.
		/// </summary>
		[Table("FormGstr4AdvTaxPaid")]
		public class AdvTaxPaid : INotifyPropertyChanged
		{
		    /// <summary>
		    /// Backing fields for the properties below; the int flags default to 0 and the nullable
		    /// numbers to null until set.
		    /// </summary>
		    private int _id;
		    private int _gstr4Id;
			private string _ctlUploadFlag;
			private string _actionFlag;
		    private int _actionFlagValidationFlag;
		    private string _checkSum;
			private string _pos;
		    private int _posValidationFlag;
			private string _supplyType;
		    private int _supplyTypeValidationFlag;
		    private int? _lineNo;
		    private double? _rate;
		    private int _rateValidationFlag;
		    private double? _advanceReceivedAmt;
		    private int _advanceReceivedAmtValidationFlag;
		    private double? _igstAmt;
		    private int _igstAmtValidationFlag;
		    private double? _cgstAmt;
		    private int _cgstAmtValidationFlag;
		    private double? _sgstAmt;
		    private int _sgstAmtValidationFlag;
		    private double? _invCessAmt;
		    private int _invCessAmtValidationFlag;
		    private double? _totalAmount;
			private string _errorMessage;
			private string _errorCode;

			/// <summary>
			/// The field: target applies NonSerialized to the backing field, keeping event
			/// subscribers out of serialized copies of the row.
			/// </summary>
			[field: NonSerialized]
			private PropertyChangedEventHandler _propertyChanged;

			

			/// <summary>
			/// Key marks Id as the primary key, so Entity Framework uses it to tell rows apart; two
			/// instances with the same Id map to the same row.
			/// </summary>
			[Key]
			public int Id
			{
			    get { return _id; }
			    set
			    {
			        if (_id == value)
			            return;

			        _id = value;
			        OnPropertyChanged(nameof(Id));
			    }
			}

			
			/// <summary>
			/// Plain int column; as a non-nullable int it reads 0 until assigned, and setting 0 on
			/// a fresh instance raises no notification.
			/// </summary>
			public int Gstr4Id
			{
			    get { return _gstr4Id; }
			    set
			    {
			        if (_gstr4Id == value)
			            return;

			        _gstr4Id = value;
			        OnPropertyChanged(nameof(Gstr4Id));
			    }
			}

			
			/// <summary>
			/// Compared ordinally like the other strings, so only an exact, case-sensitive
			/// difference raises a change.
			/// </summary>
			public string ctlUploadFlag
			{
			    get { return _ctlUploadFlag; }
			    set
			    {
			        if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
			            return;

			        _ctlUploadFlag = value;
			        OnPropertyChanged(nameof(ctlUploadFlag));
			    }
			}

			
			public string ActionFlag
			{
			    get { return _actionFlag; }
			    set
			    {
			        if (string.Equals(_actionFlag, value, StringComparison.Ordinal))
			            return;

			        _actionFlag = value;
			        OnPropertyChanged(nameof(ActionFlag));
			    }
			}

			
			/// <summary>
			/// Not stored: this flag exists only in memory next to ActionFlag, which is a mapped
			/// column.
			/// </summary>
			[NotMapped]
			public int ActionFlagValidationFlag
			{
			    get { return _actionFlagValidationFlag; }
			    set
			    {
			        if (_actionFlagValidationFlag == value)
			            return;

			        _actionFlagValidationFlag = value;
			        OnPropertyChanged(nameof(ActionFlagValidationFlag));
			    }
			}

			
			public string CheckSum
			{
			    get { return _checkSum; }
			    set
			    {
			        if (string.Equals(_checkSum, value, StringComparison.Ordinal))
			            return;

			        _checkSum = value;
			        OnPropertyChanged(nameof(CheckSum));
			    }
			}

			
			public string POS
			{
			    get { return _pos; }
			    set
			    {
			        if (string.Equals(_pos, value, StringComparison.Ordinal))
			            return;

			        _pos = value;
			        OnPropertyChanged(nameof(POS));
			    }
			}

			
			[NotMapped]
			public int POSValidationFlag
			{
			    get { return _posValidationFlag; }
			    set
			    {
			        if (_posValidationFlag == value)
			            return;

			        _posValidationFlag = value;
			        OnPropertyChanged(nameof(POSValidationFlag));
			    }
			}

			
			public string SupplyType
			{
			    get { return _supplyType; }
			    set
			    {
			        if (string.Equals(_supplyType, value, StringComparison.Ordinal))
			            return;

			        _supplyType = value;
			        OnPropertyChanged(nameof(SupplyType));
			    }
			}

			
			[NotMapped]
			public int SupplyTypeValidationFlag
			{
			    get { return _supplyTypeValidationFlag; }
			    set
			    {
			        if (_supplyTypeValidationFlag == value)
			            return;

			        _supplyTypeValidationFlag = value;
			        OnPropertyChanged(nameof(SupplyTypeValidationFlag));
			    }
			}

			
			/// <summary>
			/// Nullable int, so an unset LineNo is null rather than 0; a new row starts at null
			/// whatever DefaultValue states.
			/// </summary>
			[DefaultValue(0)]
			public int? LineNo
			{
			    get { return _lineNo; }
			    set
			    {
			        // Null to 0 counts as a change and raises LineNo once; 5 to 5 raises nothing.
			        if (Nullable.Equals(_lineNo, value))
			            return;

			        _lineNo = value;
			        OnPropertyChanged(nameof(LineNo));
			    }
			}

			
			/// <summary>
			/// Each amount below is a nullable double mapped to its own column, followed by an
			/// unmapped int flag of the same name plus ValidationFlag.
			/// </summary>
			[DefaultValue(0)]
			public double? Rate
			{
			    get { return _rate; }
			    set
			    {
			        if (Nullable.Equals(_rate, value))
			            return;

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
			        if (_rateValidationFlag == value)
			            return;

			        _rateValidationFlag = value;
			        OnPropertyChanged(nameof(RateValidationFlag));
			    }
			}

			
			/// <summary>
			/// Setting the same amount twice, such as 1000.0 and then 1000.0, raises only on the
			/// first assignment.
			/// </summary>
			[DefaultValue(0)]
			public double? AdvanceReceivedAmt
			{
			    get { return _advanceReceivedAmt; }
			    set
			    {
			        if (Nullable.Equals(_advanceReceivedAmt, value))
			            return;

			        _advanceReceivedAmt = value;
			        OnPropertyChanged(nameof(AdvanceReceivedAmt));
			    }
			}

			
			[NotMapped]
			public int AdvanceReceivedAmtValidationFlag
			{
			    get { return _advanceReceivedAmtValidationFlag; }
			    set
			    {
			        if (_advanceReceivedAmtValidationFlag == value)
			            return;

			        _advanceReceivedAmtValidationFlag = value;
			        OnPropertyChanged(nameof(AdvanceReceivedAmtValidationFlag));
			    }
			}

			
			[DefaultValue(0)]
			public double? IGSTAmt
			{
			    get { return _igstAmt; }
			    set
			    {
			        if (Nullable.Equals(_igstAmt, value))
			            return;

			        _igstAmt = value;
			        OnPropertyChanged(nameof(IGSTAmt));
			    }
			}

			
			[NotMapped]
			public int IGSTAmtValidationFlag
			{
			    get { return _igstAmtValidationFlag; }
			    set
			    {
			        if (_igstAmtValidationFlag == value)
			            return;

			        _igstAmtValidationFlag = value;
			        OnPropertyChanged(nameof(IGSTAmtValidationFlag));
			    }
			}

			
			[DefaultValue(0)]
			public double? CGSTAmt
			{
			    get { return _cgstAmt; }
			    set
			    {
			        if (Nullable.Equals(_cgstAmt, value))
			            return;

			        _cgstAmt = value;
			        OnPropertyChanged(nameof(CGSTAmt));
			    }
			}

			
			[NotMapped]
			public int CGSTAmtValidationFlag
			{
			    get { return _cgstAmtValidationFlag; }
			    set
			    {
			        if (_cgstAmtValidationFlag == value)
			            return;

			        _cgstAmtValidationFlag = value;
			        OnPropertyChanged(nameof(CGSTAmtValidationFlag));
			    }
			}

			
			[DefaultValue(0)]
			public double? SGSTAmt
			{
			    get { return _sgstAmt; }
			    set
			    {
			        if (Nullable.Equals(_sgstAmt, value))
			            return;

			        _sgstAmt = value;
			        OnPropertyChanged(nameof(SGSTAmt));
			    }
			}

			
			[NotMapped]
			public int SGSTAmtValidationFlag
			{
			    get { return _sgstAmtValidationFlag; }
			    set
			    {
			        if (_sgstAmtValidationFlag == value)
			            return;

			        _sgstAmtValidationFlag = value;
			        OnPropertyChanged(nameof(SGSTAmtValidationFlag));
			    }
			}

			
			[DefaultValue(0)]
			public double? InvCessAmt
			{
			    get { return _invCessAmt; }
			    set
			    {
			        if (Nullable.Equals(_invCessAmt, value))
			            return;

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
			        if (_invCessAmtValidationFlag == value)
			            return;

			        _invCessAmtValidationFlag = value;
			        OnPropertyChanged(nameof(InvCessAmtValidationFlag));
			    }
			}

			
			/// <summary>
			/// TotalAmount is stored as given; no code here computes it from the IGST, CGST, SGST
			/// or cess amounts.
			/// </summary>
			[DefaultValue(0)]
			public double? TotalAmount
			{
			    get { return _totalAmount; }
			    set
			    {
			        if (Nullable.Equals(_totalAmount, value))
			            return;

			        _totalAmount = value;
			        OnPropertyChanged(nameof(TotalAmount));
			    }
			}

			
			public string ErrorMessage
			{
			    get { return _errorMessage; }
			    set
			    {
			        if (string.Equals(_errorMessage, value, StringComparison.Ordinal))
			            return;

			        _errorMessage = value;
			        OnPropertyChanged(nameof(ErrorMessage));
			    }
			}

			
			public string ErrorCode
			{
			    get { return _errorCode; }
			    set
			    {
			        if (string.Equals(_errorCode, value, StringComparison.Ordinal))
			            return;

			        _errorCode = value;
			        OnPropertyChanged(nameof(ErrorCode));
			    }
			}

			
			/// <summary>
			/// Same lock-free add/remove pattern as in TXOSA, applied to this class's own delegate
			/// field.
			/// </summary>
			public event PropertyChangedEventHandler PropertyChanged
			{
			    add
			    {
			        PropertyChangedEventHandler d, s = _propertyChanged;
			        do
			        {
			            d = s;
			            var p = (PropertyChangedEventHandler)Delegate.Combine(d, value);
			            // Retry until no other thread has changed the list between reading the
			            // snapshot and writing the combined one.
			            s = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, p, d);
			        } while ((object)s != d);
			    }
			    remove
			    {
			        PropertyChangedEventHandler d, s = _propertyChanged;
			        do
			        {
			            d = s;
			            var p = (PropertyChangedEventHandler)Delegate.Remove(d, value);
			            // A failed exchange returns the list another thread installed, and the
			            // next pass removes the handler from that list.
			            s = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, p, d);
			        } while ((object)s != d);
			    }
			}

			
			/// <summary>
			/// Shared by every setter in AdvTaxPaid; raising happens only after the new value is
			/// stored, so handlers that read the property see the new value.
			/// </summary>
			public virtual void OnPropertyChanged(string propertyName)
			{
			    // Local copy guards against the delegate becoming null between the check and the
			    // invoke.
			    var event1 = _propertyChanged;
			    event1?.Invoke(this, new PropertyChangedEventArgs(propertyName));

			}
		}

		[Table("FormGstr4AdvTaxPaidAmedment")]
		public partial class AdvTaxPaidAmedment : INotifyPropertyChanged
		{
		    /// <summary>
		    /// Backing fields for the amendment row; this class has the same fields as AdvTaxPaid
		    /// plus OriginalMonth and its flag.
		    /// </summary>
		    private int _id;
		    private int _gstr4Id;
			private string _ctlUploadFlag;
			private string _actionFlag;
		    private int _actionFlagValidationFlag;
			private string _checkSum;
			private string _originalMonth;
		    private int _originalMonthValidationFlag;
			private string _pos;
		    private int _posValidationFlag;
			private string _supplyType;
		    private int _supplyTypeValidationFlag;
		    private int? _lineNo;
		    private double? _rate;
		    private int _rateValidationFlag;
		    private double? _advanceReceivedAmt;
		    private int _advanceReceivedAmtValidationFlag;
		    private double? _igstAmt;
		    private int _igstAmtValidationFlag;
		    private double? _cGSTAmt;
		    private int _cGSTAmtValidationFlag;
		    private double? xcg;
		    private int _sGSTAmtValidationFlag;
		    private double? _invCessAmt;
		    private int _invCessAmtValidationFlag;
		    private double? xck;
			private string _errorMessage;
			private string xcm;

			/// <summary>
			/// NonSerialized on the backing field keeps amendment subscribers out of serialized
			/// copies, as in AdvTaxPaid.
			/// </summary>
			[field: NonSerialized]
			private PropertyChangedEventHandler _propertyChanged;

			

			/// <summary>
			/// Primary key of the amendment table, independent of the Id values in the advance-tax
			/// table.
			/// </summary>
			[Key]
			public int Id
			{
			    get { return _id; }
			    set
			    {
			        if (_id == value)
			            return;

			        _id = value;
			        OnPropertyChanged(nameof(Id));
			    }
			}

			
			/// <summary>
			/// Non-nullable int column that reads 0 until assigned, like its counterpart in
			/// AdvTaxPaid.
			/// </summary>
			public int Gstr4Id
			{
			    get { return _gstr4Id; }
			    set
			    {
			        if (_gstr4Id == value)
			            return;

			        _gstr4Id = value;
			        OnPropertyChanged(nameof(Gstr4Id));
			    }
			}

			
			public string ctlUploadFlag
			{
			    get { return _ctlUploadFlag; }
			    set
			    {
			        if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
			            return;

			        _ctlUploadFlag = value;
			        OnPropertyChanged(nameof(ctlUploadFlag));
			    }
			}

			
			public string ActionFlag
			{
			    get { return _actionFlag; }
			    set
			    {
			        if (string.Equals(_actionFlag, value, StringComparison.Ordinal))
			            return;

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
			        if (_actionFlagValidationFlag == value)
			            return;

			        _actionFlagValidationFlag = value;
			        OnPropertyChanged(nameof(ActionFlagValidationFlag));
			    }
			}

			
			public string CheckSum
			{
			    get { return _checkSum; }
			    set
			    {
			        if (string.Equals(_checkSum, value, StringComparison.Ordinal))
			            return;

			        _checkSum = value;
			        OnPropertyChanged(nameof(CheckSum));
			    }
			}

			
			/// <summary>
			/// Stored as a string compared ordinally; no format or range is checked here, so any
			/// text, including null or empty, is accepted.
			/// </summary>
			public string OriginalMonth
			{
			    get { return _originalMonth; }
			    set
			    {
			        if (string.Equals(_originalMonth, value, StringComparison.Ordinal))
			            return;

			        _originalMonth = value;
			        OnPropertyChanged(nameof(OriginalMonth));
			    }
			}

			
			/// <summary>
			/// In-memory flag paired with OriginalMonth; NotMapped keeps it out of the amendment
			/// table.
			/// </summary>
			[NotMapped]
			public int OriginalMonthValidationFlag
			{
			    get { return _originalMonthValidationFlag; }
			    set
			    {
			        if (_originalMonthValidationFlag == value)
			            return;

			        _originalMonthValidationFlag = value;
			        OnPropertyChanged(nameof(OriginalMonthValidationFlag));
			    }
			}

			
			public string POS
			{
			    get { return _pos; }
			    set
			    {
			        if (string.Equals(_pos, value, StringComparison.Ordinal))
			            return;

			        _pos = value;
			        OnPropertyChanged(nameof(POS));
			    }
			}

			
			[NotMapped]
			public int POSValidationFlag
			{
			    get { return _posValidationFlag; }
			    set
			    {
			        if (_posValidationFlag == value)
			            return;

			        _posValidationFlag = value;
			        OnPropertyChanged(nameof(POSValidationFlag));
			    }
			}

			
			public string SupplyType
			{
			    get { return _supplyType; }
			    set
			    {
			        if (string.Equals(_supplyType, value, StringComparison.Ordinal))
			            return;

			        _supplyType = value;
			        OnPropertyChanged(nameof(SupplyType));
			    }
			}

			
			[NotMapped]
			public int SupplyTypeValidationFlag
			{
			    get { return _supplyTypeValidationFlag; }
			    set
			    {
			        if (_supplyTypeValidationFlag == value)
			            return;

			        _supplyTypeValidationFlag = value;
			        OnPropertyChanged(nameof(SupplyTypeValidationFlag));
			    }
			}

			
			/// <summary>
			/// Nullable line number; it starts as null, and DefaultValue does not change that.
			/// </summary>
			[DefaultValue(0)]
			public int? LineNo
			{
			    get { return _lineNo; }
			    set
			    {
			        if (Nullable.Equals(_lineNo, value))
			            return;

			        _lineNo = value;
			        OnPropertyChanged(nameof(LineNo));
			    }
			}

			
			/// <summary>
			/// Rate uses Nullable.Equals, so reassigning the same value, null included, raises
			/// nothing.
			/// </summary>
			[DefaultValue(0)]
			public double? Rate
			{
			    get { return _rate; }
			    set
			    {
			        if (Nullable.Equals(_rate, value))
			            return;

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
			        if (_rateValidationFlag == value)
			            return;

			        _rateValidationFlag = value;
			        OnPropertyChanged(nameof(RateValidationFlag));
			    }
			}

			
			/// <summary>
			/// Amount received, nullable; a change from null to any number, 0 included, raises a
			/// notification.
			/// </summary>
			[DefaultValue(0)]
			public double? AdvanceReceivedAmt
			{
			    get { return _advanceReceivedAmt; }
			    set
			    {
			        if (Nullable.Equals(_advanceReceivedAmt, value))
			            return;

			        _advanceReceivedAmt = value;
			        OnPropertyChanged(nameof(AdvanceReceivedAmt));
			    }
			}

			
			[NotMapped]
			public int AdvanceReceivedAmtValidationFlag
			{
			    get { return _advanceReceivedAmtValidationFlag; }
			    set
			    {
			        if (_advanceReceivedAmtValidationFlag == value)
			            return;

			        _advanceReceivedAmtValidationFlag = value;
			        OnPropertyChanged(nameof(AdvanceReceivedAmtValidationFlag));
			    }
			}

			
			/// <summary>
			/// IGST amount follows the same compare-then-notify rule as every other amount in this
			/// class.
			/// </summary>
			[DefaultValue(0)]
			public double? IGSTAmt
			{
			    get { return _igstAmt; }
			    set
			    {
			        if (Nullable.Equals(_igstAmt, value))
			            return;

			        _igstAmt = value;
			        OnPropertyChanged(nameof(IGSTAmt));
			    }
			}

			
			/// <summary>
			/// Last flag in the class; like the others it is never persisted and changes only when
			/// code assigns it.
			/// </summary>
			[NotMapped]
			public int IGSTAmtValidationFlag
			{
			    get { return _igstAmtValidationFlag; }
			    set
			    {
			        if (_igstAmtValidationFlag == value)
			            return;

			        _igstAmtValidationFlag = value;
			        OnPropertyChanged(nameof(IGSTAmtValidationFlag));
			    }
			}
		}
	}
}
