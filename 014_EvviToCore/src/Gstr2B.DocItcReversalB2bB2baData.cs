/*
 * Holds per-line data records for document ITC reversal rows nested in Gstr2B: a b2b record, a
 * b2ba record mapped to its own table, and a cdnr record mapped to another table. Every shown
 * setter follows one pattern. It compares the incoming value with its backing field, returns early
 * when they are equal, and otherwise stores the value and calls OnPropertyChanged with the
 * property's name, so listeners hear only real changes. NotMapped properties stay out of the
 * mapped tables, while Key and Required mark Id and Gstr2BId. No setter checks ranges or derives
 * one value from another; each value is stored exactly as given.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr2B : global::System.ComponentModel.INotifyPropertyChanged
    {
        #region b2b table definitions
        public partial class DocItcReversalB2bData : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing store for ItemNumber; as a plain int it starts at 0 and can never be null,
            /// unlike the amount fields below.
            /// </summary>
            private int _itemNumber;
            private double? _rate;
            /// <summary>
            /// sup is the backing field of TaxableValue; the property name, not the field name, is
            /// what listeners receive.
            /// </summary>
            private double? sup;
            private double? _igst;
            private double? _cgst;
            private double? _sgst;
            private double? _cess;
            /// <summary>
            /// Backing byte for ReconcilationFlag, so any value from 0 to 255 is accepted without
            /// checks.
            /// </summary>
            private byte _reconcilationFlag;
            private double? _totalAmount;
            private string _flag;
            private string _invoiceSourceType;
            private string _iRN;
            private DateTime? _irnGenDate;
            /// <summary>
            /// Holds the subscriber list behind the custom PropertyChanged accessors; NonSerialized
            /// keeps handler delegates out of binary serialization of the record.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            private string _iTCAvailability;
            /// <summary>
            /// sul backs ReasonItcUnavailability and sum backs DifferentialPercentage.
            /// </summary>
            private string sul;
            private double? sum;
            /// <summary>
            /// Reads and writes placeOfSupply; the setter raises "PlaceOfSupply" only when the text
            /// actually differs.
            /// </summary>
            public string PlaceOfSupply
            {
                get
                {
                    return placeOfSupply;
                }
                set
                {
                    // Ordinal comparison is case-sensitive, so changing "ka" to "KA" raises an
                    // event. Assigning null over null does not, while null and "" count as
                    // different values.
                    if (string.Equals(placeOfSupply, value, StringComparison.Ordinal)) return;
                    placeOfSupply = value;
                    OnPropertyChanged("PlaceOfSupply");
                }
            }

            /// <summary>
            /// Stores the reverse charge text as given. Setting the same string again raises no
            /// notification.
            /// </summary>
            public string ReverseCharge
            {
                get
                {
                    return reverseCharge;
                }
                set
                {
                    if (string.Equals(reverseCharge, value, StringComparison.Ordinal)) return;
                    reverseCharge = value;
                    OnPropertyChanged("ReverseCharge");
                }
            }

            /// <summary>
            /// Same ordinal-compare-then-notify pattern as the other string properties, backed by
            /// _iTCAvailability.
            /// </summary>
            public string ITCAvailability
            {
                get
                {
                    return _iTCAvailability;
                }
                set
                {
                    if (string.Equals(_iTCAvailability, value, StringComparison.Ordinal)) return;
                    _iTCAvailability = value;
                    OnPropertyChanged("ITCAvailability");
                }
            }


            /// <summary>
            /// Exposes sul under this name; the event string must stay "ReasonItcUnavailability" or
            /// bound listeners matching by name will miss updates.
            /// </summary>
            public string ReasonItcUnavailability
            {
                get
                {
                    return sul;
                }
                set
                {
                    if (string.Equals(sul, value, StringComparison.Ordinal)) return;
                    sul = value;
                    OnPropertyChanged("ReasonItcUnavailability");
                }
            }

            /// <summary>
            /// DefaultValue is metadata only and does not initialise sum, so a new record reports
            /// null here, not 0.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get
                {
                    return sum;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal and null versus 0 as different.
                    // Going from null to 0.0 therefore notifies, while 0.0 to 0.0 does not.
                    if (Nullable.Equals(sum, value)) return;
                    sum = value;
                    OnPropertyChanged("DifferentialPercentage");
                }
            }

            /// <summary>
            /// Plain int property; equality is a direct == check, so only a different number fires
            /// "ItemNumber".
            /// </summary>
            public int ItemNumber
            {
                get
                {
                    return _itemNumber;
                }
                set
                {
                    // The early return stops repeated assignments of the same number from flooding
                    // listeners with events.
                    if (this._itemNumber == value) return;
                    _itemNumber = value;
                    OnPropertyChanged("ItemNumber");
                }
            }

            /// <summary>
            /// Rate starts as null despite DefaultValue(0), because the attribute does not set the
            /// field.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get
                {
                    return _rate;
                }
                set
                {
                    // Example: a stored rate of 18.0 set to 18.0 returns here; set to 12.0 it
                    // stores the value and raises "Rate".
                    if (Nullable.Equals(_rate, value)) return;
                    _rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            /// <summary>
            /// TaxableValue is kept in sup; the property name and the field name differ, so renames
            /// must touch both this accessor and the event string.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get
                {
                    return sup;
                }
                set
                {
                    if (Nullable.Equals(sup, value)) return;
                    sup = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            /// <summary>
            /// Integrated tax amount as a nullable double; setting null after a number counts as a
            /// change and notifies.
            /// </summary>
            [DefaultValue(0)]
            public double? Igst
            {
                get
                {
                    return _igst;
                }
                set
                {
                    if (Nullable.Equals(_igst, value)) return;
                    _igst = value;
                    OnPropertyChanged("Igst");
                }
            }

            /// <summary>
            /// Same nullable compare-and-notify pattern as Igst, backed by _cgst.
            /// </summary>
            [DefaultValue(0)]
            public double? Cgst
            {
                get
                {
                    return _cgst;
                }
                set
                {
                    if (Nullable.Equals(_cgst, value)) return;
                    _cgst = value;
                    OnPropertyChanged("Cgst");
                }
            }

            /// <summary>
            /// Same nullable compare-and-notify pattern, backed by _sgst.
            /// </summary>
            [DefaultValue(0)]
            public double? Sgst
            {
                get
                {
                    return _sgst;
                }
                set
                {
                    if (Nullable.Equals(_sgst, value)) return;
                    _sgst = value;
                    OnPropertyChanged("Sgst");
                }
            }


            /// <summary>
            /// Cess amount; nothing here ties it to TaxableValue or Rate, so callers must keep
            /// these values consistent themselves.
            /// </summary>
            [DefaultValue(0)]
            public double? Cess
            {
                get
                {
                    return _cess;
                }
                set
                {
                    if (Nullable.Equals(_cess, value)) return;
                    _cess = value;
                    OnPropertyChanged("Cess");
                }
            }

            /// <summary>
            /// Byte-valued flag stored without interpretation; any byte is accepted.
            /// </summary>
            public byte ReconcilationFlag
            {
                get
                {
                    return _reconcilationFlag;
                }
                set
                {
                    // Direct byte comparison; assigning 3 over 3 is a no-op and raises nothing.
                    if (_reconcilationFlag == value) return;
                    _reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            /// <summary>
            /// NotMapped keeps TotalAmount out of any mapped table, so it must be recomputed or
            /// reassigned after loading a record.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get
                {
                    return _totalAmount;
                }
                set
                {
                    if (Nullable.Equals(_totalAmount, value)) return;
                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// NotMapped string; like TotalAmount it lives only in memory on this object.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get
                {
                    return _flag;
                }
                set
                {
                    if (string.Equals(_flag, value, StringComparison.Ordinal)) return;
                    _flag = value;
                    OnPropertyChanged("Flag");
                }
            }
            /// <summary>
            /// Stored as given and compared ordinally before notifying.
            /// </summary>
            public string InvoiceSourceType
            {
                get
                {
                    return _invoiceSourceType;
                }
                set
                {
                    if (string.Equals(_invoiceSourceType, value, StringComparison.Ordinal)) return;
                    _invoiceSourceType = value;
                    OnPropertyChanged("InvoiceSourceType");
                }
            }
            /// <summary>
            /// IRN text; null and "" count as different values, so switching between them raises
            /// "IRN".
            /// </summary>
            public string IRN
            {
                get
                {
                    return _iRN;
                }
                set
                {
                    if (string.Equals(_iRN, value, StringComparison.Ordinal)) return;
                    _iRN = value;
                    OnPropertyChanged("IRN");
                }
            }
            /// <summary>
            /// Nullable DateTime compared by Nullable.Equals, which uses DateTime.Equals and
            /// therefore ticks only. Two values with equal ticks but different Kind count as equal
            /// and raise no event.
            /// </summary>
            public DateTime? IrnGenDate
            {
                get
                {
                    return _irnGenDate;
                }
                set
                {
                    if (Nullable.Equals(_irnGenDate, value)) return;
                    _irnGenDate = value;
                    OnPropertyChanged("IrnGenDate");
                }
            }

            #region INotifyPropertyChanged Members
            /// <summary>
            /// Custom accessors route subscriptions into the NonSerialized _propertyChanged field
            /// instead of an implicit backing field.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Delegate combination means adding the same handler twice makes it run twice
                    // per change; each removal drops one occurrence.
                    _propertyChanged += value;
                }
                remove
                {
                    _propertyChanged -= value;
                }
            }

            /// <summary>
            /// Virtual, so a derived class can override it to intercept every property
            /// notification; each setter above calls it after storing the new value.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate into a local before the null check means a handler removed
                // between check and call cannot leave a null to invoke.
                PropertyChangedEventHandler handler = this._propertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }

        #endregion

        #region b2ba table definitions
        /// <summary>
        /// Maps this class to the named table; every property here without NotMapped becomes a
        /// column.
        /// </summary>
        [Table("FormGSTR2BDocItcReversalB2baData")]
        public class DocItcReversalB2baData : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing store for the key; 0 until assigned.
            /// </summary>
            private int _Id;
            /// <summary>
            /// Key marks Id as the primary key of the mapped table.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key]
            public int Id
            {
                get
                {
                    return _Id;
                }
                set
                {
                    if (_Id == value) return;
                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Backing store for Gstr2BId.
            /// </summary>
            private int _Gstr2BId;
            /// <summary>
            /// Required on an int column; since int cannot be null, an unset record still carries 0
            /// here.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            public int Gstr2BId
            {
                get
                {
                    return _Gstr2BId;
                }
                set
                {
                    if (_Gstr2BId == value) return;
                    _Gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            /// <summary>
            /// Ctin text stored verbatim; ordinal comparison means a casing change alone raises
            /// "Ctin".
            /// </summary>
            private string _Ctin;
            public string Ctin
            {
                get
                {
                    return _Ctin;
                }
                set
                {
                    if (string.Equals(_Ctin, value, StringComparison.Ordinal)) return;
                    _Ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            /// <summary>
            /// Trade name text, stored as given.
            /// </summary>
            private string _TradeName;
            public string TradeName
            {
                get
                {
                    return _TradeName;
                }
                set
                {
                    if (string.Equals(_TradeName, value, StringComparison.Ordinal)) return;
                    _TradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            /// <summary>
            /// Nullable date compared by ticks, so only a different instant, or a change to or from
            /// null, notifies.
            /// </summary>
            private DateTime? _SupplierFilingDate;
            public DateTime? SupplierFilingDate
            {
                get
                {
                    return _SupplierFilingDate;
                }
                set
                {
                    if (Nullable.Equals(_SupplierFilingDate, value)) return;
                    _SupplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }

            /// <summary>
            /// The filing period is free text with no format check in the setter.
            /// </summary>
            private string _SupplierFilingPeriod;
            public string SupplierFilingPeriod
            {
                get
                {
                    return _SupplierFilingPeriod;
                }
                set
                {
                    if (string.Equals(_SupplierFilingPeriod, value, StringComparison.Ordinal)) return;
                    _SupplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            /// <summary>
            /// The number of the document being amended, kept apart from InvoiceNumber so both can
            /// be held on one row.
            /// </summary>
            private string _OriginalInvoiceNumber;
            public string OriginalInvoiceNumber
            {
                get
                {
                    return _OriginalInvoiceNumber;
                }
                set
                {
                    if (string.Equals(_OriginalInvoiceNumber, value, StringComparison.Ordinal)) return;
                    _OriginalInvoiceNumber = value;
                    OnPropertyChanged("OriginalInvoiceNumber");
                }
            }

            /// <summary>
            /// Date paired with OriginalInvoiceNumber; null is allowed.
            /// </summary>
            private DateTime? _OriginalInvoiceDate;
            public DateTime? OriginalInvoiceDate
            {
                get
                {
                    return _OriginalInvoiceDate;
                }
                set
                {
                    if (Nullable.Equals(_OriginalInvoiceDate, value)) return;
                    _OriginalInvoiceDate = value;
                    OnPropertyChanged("OriginalInvoiceDate");
                }
            }

            /// <summary>
            /// Current invoice number, stored as given.
            /// </summary>
            private string _InvoiceNumber;
            public string InvoiceNumber
            {
                get
                {
                    return _InvoiceNumber;
                }
                set
                {
                    if (string.Equals(_InvoiceNumber, value, StringComparison.Ordinal)) return;
                    _InvoiceNumber = value;
                    OnPropertyChanged("InvoiceNumber");
                }
            }

            /// <summary>
            /// Invoice type text; no set of allowed values is enforced here.
            /// </summary>
            private string _InvoiceType;
            public string InvoiceType
            {
                get
                {
                    return _InvoiceType;
                }
                set
                {
                    if (string.Equals(_InvoiceType, value, StringComparison.Ordinal)) return;
                    _InvoiceType = value;
                    OnPropertyChanged("InvoiceType");
                }
            }

            /// <summary>
            /// Nullable invoice date with the same tick-based equality as the other dates.
            /// </summary>
            private DateTime? _InvoiceDate;
            public DateTime? InvoiceDate
            {
                get
                {
                    return _InvoiceDate;
                }
                set
                {
                    if (Nullable.Equals(_InvoiceDate, value)) return;
                    _InvoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// DefaultValue(0) does not initialise _InvoiceValue, so the column stays null until a
            /// value is set.
            /// </summary>
            private double? _InvoiceValue;
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get
                {
                    return _InvoiceValue;
                }
                set
                {
                    if (Nullable.Equals(_InvoiceValue, value)) return;
                    _InvoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }

            /// <summary>
            /// From here to Cess the b2ba record repeats the b2b record's line fields, each with
            /// its own backing field.
            /// </summary>
            private string _PlaceOfSupply;
            public string PlaceOfSupply
            {
                get
                {
                    return _PlaceOfSupply;
                }
                set
                {
                    if (string.Equals(_PlaceOfSupply, value, StringComparison.Ordinal)) return;
                    _PlaceOfSupply = value;
                    OnPropertyChanged("PlaceOfSupply");
                }
            }

            /// <summary>
            /// Reverse charge text, compared ordinally before notifying.
            /// </summary>
            private string _ReverseCharge;
            public string ReverseCharge
            {
                get
                {
                    return _ReverseCharge;
                }
                set
                {
                    if (string.Equals(_ReverseCharge, value, StringComparison.Ordinal)) return;
                    _ReverseCharge = value;
                    OnPropertyChanged("ReverseCharge");
                }
            }

            /// <summary>
            /// ITC availability text, stored as given.
            /// </summary>
            private string _ITCAvailability;
            public string ITCAvailability
            {
                get
                {
                    return _ITCAvailability;
                }
                set
                {
                    if (string.Equals(_ITCAvailability, value, StringComparison.Ordinal)) return;
                    _ITCAvailability = value;
                    OnPropertyChanged("ITCAvailability");
                }
            }


            /// <summary>
            /// Reason text with the same ordinal compare-and-notify pattern.
            /// </summary>
            private string _ReasonItcUnavailability;
            public string ReasonItcUnavailability
            {
                get
                {
                    return _ReasonItcUnavailability;
                }
                set
                {
                    if (string.Equals(_ReasonItcUnavailability, value, StringComparison.Ordinal)) return;
                    _ReasonItcUnavailability = value;
                    OnPropertyChanged("ReasonItcUnavailability");
                }
            }

            /// <summary>
            /// Nullable percentage; no range is enforced, so negative or very large values are
            /// stored unchanged.
            /// </summary>
            private double? _DifferentialPercentage;
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get
                {
                    return _DifferentialPercentage;
                }
                set
                {
                    if (Nullable.Equals(_DifferentialPercentage, value)) return;
                    _DifferentialPercentage = value;
                    OnPropertyChanged("DifferentialPercentage");
                }
            }

            /// <summary>
            /// Line item number; starts at 0 and compares with ==.
            /// </summary>
            private int _ItemNumber;
            public int ItemNumber
            {
                get
                {
                    return _ItemNumber;
                }
                set
                {
                    if (this._ItemNumber == value) return;
                    _ItemNumber = value;
                    OnPropertyChanged("ItemNumber");
                }
            }

            /// <summary>
            /// Nullable rate; a change from null to 0 still raises "Rate".
            /// </summary>
            private double? _Rate;
            [DefaultValue(0)]
            public double? Rate
            {
                get
                {
                    return _Rate;
                }
                set
                {
                    if (Nullable.Equals(_Rate, value)) return;
                    _Rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            /// <summary>
            /// Taxable value, stored as given with no link to Rate or the tax amounts.
            /// </summary>
            private double? _TaxableValue;
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get
                {
                    return _TaxableValue;
                }
                set
                {
                    if (Nullable.Equals(_TaxableValue, value)) return;
                    _TaxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            /// <summary>
            /// Integrated tax amount; Nullable.Equals governs whether "Igst" fires.
            /// </summary>
            private double? _Igst;
            [DefaultValue(0)]
            public double? Igst
            {
                get
                {
                    return _Igst;
                }
                set
                {
                    if (Nullable.Equals(_Igst, value)) return;
                    _Igst = value;
                    OnPropertyChanged("Igst");
                }
            }

            /// <summary>
            /// Central tax amount with the same pattern.
            /// </summary>
            private double? _Cgst;
            [DefaultValue(0)]
            public double? Cgst
            {
                get
                {
                    return _Cgst;
                }
                set
                {
                    if (Nullable.Equals(_Cgst, value)) return;
                    _Cgst = value;
                    OnPropertyChanged("Cgst");
                }
            }

            /// <summary>
            /// State tax amount with the same pattern.
            /// </summary>
            private double? _Sgst;
            [DefaultValue(0)]
            public double? Sgst
            {
                get
                {
                    return _Sgst;
                }
                set
                {
                    if (Nullable.Equals(_Sgst, value)) return;
                    _Sgst = value;
                    OnPropertyChanged("Sgst");
                }
            }


            /// <summary>
            /// Cess amount with the same pattern.
            /// </summary>
            private double? _Cess;
            [DefaultValue(0)]
            public double? Cess
            {
                get
                {
                    return _Cess;
                }
                set
                {
                    if (Nullable.Equals(_Cess, value)) return;
                    _Cess = value;
                    OnPropertyChanged("Cess");
                }
            }

            /// <summary>
            /// Byte flag backing ReconcilationFlag; range 0 to 255.
            /// </summary>
            private byte _ReconcilationFlag;
            public byte ReconcilationFlag
            {
                get
                {
                    return _ReconcilationFlag;
                }
                set
                {
                    if (_ReconcilationFlag == value) return;
                    _ReconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            /// <summary>
            /// NotMapped, so this total is not persisted with the row and reads back null after
            /// loading until it is set again.
            /// </summary>
            private double? _TotalAmount;
            [NotMapped]
            public double? TotalAmount
            {
                get
                {
                    return _TotalAmount;
                }
                set
                {
                    if (Nullable.Equals(_TotalAmount, value)) return;
                    _TotalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// NotMapped in-memory flag text.
            /// </summary>
            private string _Flag;
            [NotMapped]
            public string Flag
            {
                get
                {
                    return _Flag;
                }
                set
                {
                    if (string.Equals(_Flag, value, StringComparison.Ordinal)) return;
                    _Flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            #region INotifyPropertyChanged Members
            /// <summary>
            /// A field-like event; handlers added with += are run by OnPropertyChanged after every
            /// real change.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Virtual hook called by every setter in this class after the backing field is
            /// updated.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // With no subscribers nothing is raised and no event-args object is created.
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }

        #endregion

        #region cdnr table deifnitions
        [Table("FormGSTR2BDocItcReversalCdnrData")]
        public partial class DocItcReversalCdnrData : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing store for the cdnr record's key.
            /// </summary>
            private int _Id;
            /// <summary>
            /// Key marks Id as the primary key of the cdnr table.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key]
            public int Id
            {
                get
                {
                    return _Id;
                }
                set
                {
                    if (_Id == value) return;
                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Backing store for Gstr2BId on the cdnr record.
            /// </summary>
            private int _Gstr2BId;
            /// <summary>
            /// Required on an int; an unassigned record carries 0.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            public int Gstr2BId
            {
                get
                {
                    return _Gstr2BId;
                }
                set
                {
                    if (_Gstr2BId == value) return;
                    _Gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            /// <summary>
            /// Ctin text; ordinal compare before notifying.
            /// </summary>
            private string _Ctin;
            public string Ctin
            {
                get
                {
                    return _Ctin;
                }
                set
                {
                    if (string.Equals(_Ctin, value, StringComparison.Ordinal)) return;
                    _Ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            /// <summary>
            /// Trade name, stored as given.
            /// </summary>
            private string _TradeName;
            public string TradeName
            {
                get
                {
                    return _TradeName;
                }
                set
                {
                    if (string.Equals(_TradeName, value, StringComparison.Ordinal)) return;
                    _TradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            /// <summary>
            /// Nullable filing date compared by ticks.
            /// </summary>
            private DateTime? _SupplierFilingDate;
            public DateTime? SupplierFilingDate
            {
                get
                {
                    return _SupplierFilingDate;
                }
                set
                {
                    if (Nullable.Equals(_SupplierFilingDate, value)) return;
                    _SupplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }

            /// <summary>
            /// Filing period text with no format check.
            /// </summary>
            private string _SupplierFilingPeriod;
            public string SupplierFilingPeriod
            {
                get
                {
                    return _SupplierFilingPeriod;
                }
                set
                {
                    if (string.Equals(_SupplierFilingPeriod, value, StringComparison.Ordinal)) return;
                    _SupplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            /// <summary>
            /// The note number identifies the credit or debit note row in place of an invoice
            /// number.
            /// </summary>
            private string _NoteNumber;
            public string NoteNumber
            {
                get
                {
                    return _NoteNumber;
                }
                set
                {
                    if (string.Equals(_NoteNumber, value, StringComparison.Ordinal)) return;
                    _NoteNumber = value;
                    OnPropertyChanged("NoteNumber");
                }
            }

            /// <summary>
            /// Note type text; the setter accepts any string.
            /// </summary>
            private string _NoteType;
            public string NoteType
            {
                get
                {
                    return _NoteType;
                }
                set
                {
                    if (string.Equals(_NoteType, value, StringComparison.Ordinal)) return;
                    _NoteType = value;
                    OnPropertyChanged("NoteType");
                }
            }

            /// <summary>
            /// Note supply type text, stored as given.
            /// </summary>
            private string _NoteSupplyType;
            public string NoteSupplyType
            {
                get
                {
                    return _NoteSupplyType;
                }
                set
                {
                    if (string.Equals(_NoteSupplyType, value, StringComparison.Ordinal)) return;
                    _NoteSupplyType = value;
                    OnPropertyChanged("NoteSupplyType");
                }
            }

            /// <summary>
            /// Nullable note date; null is a valid state.
            /// </summary>
            private DateTime? _NoteDate;
            public DateTime? NoteDate
            {
                get
                {
                    return _NoteDate;
                }
                set
                {
                    if (Nullable.Equals(_NoteDate, value)) return;
                    _NoteDate = value;
                    OnPropertyChanged("NoteDate");
                }
            }

            /// <summary>
            /// DefaultValue(0) is metadata only, so NoteValue starts null.
            /// </summary>
            private double? _NoteValue;
            [DefaultValue(0)]
            public double? NoteValue
            {
                get
                {
                    return _NoteValue;
                }
                set
                {
                    if (Nullable.Equals(_NoteValue, value)) return;
                    _NoteValue = value;
                    OnPropertyChanged("NoteValue");
                }
            }

            /// <summary>
            /// Place of supply text, compared ordinally before notifying.
            /// </summary>
            private string _PlaceOfSupply;
            public string PlaceOfSupply
            {
                get
                {
                    return _PlaceOfSupply;
                }
                set
                {
                    if (string.Equals(_PlaceOfSupply, value, StringComparison.Ordinal)) return;
                    _PlaceOfSupply = value;
                    OnPropertyChanged("PlaceOfSupply");
                }
            }

            /// <summary>
            /// Backing fields for the rest of the cdnr line values, matching the names used by the
            /// b2b record for the same values.
            /// </summary>
            private string _reverseCharge;
            private string _iTCAvailability;
            private string _reasonItcUnavailability;
            private double? _differentialPercentage;
            private int _itemNumber;
            private double? _rate;
            private double? _taxableValue;
            private double? _igst;
            private double? _cgst;
            private double? _sgst;
            private double? _cess;
            /// <summary>
            /// Byte field; any value from 0 to 255 fits.
            /// </summary>
            private byte _reconcilationFlag;
            private double? _totalAmount;
            private string _flag;
            private string _invoiceSourceType;
            private string _iRN;
            /// <summary>
            /// Nullable date field that holds null until assigned.
            /// </summary>
            private DateTime? _irnGenDate;
            /// <summary>
            /// NonSerialized keeps the handler list out of binary serialization of the cdnr record.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;
        }
        #endregion
    }
}
