/*
 * Defines three data holders nested in the partial Gstr2B class. Each keeps its values in private
 * backing fields and exposes them through properties. Every setter returns early when the new
 * value equals the stored one; otherwise it stores the value and calls OnPropertyChanged with the
 * property's name, so listeners such as bound views hear only real changes and not repeated
 * assignments. The Table, Key, Required and NotMapped attributes describe how the DocEcomaRejData
 * and DocItcReversalB2bRejData rows map to database columns. DocEcomRejData carries no table
 * mapping at all. Instances share no state, and no call order is needed.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core {
    [Table("FormGSTR2B")]
    public partial class Gstr2B : INotifyPropertyChanged {
        public partial class DocEcomRejData : INotifyPropertyChanged {
            /// <summary>
            /// Nullable amounts start as null, not zero, because the DefaultValue(0) attributes on
            /// the matching properties do not assign these fields.
            /// </summary>
            private double? _taxableValue;
            private double? _igst;
            private double? _cgst;
            private double? _sgst;
            private double? _cess;
            /// <summary>
            /// Not nullable, so the reconciliation flag starts at 0 and can only hold values from 0
            /// to 255.
            /// </summary>
            private Byte _reconcilationFlag;
            private double? _TotalAmount;
            private string _flag;
            private string _InvoiceSourceType;
            private string _IRN;
            /// <summary>
            /// Null means no generation date is known, which is distinct from any real DateTime
            /// value.
            /// </summary>
            private DateTime? _IrnGenDate;
            private string _ImsStatus;
            private string _remarks;
            #region Public Properties

            /// <summary>
            /// DefaultValue(0) is metadata for designers and serializers that read it. It does not
            /// initialize _taxableValue, which stays null until something assigns it.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue {
                get { return _taxableValue; }
                // Equals(object, object) boxes both nullables. Null against null compares equal,
                // so assigning null twice raises nothing, and 5.0 over 5.0 returns early. Because
                // double.Equals treats NaN as equal to NaN, assigning NaN over NaN is also silent.
                set { if(Equals(_taxableValue, value)) return; _taxableValue = value; OnPropertyChanged("TaxableValue"); }
            }
            [DefaultValue(0)]
            public double? Igst {
                get { return _igst; }
                set { if(Equals(_igst, value)) return; _igst = value; OnPropertyChanged("Igst"); }
            }
            [DefaultValue(0)]
            public double? Cgst {
                get { return _cgst; }
                set { if(Equals(_cgst, value)) return; _cgst = value; OnPropertyChanged("Cgst"); }
            }
            [DefaultValue(0)]
            public double? Sgst {
                get { return _sgst; }
                set { if(Equals(_sgst, value)) return; _sgst = value; OnPropertyChanged("Sgst"); }
            }
            [DefaultValue(0)]
            public double? Cess {
                get { return _cess; }
                set { if(Equals(_cess, value)) return; _cess = value; OnPropertyChanged("Cess"); }
            }
            public Byte ReconcilationFlag {
                get { return _reconcilationFlag; }
                // Plain == is enough here because a byte cannot be null. Assigning 3 over 3
                // returns without notifying.
                set { if(_reconcilationFlag == value) return; _reconcilationFlag = value; OnPropertyChanged("ReconcilationFlag"); }
            }
            /// <summary>
            /// NotMapped keeps TotalAmount out of the table mapping, so its value is not stored
            /// with the row. It changes only when a caller assigns it, because nothing in this
            /// class sums the tax amounts into it.
            /// </summary>
            [NotMapped]
            public double? TotalAmount {
                get { return _TotalAmount; }
                set { if(Equals(_TotalAmount, value)) return; _TotalAmount = value; OnPropertyChanged("TotalAmount"); }
            }
            /// <summary>
            /// Also excluded from mapping, so Flag only carries a value on the in-memory object.
            /// </summary>
            [NotMapped]
            public string Flag {
                get { return _flag; }
                // The ordinal comparison is case-sensitive and ignores culture. Changing "a" to
                // "A" raises PropertyChanged, and replacing null with an empty string also counts
                // as a change.
                set { if(string.Equals(_flag, value, StringComparison.Ordinal)) return; _flag = value; OnPropertyChanged("Flag"); }
            }
            public string InvoiceSourceType {
                get { return _InvoiceSourceType; }
                set { if(string.Equals(_InvoiceSourceType, value, StringComparison.Ordinal)) return; _InvoiceSourceType = value; OnPropertyChanged("InvoiceSourceType"); }
            }
            /// <summary>
            /// Irn number
            /// </summary>
            public string IRN {
                get { return _IRN; }
                set { if(string.Equals(_IRN, value, StringComparison.Ordinal)) return; _IRN = value; OnPropertyChanged("IRN"); }
            }
            /// <summary>
            /// Irn Generated Date
            /// </summary>
            public DateTime? IrnGenDate {
                get { return _IrnGenDate; }
                // DateTime.Equals compares ticks only, so replacing a date with one of equal ticks
                // but a different Kind returns early without notifying.
                set { if(Equals(_IrnGenDate, value)) return; _IrnGenDate = value; OnPropertyChanged("IrnGenDate"); }
            }
            public string ImsStatus {
                get { return _ImsStatus; }
                set { if(string.Equals(_ImsStatus, value, StringComparison.Ordinal)) return; _ImsStatus = value; OnPropertyChanged("ImsStatus"); }
            }
            public string Remarks {
                get { return _remarks; }
                set { if(string.Equals(_remarks, value, StringComparison.Ordinal)) return; _remarks = value; OnPropertyChanged("Remarks"); }
            }

            #endregion Public Properties

            #region Public Methods

            /// <summary>
            /// The field: target applies NonSerialized to the compiler-generated delegate field
            /// behind the event. Formatters that honor the attribute therefore skip the
            /// subscribers, and the event is null after deserialization.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Copying the delegate to a local first means that a handler removed on another
            /// thread, between the null check and the call, cannot leave a null to invoke. With no
            /// subscribers, nothing happens. Because the method is public and virtual, callers can
            /// raise it for any name, and derived types can override it.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName) {
                PropertyChangedEventHandler handler = PropertyChanged;
                if(handler != null) {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            #endregion Public Methods
        }
        /// <summary>
        /// Table maps this class to the named table. Besides tax amounts like those in
        /// DocEcomRejData, it carries identity, supplier, invoice and declared-amount columns.
        /// </summary>
        [Table("FormGSTR2BDocEcomaRejectedData")]
        public class DocEcomaRejData : INotifyPropertyChanged {
            #region Fields

            /// <summary>
            /// Id and Gstr2BId are plain ints, so both start at 0 rather than null.
            /// </summary>
            private int _Id;
            private int _Gstr2BId;
            private string _Ctin;
            private string _TradeName;
            private DateTime? _SupplierFilingDate;
            private string _SupplierFilingPeriod;
            private string _OriginalInvoiceNumber;
            private DateTime? _OriginalInvoiceDate;
            private string _InvoiceNumber;
            private string _InvoiceType;
            private DateTime? _InvoiceDate;
            private double? _InvoiceValue;
            private string _PlaceOfSupply;
            private string _ReverseCharge;
            private string _ITCAvailability;
            private string _ReasonItcUnavailability;
            private double? _DifferentialPercentage;
            private int _ItemNumber;
            private double? _Rate;
            private double? _TaxableValue;
            private double? _Igst;
            private double? _Cgst;
            private double? _Sgst;
            private double? _Cess;
            private byte _ReconcilationFlag;
            private double? _TotalAmount;
            private string _flag;
            private string _ImsStatus;
            private string _ItcRedReq;
            private double? _DeclIgst;
            private double? _DeclSgst;
            private double? _DeclCgst;
            private double? _DeclCess;
            private string _Remarks;

            #endregion Fields

            #region Public Properties

            /// <summary>
            /// Key marks Id as the primary key of the mapped table. A new instance has Id 0 until a
            /// value is assigned.
            /// </summary>
            [Key]
            public int Id {
                get { return _Id; }
                set { if(_Id == value) return; _Id = value; OnPropertyChanged("Id"); }
            }
            /// <summary>
            /// Required only rejects null, and an int is never null, so a Gstr2BId of 0 still
            /// passes validation. The link to a Gstr2B record exists only by value, as this class
            /// has no navigation property.
            /// </summary>
            [Required]
            public int Gstr2BId {
                get { return _Gstr2BId; }
                set { if(_Gstr2BId == value) return; _Gstr2BId = value; OnPropertyChanged("Gstr2BId"); }
            }
            public string Ctin {
                get { return _Ctin; }
                // Ctin and the other string setters below compare ordinally, so a value differing
                // only in letter case is treated as new and raises PropertyChanged.
                set { if(string.Equals(_Ctin, value, StringComparison.Ordinal)) return; _Ctin = value; OnPropertyChanged("Ctin"); }
            }
            public string TradeName {
                get { return _TradeName; }
                set { if(string.Equals(_TradeName, value, StringComparison.Ordinal)) return; _TradeName = value; OnPropertyChanged("TradeName"); }
            }
            public DateTime? SupplierFilingDate {
                get { return _SupplierFilingDate; }
                // A null filing date replaced by a real date, or the reverse, always notifies,
                // because Equals of null and a boxed DateTime is false.
                set { if(Equals(_SupplierFilingDate, value)) return; _SupplierFilingDate = value; OnPropertyChanged("SupplierFilingDate"); }
            }
            public string SupplierFilingPeriod {
                get { return _SupplierFilingPeriod; }
                set { if(string.Equals(_SupplierFilingPeriod, value, StringComparison.Ordinal)) return; _SupplierFilingPeriod = value; OnPropertyChanged("SupplierFilingPeriod"); }
            }
            public string OriginalInvoiceNumber {
                get { return _OriginalInvoiceNumber; }
                set { if(string.Equals(_OriginalInvoiceNumber, value, StringComparison.Ordinal)) return; _OriginalInvoiceNumber = value; OnPropertyChanged("OriginalInvoiceNumber"); }
            }
            public DateTime? OriginalInvoiceDate {
                get { return _OriginalInvoiceDate; }
                set { if(Equals(_OriginalInvoiceDate, value)) return; _OriginalInvoiceDate = value; OnPropertyChanged("OriginalInvoiceDate"); }
            }
            public string InvoiceNumber {
                get { return _InvoiceNumber; }
                set { if(string.Equals(_InvoiceNumber, value, StringComparison.Ordinal)) return; _InvoiceNumber = value; OnPropertyChanged("InvoiceNumber"); }
            }
            public string InvoiceType {
                get { return _InvoiceType; }
                set { if(string.Equals(_InvoiceType, value, StringComparison.Ordinal)) return; _InvoiceType = value; OnPropertyChanged("InvoiceType"); }
            }
            public DateTime? InvoiceDate {
                get { return _InvoiceDate; }
                set { if(Equals(_InvoiceDate, value)) return; _InvoiceDate = value; OnPropertyChanged("InvoiceDate"); }
            }
            /// <summary>
            /// Like the other DefaultValue(0) amounts, InvoiceValue stays null on a new instance;
            /// code summing these values must handle null explicitly.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue {
                get { return _InvoiceValue; }
                set { if(Equals(_InvoiceValue, value)) return; _InvoiceValue = value; OnPropertyChanged("InvoiceValue"); }
            }
            public string PlaceOfSupply {
                get { return _PlaceOfSupply; }
                set { if(string.Equals(_PlaceOfSupply, value, StringComparison.Ordinal)) return; _PlaceOfSupply = value; OnPropertyChanged("PlaceOfSupply"); }
            }
            public string ReverseCharge {
                get { return _ReverseCharge; }
                set { if(string.Equals(_ReverseCharge, value, StringComparison.Ordinal)) return; _ReverseCharge = value; OnPropertyChanged("ReverseCharge"); }
            }
            public string ITCAvailability {
                get { return _ITCAvailability; }
                set { if(string.Equals(_ITCAvailability, value, StringComparison.Ordinal)) return; _ITCAvailability = value; OnPropertyChanged("ITCAvailability"); }
            }
            public string ReasonItcUnavailability {
                get { return _ReasonItcUnavailability; }
                set { if(string.Equals(_ReasonItcUnavailability, value, StringComparison.Ordinal)) return; _ReasonItcUnavailability = value; OnPropertyChanged("ReasonItcUnavailability"); }
            }
            /// <summary>
            /// Nullable like the amounts: null means no percentage was given, while 0 is a stored
            /// value.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercentage {
                get { return _DifferentialPercentage; }
                set { if(Equals(_DifferentialPercentage, value)) return; _DifferentialPercentage = value; OnPropertyChanged("DifferentialPercentage"); }
            }
            /// <summary>
            /// ItemNumber is an int, so a new row reports item 0 until it is assigned.
            /// </summary>
            public int ItemNumber {
                get { return _ItemNumber; }
                set { if(_ItemNumber == value) return; _ItemNumber = value; OnPropertyChanged("ItemNumber"); }
            }
            [DefaultValue(0)]
            public double? Rate {
                get { return _Rate; }
                set { if(Equals(_Rate, value)) return; _Rate = value; OnPropertyChanged("Rate"); }
            }
            [DefaultValue(0)]
            public double? TaxableValue {
                get { return _TaxableValue; }
                set { if(Equals(_TaxableValue, value)) return; _TaxableValue = value; OnPropertyChanged("TaxableValue"); }
            }
            [DefaultValue(0)]
            public double? Igst {
                get { return _Igst; }
                set { if(Equals(_Igst, value)) return; _Igst = value; OnPropertyChanged("Igst"); }
            }
            [DefaultValue(0)]
            public double? Cgst {
                get { return _Cgst; }
                set { if(Equals(_Cgst, value)) return; _Cgst = value; OnPropertyChanged("Cgst"); }
            }
            [DefaultValue(0)]
            public double? Sgst {
                get { return _Sgst; }
                set { if(Equals(_Sgst, value)) return; _Sgst = value; OnPropertyChanged("Sgst"); }
            }
            [DefaultValue(0)]
            public double? Cess {
                get { return _Cess; }
                set { if(Equals(_Cess, value)) return; _Cess = value; OnPropertyChanged("Cess"); }
            }
            /// <summary>
            /// Unlike the nullable amounts, the flag always has a value, and 0 is both its starting
            /// state and a value it can be set to.
            /// </summary>
            public byte ReconcilationFlag {
                get { return _ReconcilationFlag; }
                set { if(_ReconcilationFlag == value) return; _ReconcilationFlag = value; OnPropertyChanged("ReconcilationFlag"); }
            }
            /// <summary>
            /// Being NotMapped, TotalAmount and Flag are kept only on the object and are not
            /// written with the row. Each setter still raises PropertyChanged so bindings update.
            /// </summary>
            [NotMapped]
            public double? TotalAmount {
                get { return _TotalAmount; }
                set { if(Equals(_TotalAmount, value)) return; _TotalAmount = value; OnPropertyChanged("TotalAmount"); }
            }
            [NotMapped]
            public string Flag {
                get { return _flag; }
                set { if(string.Equals(_flag, value, StringComparison.Ordinal)) return; _flag = value; OnPropertyChanged("Flag"); }
            }
            /// <summary>
            /// ImsStatus and ItcRedReq are free-form strings; the setters accept any value,
            /// including null and empty, without checks.
            /// </summary>
            public string ImsStatus {
                get { return _ImsStatus; }
                set { if(string.Equals(_ImsStatus, value, StringComparison.Ordinal)) return; _ImsStatus = value; OnPropertyChanged("ImsStatus"); }
            }
            public string ItcRedReq {
                get { return _ItcRedReq; }
                set { if(string.Equals(_ItcRedReq, value, StringComparison.Ordinal)) return; _ItcRedReq = value; OnPropertyChanged("ItcRedReq"); }
            }
            /// <summary>
            /// The declared amounts follow the same pattern as the tax amounts. Each starts as
            /// null, and each notifies only when the boxed value differs.
            /// </summary>
            [DefaultValue(0)]
            public double? DeclIgst {
                get { return _DeclIgst; }
                set { if(Equals(_DeclIgst, value)) return; _DeclIgst = value; OnPropertyChanged("DeclIgst"); }
            }
            [DefaultValue(0)]
            public double? DeclSgst {
                get { return _DeclSgst; }
                set { if(Equals(_DeclSgst, value)) return; _DeclSgst = value; OnPropertyChanged("DeclSgst"); }
            }
            [DefaultValue(0)]
            public double? DeclCgst {
                get { return _DeclCgst; }
                set { if(Equals(_DeclCgst, value)) return; _DeclCgst = value; OnPropertyChanged("DeclCgst"); }
            }
            /// <summary>
            /// The setter behaves like the other declared amounts: null to null is silent, and any
            /// change in value raises PropertyChanged("DeclCess").
            /// </summary>
            public double? DeclCess {
                get { return _DeclCess; }
                set { if(Equals(_DeclCess, value)) return; _DeclCess = value; OnPropertyChanged("DeclCess"); }
            }
            public string Remarks {
                get { return _Remarks; }
                set { if(string.Equals(_Remarks, value, StringComparison.Ordinal)) return; _Remarks = value; OnPropertyChanged("Remarks"); }
            }

            #endregion Public Properties

            #region Events

            /// <summary>
            /// As in DocEcomRejData, the subscriber list is excluded from serialization by
            /// formatters that honor NonSerialized.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            #endregion Events

            #region Public Methods

            /// <summary>
            /// Invoked synchronously on the calling thread from every setter above, so handlers run
            /// before the setter returns and see the new value already stored.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName) {
                PropertyChangedEventHandler handler = PropertyChanged;
                if(handler != null) {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            #endregion Public Methods
        }
        [Table("FormGSTR2BDocItcReversalB2bRejectedData")]
        public partial class DocItcReversalB2bRejData : INotifyPropertyChanged {
            #region Fields

            /// <summary>
            /// The backing fields start at their type defaults: 0 for Id, Gstr2BId and ItemNumber,
            /// and null for the strings, dates and amounts.
            /// </summary>
            private int _Id;
            private int _Gstr2BId;
            private string _Ctin;
            private string _TradeName;
            private DateTime? _SupplierFilingDate;
            private string _SupplierFilingPeriod;
            private string _InvoiceNumber;
            private string _InvoiceType;
            private DateTime? _InvoiceDate;
            private double? _InvoiceValue;
            private string _PlaceOfSupply;
            private string _ReverseCharge;
            private string _ItcReversalIdentifier;
            private string _ItcReductionReq;
            private double? _DifferentialPercentage;
            private int _ItemNumber;
            private double? _Rate;
            private double? _TaxableValue;
            private double? _Igst;
            private double? _Cgst;
            private double? _Sgst;
            private double? _Cess;
            private byte _ReconcilationFlag;
            private double? _TotalAmount;
            private string _flag;
            private string _ImsStatus;
            private string _ItcRedReq;
            private DateTime? _DeclIgst;

            #endregion Fields

            #region Public Properties

            /// <summary>
            /// Key makes Id the primary key of the mapped table; a new instance holds 0 until a
            /// value is set.
            /// </summary>
            [Key]
            public int Id {
                get { return _Id; }
                set { if(_Id == value) return; _Id = value; OnPropertyChanged("Id"); }
            }
            /// <summary>
            /// As with the other class, Required cannot reject a 0 here, because the int never
            /// holds null.
            /// </summary>
            [Required]
            public int Gstr2BId {
                get { return _Gstr2BId; }
                set { if(_Gstr2BId == value) return; _Gstr2BId = value; OnPropertyChanged("Gstr2BId"); }
            }
            public string Ctin {
                get { return _Ctin; }
                set { if(string.Equals(_Ctin, value, StringComparison.Ordinal)) return; _Ctin = value; OnPropertyChanged("Ctin"); }
            }
            public string TradeName {
                get { return _TradeName; }
                set { if(string.Equals(_TradeName, value, StringComparison.Ordinal)) return; _TradeName = value; OnPropertyChanged("TradeName"); }
            }
            /// <summary>
            /// Equal ticks with different DateTime Kind values compare equal here, so such an
            /// assignment returns early without raising PropertyChanged.
            /// </summary>
            public DateTime? SupplierFilingDate {
                get { return _SupplierFilingDate; }
                set { if(Equals(_SupplierFilingDate, value)) return; _SupplierFilingDate = value; OnPropertyChanged("SupplierFilingDate"); }
            }
            public string SupplierFilingPeriod {
                get { return _SupplierFilingPeriod; }
                set { if(string.Equals(_SupplierFilingPeriod, value, StringComparison.Ordinal)) return; _SupplierFilingPeriod = value; OnPropertyChanged("SupplierFilingPeriod"); }
            }
            /// <summary>
            /// The comparison is ordinal, so invoice numbers that differ only in letter case or
            /// trailing spaces are stored as a change and announced to listeners.
            /// </summary>
            public string InvoiceNumber {
                get { return _InvoiceNumber; }
                set { if(string.Equals(_InvoiceNumber, value, StringComparison.Ordinal)) return; _InvoiceNumber = value; OnPropertyChanged("InvoiceNumber"); }
            }
            /// <summary>
            /// InvoiceType follows the same early-return rule: only a value that differs ordinally
            /// from the stored one is stored and reported through OnPropertyChanged.
            /// </summary>
            public string InvoiceType {
                get { return _InvoiceType; }
                set { if(string.Equals(_InvoiceType, value, StringComparison.Ordinal)) return; _InvoiceType = value; OnPropertyChanged("InvoiceType"); }
            }

            #endregion Public Properties

        }
    }
}
