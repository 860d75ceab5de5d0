/*
 * Holds one credit or debit note row for a registered dealer inside Gstr1 as a bindable record.
 * Each property raises PropertyChanged, but only when its value really changes. The stored data
 * covers note and invoice identity, dates, tax amounts and e-invoice status. Paired mismatch and
 * validation markers, the payload marker and screen-state fields are NotMapped and live only in
 * memory. Every setter follows one pattern: compare with the current value, store it, then call
 * OnPropertyChanged with the property's name as a literal. Subscribers attach through a custom
 * event accessor that updates the shared delegate field with compare-and-swap. No setter calls
 * another, so properties can be assigned in any order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading;
namespace EvviTo.Core
{
	public partial class Gstr1 : INotifyPropertyChanged
	{
		public partial class CreditDebitRegistredDealer : INotifyPropertyChanged
		{
		    /// <summary>
		    /// Each public property below owns exactly one of these fields and raises its event
		    /// only from its setter. Assigning a field directly stores the value silently, so a
		    /// bound view keeps showing the old value until some other change refreshes it.
		    /// </summary>
		    private byte _totalAmountMismatchFlag;
		    private byte _noteNumMismatchFlag;
		    /// <summary>
		    /// puw, pux and puy back ErrorMessage, ErrorCode and PayLoadGeneratedFlag. The first
		    /// two are stored text; the third is an in-memory int that starts at zero.
		    /// </summary>
		    private string puw;
		    private string pux;
		    private int puy;
		    private string _invoiceSourceType;
		    private string _iRN;
		    private DateTime? _irnGenDate;
		    /// <summary>
		    /// Validation markers are int while most mismatch markers are byte, so moving a value
		    /// from one kind to the other needs a cast. For example, 300 cast to byte in an
		    /// unchecked context becomes 44.
		    /// </summary>
		    private int _noteNumValidationFlag;
		    private string _eInvoiceStatus;
		    private string _autoDraftStatus;
		    private string _autoDraftedDate;
		    private byte _reconcilationFlag;
		    private string _flag;
		    private string _viewMode;
		    /// <summary>
		    /// When an instance goes through runtime serialization this field is skipped. A
		    /// restored copy therefore has no subscribers, and OnPropertyChanged does nothing until
		    /// handlers are added again.
		    /// </summary>
		    [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
		    private DateTime? _noteDate;
		    private byte _noteDateMismatchFlag;
		    private int _noteDateValidationFlag;
		    private string _noteType;
		    private string _reason;
		    private int _reasonValidationFlag;
		    private string _preGSTRegime;
		    private int _preGSTRegimeValidationFlag;
		    private string _invoiceNum;
		    private byte _invoiceNumMismatchFlag;
		    private int _invoiceNumValidationFlag;
		    private DateTime? _invoiceDate;
		    private byte _invoiceDateMismatchFlag;
		    private int _invoiceDateValidationFlag;
		    private string _placeOfSupply;
		    private byte _placeOfSupplyMismatchFlag;
		    private int _placeOfSupplyValidationFlag;
		    private string _reverseCharge;
		    private int _reverseChargeMismatchFlag;
		    private byte _noteTypeMismatchFlag;
		    private int _reverseChargeValidationFlag;
		    private string _invoiceType;
		    private byte _invoiceTypeMismatchFlag;
		    private int _invoiceTypeValidationFlag;
		    private string _delinkFlag;
		    private double? _invoiceValue;
		    private byte _invoiceValueMismatchFlag;
		    private int _invoiceValueValidationFlag;
		    private double? _differentialPercent;
		    private byte _differentialPercentMismatchFlag;
		    private int _noteTypeValidationFlag;
		    /// <summary>
		    /// pty backs DifferentialPercentValidationFlag.
		    /// </summary>
		    private int pty;
		    private int? _lineNo;
		    /// <summary>
		    /// pua, puc, pud and puf back Rate, RateValidationFlag, TaxableValue and
		    /// TaxableValueValidationFlag, in that order.
		    /// </summary>
		    private double? pua;
		    private byte _rateMismatchFlag;
		    private int puc;
		    private double? pud;
		    private byte _taxableValueMismatchFlag;
		    private int puf;
		    private double? _iGSTAmt;
		    private byte _iGSTAmtMismatchFlag;
		    private string _noteNum;
		    private int _iGSTAmtValidationFlag;
		    private double? _cGSTAmt;
		    private byte _cGSTAmtMismatchFlag;
		    private int _cGSTAmtValidationFlag;
		    private double? _sGSTAmt;
		    private byte _sGSTAmtMismatchFlag;
		    private int _sGSTAmtValidationFlag;
		    /// <summary>
		    /// pup and pur back InvCessAmt and InvCessAmtValidationFlag.
		    /// </summary>
		    private double? pup;
		    private byte _invCessAmtMismatchFlag;
		    private int pur;
		    private string _originalPeriod;
		    /// <summary>
		    /// put backs CDNApplicableTo and puu backs TotalAmount.
		    /// </summary>
		    private string put;
		    private double? puu;
			/// <summary>
			/// Each data value such as NoteType has markers named after it with the MismatchFlag
			/// and ValidationFlag suffixes. The value may be stored while its markers are
			/// NotMapped, so the shared name prefix is the only link between them; renaming one
			/// means renaming the others to keep the pairing readable.
			/// </summary>
			public string NoteType
			{
				get
				{
					return this._noteType;
				}
				set
				{
					// Every string setter here compares ordinally, so a change in case only ("cr"
					// to "CR") still counts as a change and raises the event, while null to null
					// does not.
					if (string.Equals(this._noteType, value, StringComparison.Ordinal))
					{
						return;
					}
					// The field is assigned before the event fires, so a handler that reads
					// NoteType inside its callback already sees the new value. Every setter in
					// this class keeps that order.
					this._noteType = value;
					this.OnPropertyChanged("NoteType");
				}
			}
			/// <summary>
			/// Mismatch and validation markers are NotMapped, so Entity Framework neither stores
			/// nor loads them; they start at zero on every load and only live while the record is
			/// in memory.
			/// </summary>
			[NotMapped]
			public byte NoteTypeMismatchFlag
			{
				get
				{
					return this._noteTypeMismatchFlag;
				}
				set
				{
					// Each setter returns early on an equal value, so a write of the same value
					// raises no event and bound screens are not refreshed needlessly.
					if (this._noteTypeMismatchFlag == value)
					{
						return;
					}
					this._noteTypeMismatchFlag = value;
					this.OnPropertyChanged("NoteTypeMismatchFlag");
				}
			}
			/// <summary>
			/// The int markers have no range check in their setters, so negative or very large
			/// values are stored and notified like any other.
			/// </summary>
			[NotMapped]
			public int NoteTypeValidationFlag
			{
				get
				{
					return this._noteTypeValidationFlag;
				}
				set
				{
					if (this._noteTypeValidationFlag == value)
					{
						return;
					}
					this._noteTypeValidationFlag = value;
					this.OnPropertyChanged("NoteTypeValidationFlag");
				}
			}
			public string NoteNum
			{
				get
				{
					return this._noteNum;
				}
				set
				{
					if (string.Equals(this._noteNum, value, StringComparison.Ordinal))
					{
						return;
					}
					this._noteNum = value;
					this.OnPropertyChanged("NoteNum");
				}
			}
			[NotMapped]
			public byte NoteNumMismatchFlag
			{
				get
				{
					return this._noteNumMismatchFlag;
				}
				set
				{
					if (this._noteNumMismatchFlag == value)
					{
						return;
					}
					this._noteNumMismatchFlag = value;
					this.OnPropertyChanged("NoteNumMismatchFlag");
				}
			}
			[NotMapped]
			public int NoteNumValidationFlag
			{
				get
				{
					return this._noteNumValidationFlag;
				}
				set
				{
					if (this._noteNumValidationFlag == value)
					{
						return;
					}
					this._noteNumValidationFlag = value;
					this.OnPropertyChanged("NoteNumValidationFlag");
				}
			}
			/// <summary>
			/// NoteDate and InvoiceDate hold a full DateTime, time of day included. Two dates on
			/// the same day at different times therefore compare as different and raise the event.
			/// </summary>
			public DateTime? NoteDate
			{
				get
				{
					return this._noteDate;
				}
				set
				{
					// object.Equals on the nullable boxes both sides; two nulls are equal and
					// raise nothing, and dates compare by ticks, so only a different moment counts
					// as a change.
					if (object.Equals(this._noteDate, value))
					{
						// This return is reached when the ticks match even if Kind differs.
						// Setting 10:00 Utc over a stored 10:00 Local keeps the old Local value
						// and raises nothing.
						return;
					}
					this._noteDate = value;
					this.OnPropertyChanged("NoteDate");
				}
			}
			[NotMapped]
			public byte NoteDateMismatchFlag
			{
				get
				{
					return this._noteDateMismatchFlag;
				}
				set
				{
					if (this._noteDateMismatchFlag == value)
					{
						return;
					}
					this._noteDateMismatchFlag = value;
					this.OnPropertyChanged("NoteDateMismatchFlag");
				}
			}
			[NotMapped]
			public int NoteDateValidationFlag
			{
				get
				{
					return this._noteDateValidationFlag;
				}
				set
				{
					if (this._noteDateValidationFlag == value)
					{
						return;
					}
					this._noteDateValidationFlag = value;
					this.OnPropertyChanged("NoteDateValidationFlag");
				}
			}
			/// <summary>
			/// Reason and PreGSTRegime carry only a validation marker and no mismatch marker,
			/// unlike NoteNum or InvoiceNum, so a difference in them has no per-field place to be
			/// recorded.
			/// </summary>
			public string Reason
			{
				get
				{
					return this._reason;
				}
				set
				{
					if (string.Equals(this._reason, value, StringComparison.Ordinal))
					{
						return;
					}
					this._reason = value;
					this.OnPropertyChanged("Reason");
				}
			}
			[NotMapped]
			public int ReasonValidationFlag
			{
				get
				{
					return this._reasonValidationFlag;
				}
				set
				{
					if (this._reasonValidationFlag == value)
					{
						return;
					}
					this._reasonValidationFlag = value;
					this.OnPropertyChanged("ReasonValidationFlag");
				}
			}
			public string PreGSTRegime
			{
				get
				{
					return this._preGSTRegime;
				}
				set
				{
					if (string.Equals(this._preGSTRegime, value, StringComparison.Ordinal))
					{
						return;
					}
					this._preGSTRegime = value;
					this.OnPropertyChanged("PreGSTRegime");
				}
			}
			[NotMapped]
			public int PreGSTRegimeValidationFlag
			{
				get
				{
					return this._preGSTRegimeValidationFlag;
				}
				set
				{
					if (this._preGSTRegimeValidationFlag == value)
					{
						return;
					}
					this._preGSTRegimeValidationFlag = value;
					this.OnPropertyChanged("PreGSTRegimeValidationFlag");
				}
			}
			public string InvoiceNum
			{
				get
				{
					return this._invoiceNum;
				}
				set
				{
					if (string.Equals(this._invoiceNum, value, StringComparison.Ordinal))
					{
						return;
					}
					this._invoiceNum = value;
					this.OnPropertyChanged("InvoiceNum");
				}
			}
			[NotMapped]
			public byte InvoiceNumMismatchFlag
			{
				get
				{
					return this._invoiceNumMismatchFlag;
				}
				set
				{
					if (this._invoiceNumMismatchFlag == value)
					{
						return;
					}
					this._invoiceNumMismatchFlag = value;
					this.OnPropertyChanged("InvoiceNumMismatchFlag");
				}
			}
			[NotMapped]
			public int InvoiceNumValidationFlag
			{
				get
				{
					return this._invoiceNumValidationFlag;
				}
				set
				{
					if (this._invoiceNumValidationFlag == value)
					{
						return;
					}
					this._invoiceNumValidationFlag = value;
					this.OnPropertyChanged("InvoiceNumValidationFlag");
				}
			}
			public DateTime? InvoiceDate
			{
				get
				{
					return this._invoiceDate;
				}
				set
				{
					if (object.Equals(this._invoiceDate, value))
					{
						return;
					}
					this._invoiceDate = value;
					this.OnPropertyChanged("InvoiceDate");
				}
			}
			[NotMapped]
			public byte InvoiceDateMismatchFlag
			{
				get
				{
					return this._invoiceDateMismatchFlag;
				}
				set
				{
					if (this._invoiceDateMismatchFlag == value)
					{
						return;
					}
					this._invoiceDateMismatchFlag = value;
					this.OnPropertyChanged("InvoiceDateMismatchFlag");
				}
			}
			[NotMapped]
			public int InvoiceDateValidationFlag
			{
				get
				{
					return this._invoiceDateValidationFlag;
				}
				set
				{
					if (this._invoiceDateValidationFlag == value)
					{
						return;
					}
					this._invoiceDateValidationFlag = value;
					this.OnPropertyChanged("InvoiceDateValidationFlag");
				}
			}
			/// <summary>
			/// The setter accepts any text, including null, so no format or length rule for the
			/// place of supply is enforced in this class.
			/// </summary>
			public string PlaceOfSupply
			{
				get
				{
					return this._placeOfSupply;
				}
				set
				{
					if (string.Equals(this._placeOfSupply, value, StringComparison.Ordinal))
					{
						return;
					}
					this._placeOfSupply = value;
					this.OnPropertyChanged("PlaceOfSupply");
				}
			}
			[NotMapped]
			public byte PlaceOfSupplyMismatchFlag
			{
				get
				{
					return this._placeOfSupplyMismatchFlag;
				}
				set
				{
					if (this._placeOfSupplyMismatchFlag == value)
					{
						return;
					}
					this._placeOfSupplyMismatchFlag = value;
					this.OnPropertyChanged("PlaceOfSupplyMismatchFlag");
				}
			}
			[NotMapped]
			public int PlaceOfSupplyValidationFlag
			{
				get
				{
					return this._placeOfSupplyValidationFlag;
				}
				set
				{
					if (this._placeOfSupplyValidationFlag == value)
					{
						return;
					}
					this._placeOfSupplyValidationFlag = value;
					this.OnPropertyChanged("PlaceOfSupplyValidationFlag");
				}
			}
			/// <summary>
			/// ReverseCharge is kept as text rather than bool, so two values that differ only in
			/// letter case are stored and notified as distinct.
			/// </summary>
			public string ReverseCharge
			{
				get
				{
					return this._reverseCharge;
				}
				set
				{
					if (string.Equals(this._reverseCharge, value, StringComparison.Ordinal))
					{
						return;
					}
					this._reverseCharge = value;
					this.OnPropertyChanged("ReverseCharge");
				}
			}
			/// <summary>
			/// Unlike the other mismatch markers, this one is an int rather than a byte, so it is
			/// not limited to 0 to 255.
			/// </summary>
			[NotMapped]
			public int ReverseChargeMismatchFlag
			{
				get
				{
					return this._reverseChargeMismatchFlag;
				}
				set
				{
					if (this._reverseChargeMismatchFlag == value)
					{
						return;
					}
					this._reverseChargeMismatchFlag = value;
					this.OnPropertyChanged("ReverseChargeMismatchFlag");
				}
			}
			[NotMapped]
			public int ReverseChargeValidationFlag
			{
				get
				{
					return this._reverseChargeValidationFlag;
				}
				set
				{
					if (this._reverseChargeValidationFlag == value)
					{
						return;
					}
					this._reverseChargeValidationFlag = value;
					this.OnPropertyChanged("ReverseChargeValidationFlag");
				}
			}
			public string InvoiceType
			{
				get
				{
					return this._invoiceType;
				}
				set
				{
					if (string.Equals(this._invoiceType, value, StringComparison.Ordinal))
					{
						return;
					}
					this._invoiceType = value;
					this.OnPropertyChanged("InvoiceType");
				}
			}
			[NotMapped]
			public byte InvoiceTypeMismatchFlag
			{
				get
				{
					return this._invoiceTypeMismatchFlag;
				}
				set
				{
					if (this._invoiceTypeMismatchFlag == value)
					{
						return;
					}
					this._invoiceTypeMismatchFlag = value;
					this.OnPropertyChanged("InvoiceTypeMismatchFlag");
				}
			}
			[NotMapped]
			public int InvoiceTypeValidationFlag
			{
				get
				{
					return this._invoiceTypeValidationFlag;
				}
				set
				{
					if (this._invoiceTypeValidationFlag == value)
					{
						return;
					}
					this._invoiceTypeValidationFlag = value;
					this.OnPropertyChanged("InvoiceTypeValidationFlag");
				}
			}
			/// <summary>
			/// Despite its name, DelinkFlag is a stored string with no NotMapped attribute. Unlike
			/// the in-memory Flag it is kept with the record.
			/// </summary>
			public string DelinkFlag
			{
				get
				{
					return this._delinkFlag;
				}
				set
				{
					if (string.Equals(this._delinkFlag, value, StringComparison.Ordinal))
					{
						return;
					}
					this._delinkFlag = value;
					this.OnPropertyChanged("DelinkFlag");
				}
			}
			/// <summary>
			/// DefaultValue only describes a default to designers and serializers; the field itself
			/// still starts as null, and null is kept distinct from zero when the value is read or
			/// compared.
			/// </summary>
			[DefaultValue(0)]
			public double? InvoiceValue
			{
				get
				{
					return this._invoiceValue;
				}
				set
				{
					// A change from null to 0 counts as a change and raises the event, since a
					// boxed 0 is not equal to null.
					if (object.Equals(this._invoiceValue, value))
					{
						return;
					}
					// Every numeric setter stores the value exactly as given, with no rounding. An
					// assigned 10.005 stays 10.005, and any rounding for display or totals is left
					// to whoever reads the property.
					this._invoiceValue = value;
					this.OnPropertyChanged("InvoiceValue");
				}
			}
			[NotMapped]
			public byte InvoiceValueMismatchFlag
			{
				get
				{
					return this._invoiceValueMismatchFlag;
				}
				set
				{
					if (this._invoiceValueMismatchFlag == value)
					{
						return;
					}
					this._invoiceValueMismatchFlag = value;
					this.OnPropertyChanged("InvoiceValueMismatchFlag");
				}
			}
			[NotMapped]
			public int InvoiceValueValidationFlag
			{
				get
				{
					return this._invoiceValueValidationFlag;
				}
				set
				{
					if (this._invoiceValueValidationFlag == value)
					{
						return;
					}
					this._invoiceValueValidationFlag = value;
					this.OnPropertyChanged("InvoiceValueValidationFlag");
				}
			}
			[DefaultValue(0)]
			public double? DifferentialPercent
			{
				get
				{
					return this._differentialPercent;
				}
				set
				{
					// Doubles are compared exactly, so a recomputed amount that differs only in
					// its last bit still raises the event.
					if (object.Equals(this._differentialPercent, value))
					{
						return;
					}
					this._differentialPercent = value;
					this.OnPropertyChanged("DifferentialPercent");
				}
			}
			[NotMapped]
			public byte DifferentialPercentMismatchFlag
			{
				get
				{
					return this._differentialPercentMismatchFlag;
				}
				set
				{
					if (this._differentialPercentMismatchFlag == value)
					{
						return;
					}
					this._differentialPercentMismatchFlag = value;
					this.OnPropertyChanged("DifferentialPercentMismatchFlag");
				}
			}
			[NotMapped]
			public int DifferentialPercentValidationFlag
			{
				get
				{
					return this.pty;
				}
				set
				{
					if (this.pty == value)
					{
						return;
					}
					this.pty = value;
					this.OnPropertyChanged("DifferentialPercentValidationFlag");
				}
			}
			/// <summary>
			/// A new instance starts with null here, not 0, until a line number is assigned.
			/// </summary>
			[DefaultValue(0)]
			public int? LineNo
			{
				get
				{
					return this._lineNo;
				}
				set
				{
					// Boxed ints compare by value, so setting 3 over a stored 3 returns early even
					// though each side is a fresh box.
					if (object.Equals(this._lineNo, value))
					{
						return;
					}
					this._lineNo = value;
					this.OnPropertyChanged("LineNo");
				}
			}
			[DefaultValue(0)]
			public double? Rate
			{
				get
				{
					return this.pua;
				}
				set
				{
					if (object.Equals(this.pua, value))
					{
						return;
					}
					this.pua = value;
					this.OnPropertyChanged("Rate");
				}
			}
			[NotMapped]
			public byte RateMismatchFlag
			{
				get
				{
					return this._rateMismatchFlag;
				}
				set
				{
					if (this._rateMismatchFlag == value)
					{
						return;
					}
					this._rateMismatchFlag = value;
					this.OnPropertyChanged("RateMismatchFlag");
				}
			}
			[NotMapped]
			public int RateValidationFlag
			{
				get
				{
					return this.puc;
				}
				set
				{
					if (this.puc == value)
					{
						return;
					}
					this.puc = value;
					this.OnPropertyChanged("RateValidationFlag");
				}
			}
			[DefaultValue(0)]
			public double? TaxableValue
			{
				get
				{
					return this.pud;
				}
				set
				{
					if (object.Equals(this.pud, value))
					{
						return;
					}
					this.pud = value;
					this.OnPropertyChanged("TaxableValue");
				}
			}
			[NotMapped]
			public byte TaxableValueMismatchFlag
			{
				get
				{
					return this._taxableValueMismatchFlag;
				}
				set
				{
					if (this._taxableValueMismatchFlag == value)
					{
						return;
					}
					this._taxableValueMismatchFlag = value;
					this.OnPropertyChanged("TaxableValueMismatchFlag");
				}
			}
			[NotMapped]
			public int TaxableValueValidationFlag
			{
				get
				{
					return this.puf;
				}
				set
				{
					if (this.puf == value)
					{
						return;
					}
					this.puf = value;
					this.OnPropertyChanged("TaxableValueValidationFlag");
				}
			}
			/// <summary>
			/// IGSTAmt, CGSTAmt, SGSTAmt and InvCessAmt are stored independently. No setter
			/// recomputes TotalAmount or checks that the parts add up, so TotalAmount changes only
			/// when it is set itself.
			/// </summary>
			[DefaultValue(0)]
			public double? IGSTAmt
			{
				get
				{
					return this._iGSTAmt;
				}
				set
				{
					if (object.Equals(this._iGSTAmt, value))
					{
						return;
					}
					this._iGSTAmt = value;
					this.OnPropertyChanged("IGSTAmt");
				}
			}
			[NotMapped]
			public byte IGSTAmtMismatchFlag
			{
				get
				{
					return this._iGSTAmtMismatchFlag;
				}
				set
				{
					if (this._iGSTAmtMismatchFlag == value)
					{
						return;
					}
					this._iGSTAmtMismatchFlag = value;
					this.OnPropertyChanged("IGSTAmtMismatchFlag");
				}
			}
			[NotMapped]
			public int IGSTAmtValidationFlag
			{
				get
				{
					return this._iGSTAmtValidationFlag;
				}
				set
				{
					if (this._iGSTAmtValidationFlag == value)
					{
						return;
					}
					this._iGSTAmtValidationFlag = value;
					this.OnPropertyChanged("IGSTAmtValidationFlag");
				}
			}
			[DefaultValue(0)]
			public double? CGSTAmt
			{
				get
				{
					return this._cGSTAmt;
				}
				set
				{
					if (object.Equals(this._cGSTAmt, value))
					{
						return;
					}
					this._cGSTAmt = value;
					this.OnPropertyChanged("CGSTAmt");
				}
			}
			[NotMapped]
			public byte CGSTAmtMismatchFlag
			{
				get
				{
					return this._cGSTAmtMismatchFlag;
				}
				set
				{
					if (this._cGSTAmtMismatchFlag == value)
					{
						return;
					}
					this._cGSTAmtMismatchFlag = value;
					this.OnPropertyChanged("CGSTAmtMismatchFlag");
				}
			}
			[NotMapped]
			public int CGSTAmtValidationFlag
			{
				get
				{
					return this._cGSTAmtValidationFlag;
				}
				set
				{
					if (this._cGSTAmtValidationFlag == value)
					{
						return;
					}
					this._cGSTAmtValidationFlag = value;
					this.OnPropertyChanged("CGSTAmtValidationFlag");
				}
			}
			[DefaultValue(0)]
			public double? SGSTAmt
			{
				get
				{
					return this._sGSTAmt;
				}
				set
				{
					if (object.Equals(this._sGSTAmt, value))
					{
						return;
					}
					this._sGSTAmt = value;
					this.OnPropertyChanged("SGSTAmt");
				}
			}
			[NotMapped]
			public byte SGSTAmtMismatchFlag
			{
				get
				{
					return this._sGSTAmtMismatchFlag;
				}
				set
				{
					if (this._sGSTAmtMismatchFlag == value)
					{
						return;
					}
					this._sGSTAmtMismatchFlag = value;
					this.OnPropertyChanged("SGSTAmtMismatchFlag");
				}
			}
			[NotMapped]
			public int SGSTAmtValidationFlag
			{
				get
				{
					return this._sGSTAmtValidationFlag;
				}
				set
				{
					if (this._sGSTAmtValidationFlag == value)
					{
						return;
					}
					this._sGSTAmtValidationFlag = value;
					this.OnPropertyChanged("SGSTAmtValidationFlag");
				}
			}
			[DefaultValue(0)]
			public double? InvCessAmt
			{
				get
				{
					return this.pup;
				}
				set
				{
					if (object.Equals(this.pup, value))
					{
						return;
					}
					this.pup = value;
					this.OnPropertyChanged("InvCessAmt");
				}
			}
			[NotMapped]
			public byte InvCessAmtMismatchFlag
			{
				get
				{
					return this._invCessAmtMismatchFlag;
				}
				set
				{
					if (this._invCessAmtMismatchFlag == value)
					{
						return;
					}
					this._invCessAmtMismatchFlag = value;
					this.OnPropertyChanged("InvCessAmtMismatchFlag");
				}
			}
			[NotMapped]
			public int InvCessAmtValidationFlag
			{
				get
				{
					return this.pur;
				}
				set
				{
					if (this.pur == value)
					{
						return;
					}
					this.pur = value;
					this.OnPropertyChanged("InvCessAmtValidationFlag");
				}
			}
			/// <summary>
			/// OriginalPeriod is plain text, and this class does not relate it to NoteDate or
			/// InvoiceDate, so nothing keeps these in step.
			/// </summary>
			public string OriginalPeriod
			{
				get
				{
					return this._originalPeriod;
				}
				set
				{
					if (string.Equals(this._originalPeriod, value, StringComparison.Ordinal))
					{
						return;
					}
					this._originalPeriod = value;
					this.OnPropertyChanged("OriginalPeriod");
				}
			}
			public string CDNApplicableTo
			{
				get
				{
					return this.put;
				}
				set
				{
					if (string.Equals(this.put, value, StringComparison.Ordinal))
					{
						return;
					}
					this.put = value;
					this.OnPropertyChanged("CDNApplicableTo");
				}
			}
			/// <summary>
			/// No validation marker sits beside the total, only a mismatch marker, so this value is
			/// compared but not validated field by field.
			/// </summary>
			[DefaultValue(0)]
			public double? TotalAmount
			{
				get
				{
					return this.puu;
				}
				set
				{
					// The exact comparison means 0.1 + 0.2 assigned over a stored 0.3 counts as a
					// change, because the sum is 0.30000000000000004.
					if (object.Equals(this.puu, value))
					{
						return;
					}
					this.puu = value;
					this.OnPropertyChanged("TotalAmount");
				}
			}
			[NotMapped]
			public byte TotalAmountMismatchFlag
			{
				get
				{
					return this._totalAmountMismatchFlag;
				}
				set
				{
					if (this._totalAmountMismatchFlag == value)
					{
						return;
					}
					this._totalAmountMismatchFlag = value;
					this.OnPropertyChanged("TotalAmountMismatchFlag");
				}
			}
			/// <summary>
			/// Unlike the markers, ErrorMessage and ErrorCode carry no NotMapped attribute, so an
			/// error recorded on the row is kept with it rather than reset on reload.
			/// </summary>
			public string ErrorMessage
			{
				get
				{
					return this.puw;
				}
				set
				{
					if (string.Equals(this.puw, value, StringComparison.Ordinal))
					{
						return;
					}
					this.puw = value;
					this.OnPropertyChanged("ErrorMessage");
				}
			}
			public string ErrorCode
			{
				get
				{
					return this.pux;
				}
				set
				{
					if (string.Equals(this.pux, value, StringComparison.Ordinal))
					{
						return;
					}
					this.pux = value;
					this.OnPropertyChanged("ErrorCode");
				}
			}
			/// <summary>
			/// Not stored; it resets to zero whenever the record is reloaded, so it only tracks
			/// payload generation within the current session.
			/// </summary>
			[NotMapped]
			public int PayLoadGeneratedFlag
			{
				get
				{
					return this.puy;
				}
				set
				{
					// The setter imposes no range, so any int is accepted; only a change from the
					// current value raises the event.
					if (this.puy == value)
					{
						return;
					}
					this.puy = value;
					this.OnPropertyChanged("PayLoadGeneratedFlag");
				}
			}
			/// <summary>
			/// InvoiceSourceType, IRN, IrnGenDate, EInvoiceStatus, AutoDraftStatus and
			/// AutoDraftedDate have no markers at all. They are stored values that the mismatch and
			/// validation pairs above do not cover.
			/// </summary>
			public string InvoiceSourceType
			{
				get
				{
					return this._invoiceSourceType;
				}
				set
				{
					if (string.Equals(this._invoiceSourceType, value, StringComparison.Ordinal))
					{
						return;
					}
					this._invoiceSourceType = value;
					this.OnPropertyChanged("InvoiceSourceType");
				}
			}
			public string IRN
			{
				get
				{
					return this._iRN;
				}
				set
				{
					if (string.Equals(this._iRN, value, StringComparison.Ordinal))
					{
						return;
					}
					this._iRN = value;
					this.OnPropertyChanged("IRN");
				}
			}
			/// <summary>
			/// IrnGenDate is independent of IRN. Clearing IRN to null leaves IrnGenDate as it was,
			/// and each property raises only its own event.
			/// </summary>
			public DateTime? IrnGenDate
			{
				get
				{
					return this._irnGenDate;
				}
				set
				{
					if (object.Equals(this._irnGenDate, value))
					{
						return;
					}
					this._irnGenDate = value;
					this.OnPropertyChanged("IrnGenDate");
				}
			}
			public string EInvoiceStatus
			{
				get
				{
					return this._eInvoiceStatus;
				}
				set
				{
					if (string.Equals(this._eInvoiceStatus, value, StringComparison.Ordinal))
					{
						return;
					}
					this._eInvoiceStatus = value;
					this.OnPropertyChanged("EInvoiceStatus");
				}
			}
			public string AutoDraftStatus
			{
				get
				{
					return this._autoDraftStatus;
				}
				set
				{
					if (string.Equals(this._autoDraftStatus, value, StringComparison.Ordinal))
					{
						return;
					}
					this._autoDraftStatus = value;
					this.OnPropertyChanged("AutoDraftStatus");
				}
			}
			/// <summary>
			/// This date is kept as text, not as a DateTime, so any format checks or parsing must
			/// happen where it is read.
			/// </summary>
			public string AutoDraftedDate
			{
				get
				{
					return this._autoDraftedDate;
				}
				set
				{
					if (string.Equals(this._autoDraftedDate, value, StringComparison.Ordinal))
					{
						return;
					}
					this._autoDraftedDate = value;
					this.OnPropertyChanged("AutoDraftedDate");
				}
			}
			/// <summary>
			/// Reconciliation outcome for the whole row, held as a byte and not stored in the
			/// database, like the per-field markers.
			/// </summary>
			[NotMapped]
			public byte ReconcilationFlag
			{
				get
				{
					return this._reconcilationFlag;
				}
				set
				{
					if (this._reconcilationFlag == value)
					{
						return;
					}
					this._reconcilationFlag = value;
					this.OnPropertyChanged("ReconcilationFlag");
				}
			}
			/// <summary>
			/// Flag and ViewMode are screen state only; they are NotMapped and reset on each load.
			/// </summary>
			[NotMapped]
			public string Flag
			{
				get
				{
					return this._flag;
				}
				set
				{
					if (string.Equals(this._flag, value, StringComparison.Ordinal))
					{
						return;
					}
					this._flag = value;
					this.OnPropertyChanged("Flag");
				}
			}
			[NotMapped]
			public string ViewMode
			{
				get
				{
					return this._viewMode;
				}
				set
				{
					if (string.Equals(this._viewMode, value, StringComparison.Ordinal))
					{
						return;
					}
					this._viewMode = value;
					this.OnPropertyChanged("ViewMode");
				}
			}
			public event PropertyChangedEventHandler PropertyChanged
			{
				add
				{
					// Lock-free subscribe: combine onto a snapshot of the handler list and publish
					// it only if no other thread changed the field in between; otherwise retry
					// with the newer list. This keeps concurrent subscriptions from overwriting
					// each other without taking a lock.
					PropertyChangedEventHandler propertyChangedEventHandler = this._propertyChanged;
					PropertyChangedEventHandler propertyChangedEventHandler2;
					do
					{
						// propertyChangedEventHandler2 is the snapshot the new list is built from.
						// propertyChangedEventHandler is whatever the field held when the swap was
						// attempted; the loop ends only when the two are the same object.
						propertyChangedEventHandler2 = propertyChangedEventHandler;
						// Combining onto a null list yields the handler itself. Adding the same
						// handler twice puts it in the list twice, so it then runs twice for every
						// change.
						PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler2, value);
						// CompareExchange returns the value that was in the field; if it differs
						// from the snapshot another thread won the race and the loop repeats with
						// that value.
						propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, propertyChangedEventHandler2);
					}
					while (propertyChangedEventHandler != propertyChangedEventHandler2);
				}
				remove
				{
					// Same compare-and-swap retry as subscribe, using Delegate.Remove. Removing a
					// handler that was never added leaves the list unchanged, and removing the
					// last one sets the field to null.
					PropertyChangedEventHandler propertyChangedEventHandler = this._propertyChanged;
					PropertyChangedEventHandler propertyChangedEventHandler2;
					do
					{
						propertyChangedEventHandler2 = propertyChangedEventHandler;
						// If a handler was added twice, one Remove drops only its last occurrence,
						// and the handler still runs once per change until it is removed again.
						PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler2, value);
						propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, propertyChangedEventHandler2);
					}
					while (propertyChangedEventHandler != propertyChangedEventHandler2);
				}
			}
			/// <summary>
			/// Raises PropertyChanged with the given name. Each setter passes its own property name
			/// as a literal, so renaming a property means renaming that string too, or bound
			/// screens stop refreshing for it. Handlers run on the thread that set the value.
			/// </summary>
			public virtual void OnPropertyChanged(string propertyName)
			{
				// Copy the handler list to a local first so a concurrent unsubscribe cannot turn
				// it null between the check and the call.
				PropertyChangedEventHandler propertyChangedEventHandler = this._propertyChanged;
				if (propertyChangedEventHandler != null)
				{
					// A new PropertyChangedEventArgs is built on each raise. If a handler throws,
					// later handlers in the list do not run and the exception reaches the setter's
					// caller, after the backing field has already been updated.
					propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}
	}
}
