/*
 * Defines nested record types of Gstr2B: DocCdnraData, DocIsdData and DocIsdaData. Each keeps its
 * values in private fields and exposes them through properties that report changes through
 * INotifyPropertyChanged. Every setter shown follows one sequence: compare the incoming value with
 * the stored one and return when they match; otherwise store it and call OnPropertyChanged with
 * the property's own name, which passes that name to the subscribed handlers. DocIsdData and
 * DocIsdaData carry Table, Key and Required annotations that map them to named tables keyed by Id,
 * while properties marked NotMapped, such as TotalAmount and Flag, stay in memory only. Amounts
 * are nullable doubles, so a missing amount (null) is kept apart from an explicit zero.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {
        public partial class DocCdnraData : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing value for TotalAmount. The getter returns it unchanged and the setter
            /// assigns it, so nothing in this class derives it from the tax amounts.
            /// </summary>
            private double? sec;
            /// <summary>
            /// Holds the handlers added through the PropertyChanged accessors below. NonSerialized
            /// keeps the delegate out of serialized state for serializers that honor the attribute,
            /// so such a copy starts with no listeners.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// A nullable date, so null means no date and is distinct from every real DateTime
            /// value.
            /// </summary>
            public DateTime? NoteDate
            {
                get
                {
                    return _NoteDate;
                }

                set
                {
                    // Nullable Equals treats two nulls as equal, so setting null over null raises
                    // nothing. Null over a date, or a date over null, is unequal and goes on to
                    // store the value and notify.
                    if (_NoteDate.Equals(value)) return;

                    _NoteDate = value;
                    // The field is assigned before notifying, so a handler that reads NoteDate
                    // during the callback already sees the new value.
                    OnPropertyChanged("NoteDate");
                }
            }

            /// <summary>
            /// DefaultValue is descriptive metadata read by tools and serializers that look for it.
            /// It does not assign 0; the getter still returns whatever the backing field holds.
            /// </summary>
            [DefaultValue(0)]
            public double? NoteValue
            {
                get
                {
                    return _NoteValue;
                }

                set
                {
                    // Nullable double Equals compares through double.Equals, which treats NaN as
                    // equal to NaN, so storing NaN twice raises one event, not two. Example: with
                    // 100.0 stored, an incoming 100.0 returns here, while an incoming null does
                    // not.
                    if (_NoteValue.Equals(value)) return;

                    _NoteValue = value;
                    OnPropertyChanged("NoteValue");
                }
            }

            public string PlaceOfSupply
            {
                get
                {
                    return _PlaceOfSupply;
                }

                set
                {
                    // String == compares by value, ordinally and case-sensitively. So "Ab"
                    // replacing "ab" notifies, and switching between null and an empty string also
                    // notifies because they are not equal.
                    if (_PlaceOfSupply == value) return;

                    _PlaceOfSupply = value;
                    OnPropertyChanged("PlaceOfSupply");
                }
            }

            public string ReverseCharge
            {
                get
                {
                    return _ReverseCharge;
                }

                set
                {
                    if (_ReverseCharge == value) return;

                    _ReverseCharge = value;
                    OnPropertyChanged("ReverseCharge");
                }
            }

            public string ITCAvailability
            {
                get
                {
                    return _ITCAvailability;
                }

                set
                {
                    if (_ITCAvailability == value) return;

                    _ITCAvailability = value;
                    OnPropertyChanged("ITCAvailability");
                }
            }

            public string ReasonItcUnavailability
            {
                get
                {
                    return _ReasonItcUnavailability;
                }

                set
                {
                    if (_ReasonItcUnavailability == value) return;

                    _ReasonItcUnavailability = value;
                    OnPropertyChanged("ReasonItcUnavailability");
                }
            }

            /// <summary>
            /// Stored exactly as given; nothing here bounds it to a percentage range or checks it
            /// against Rate.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get
                {
                    return _DifferentialPercentage;
                }

                set
                {
                    if (_DifferentialPercentage.Equals(value)) return;

                    _DifferentialPercentage = value;
                    OnPropertyChanged("DifferentialPercentage");
                }
            }

            /// <summary>
            /// A plain int, so it reads 0 until set and cannot express "no item number"; the setter
            /// compares with ==.
            /// </summary>
            public int ItemNumber
            {
                get
                {
                    return _ItemNumber;
                }

                set
                {
                    if (_ItemNumber == value) return;

                    _ItemNumber = value;
                    OnPropertyChanged("ItemNumber");
                }
            }

            /// <summary>
            /// Rate is stored as given. No setter here recomputes TaxableValue, Igst, Cgst, Sgst or
            /// Cess when it changes, so each property notifies only for itself.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get
                {
                    return _Rate;
                }

                set
                {
                    if (_Rate.Equals(value)) return;

                    _Rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            [DefaultValue(0)]
            public double? TaxableValue
            {
                get
                {
                    return _TaxableValue;
                }

                set
                {
                    if (_TaxableValue.Equals(value)) return;

                    _TaxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            /// <summary>
            /// Each tax component keeps its own field and its own change event. Changing one does
            /// not raise events for the others or for TotalAmount.
            /// </summary>
            [DefaultValue(0)]
            public double? Igst
            {
                get
                {
                    return _Igst;
                }

                set
                {
                    if (_Igst.Equals(value)) return;

                    _Igst = value;
                    OnPropertyChanged("Igst");
                }
            }

            [DefaultValue(0)]
            public double? Cgst
            {
                get
                {
                    return _Cgst;
                }
                set
                {
                    if (_Cgst.Equals(value)) return;

                    _Cgst = value;
                    OnPropertyChanged("Cgst");
                }
            }

            [DefaultValue(0)]
            public double? Sgst
            {
                get
                {
                    return _Sgst;
                }

                set
                {
                    if (_Sgst.Equals(value)) return;

                    _Sgst = value;
                    OnPropertyChanged("Sgst");
                }
            }

            [DefaultValue(0)]
            public double? Cess
            {
                get
                {
                    return _Cess;
                }

                set
                {
                    if (_Cess.Equals(value)) return;

                    _Cess = value;
                    OnPropertyChanged("Cess");
                }
            }

            /// <summary>
            /// A byte, so only 0 to 255 fit. An int value must be cast when assigned, and in
            /// unchecked code an out-of-range cast wraps silently, for example 256 becomes 0.
            /// </summary>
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
            /// NotMapped excludes TotalAmount from mapping by object-relational mappers that honor
            /// it, such as Entity Framework. It is neither read from nor saved to the table, and
            /// after a load it holds only what code has assigned in memory.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get
                {
                    return sec;
                }

                set
                {
                    // The comparison runs on sec, yet the event below carries the name
                    // "TotalAmount". Bindings keyed on the property name therefore refresh even
                    // though the field has a different name.
                    if (sec.Equals(value)) return;

                    sec = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// Also NotMapped: a transient string with no column, compared by ordinal value like
            /// the other strings.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get
                {
                    return _Flag;
                }

                set
                {
                    if (_Flag == value) return;

                    _Flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            /// <summary>
            /// Stored as free text. The setter accepts any string, including null, without checking
            /// it against a fixed set of statuses.
            /// </summary>
            public string ImsStatus
            {
                get
                {
                    return _ImsStatus;
                }

                set
                {
                    if (_ImsStatus == value) return;

                    _ImsStatus = value;
                    OnPropertyChanged("ImsStatus");
                }
            }

            public string ItcRedReq
            {
                get
                {
                    return _ItcRedReq;
                }

                set
                {
                    if (_ItcRedReq == value) return;

                    _ItcRedReq = value;
                    OnPropertyChanged("ItcRedReq");
                }
            }

            /// <summary>
            /// The Decl amounts are fields separate from Igst, Sgst, Cgst and Cess. Setting one
            /// leaves its counterpart untouched and raises only its own name.
            /// </summary>
            [DefaultValue(0)]
            public double? DeclIgst
            {
                get
                {
                    return _DeclIgst;
                }

                set
                {
                    if (_DeclIgst.Equals(value)) return;

                    _DeclIgst = value;
                    OnPropertyChanged("DeclIgst");
                }
            }

            [DefaultValue(0)]
            public double? DeclSgst
            {
                get
                {
                    return _DeclSgst;
                }

                set
                {
                    if (_DeclSgst.Equals(value)) return;

                    _DeclSgst = value;
                    OnPropertyChanged("DeclSgst");
                }
            }

            [DefaultValue(0)]
            public double? DeclCgst
            {
                get
                {
                    return _DeclCgst;
                }

                set
                {
                    if (_DeclCgst.Equals(value)) return;

                    _DeclCgst = value;
                    OnPropertyChanged("DeclCgst");
                }
            }

            /// <summary>
            /// Compared with Nullable Equals like the other Decl amounts, so null over null and NaN
            /// over NaN count as no change.
            /// </summary>
            public double? DeclCess
            {
                get
                {
                    return _DeclCess;
                }

                set
                {
                    if (_DeclCess.Equals(value)) return;

                    _DeclCess = value;
                    OnPropertyChanged("DeclCess");
                }
            }

            /// <summary>
            /// Free text; an equal string is dropped, so re-entering the same remark raises
            /// nothing.
            /// </summary>
            public string Remarks
            {
                get
                {
                    return _Remarks;
                }

                set
                {
                    if (_Remarks == value) return;

                    _Remarks = value;
                    OnPropertyChanged("Remarks");
                }
            }

            /// <summary>
            /// Handlers are stored in the _propertyChanged delegate, so adding or removing a handler changes
            /// which listeners OnPropertyChanged reaches. Removing a handler that was never added
            /// has no effect.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Delegate combination appends to the list. Adding the same handler twice makes it
                // run twice for each change until it is removed twice.
                add
                {
                    _propertyChanged += value;
                }

                remove
                {
                    // Removal drops the last matching registration, so with duplicate
                    // subscriptions one removal leaves the earlier copy active.
                    _propertyChanged -= value;
                }
            }

            /// <summary>
            /// Public and virtual, so derived classes can add behavior and outside callers can
            /// raise a change for any name. The string is passed through unchecked, so a misspelled
            /// name notifies listeners about a property that does not exist.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local first means the null check and the call see the
                // same list, even if another thread removes the last handler in between.
                PropertyChangedEventHandler handler = _propertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Maps the class to that table. Unlike the other two types it is not partial, so all of
        /// its members are here.
        /// </summary>
        [Table("FormGSTR2BDocIsdData")]
        public class DocIsdData : INotifyPropertyChanged
        {
            /// <summary>
            /// One private backing field per property below. Each field is assigned only by its own
            /// property's setter.
            /// </summary>
            private int _id;
            private int _gstr2BId;
            private string _ctin;
            private string _tradeName;
            private DateTime? _supplierFilingDate;
            private string _supplierFilingPeriod;
            private string _documentType;
            private string _documentNumber;
            private DateTime? _documentDate;
            private string _originalInvoiceNumber;
            private DateTime? _originalInvoiceDate;
            private double? _igst;
            private double? _cgst;
            private double? _sgst;
            private double? _cess;
            private string _eligibleForITC;
            private byte _reconcilationFlag;
            /// <summary>
            /// _totalAmount and _flag back the NotMapped properties, so their values exist in
            /// memory only and are not restored when the row is loaded again.
            /// </summary>
            private double? _totalAmount;
            private string _flag;

            /// <summary>
            /// Key marks Id as the table's primary key. It is a non-nullable int, so an instance
            /// whose Id was never set reads 0.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return _id;
                }

                set
                {
                    if (_id == value) return;

                    _id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required on a non-nullable int: a value is always present, so validation accepts any
            /// number, including 0 when it was never set.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get
                {
                    return _gstr2BId;
                }

                set
                {
                    if (_gstr2BId == value) return;

                    _gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            /// <summary>
            /// Compared by ordinal string equality, so differences in case or surrounding spaces
            /// count as a change and are stored exactly as given.
            /// </summary>
            public string Ctin
            {
                get
                {
                    return _ctin;
                }

                set
                {
                    if (_ctin == value) return;

                    _ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            public string TradeName
            {
                get
                {
                    return _tradeName;
                }

                set
                {
                    if (_tradeName == value) return;

                    _tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            /// <summary>
            /// DateTime equality compares ticks and ignores Kind. Assigning a value with the same
            /// ticks but a different Kind returns early, and the stored Kind is kept.
            /// </summary>
            public DateTime? SupplierFilingDate
            {
                get
                {
                    return _supplierFilingDate;
                }

                set
                {
                    if (_supplierFilingDate.Equals(value)) return;

                    _supplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }

            /// <summary>
            /// A string, so the period format is whatever the caller supplies; no parsing or
            /// validation happens here.
            /// </summary>
            public string SupplierFilingPeriod
            {
                get
                {
                    return _supplierFilingPeriod;
                }

                set
                {
                    if (_supplierFilingPeriod == value) return;

                    _supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            public string DocumentType
            {
                get
                {
                    return _documentType;
                }

                set
                {
                    if (_documentType == value) return;

                    _documentType = value;
                    OnPropertyChanged("DocumentType");
                }
            }

            public string DocumentNumber
            {
                get
                {
                    return _documentNumber;
                }

                set
                {
                    if (_documentNumber == value) return;

                    _documentNumber = value;
                    OnPropertyChanged("DocumentNumber");
                }
            }

            public DateTime? DocumentDate
            {
                get
                {
                    return _documentDate;
                }

                set
                {
                    if (_documentDate.Equals(value)) return;

                    _documentDate = value;
                    OnPropertyChanged("DocumentDate");
                }
            }

            /// <summary>
            /// OriginalInvoiceNumber and OriginalInvoiceDate are independent; setting one never
            /// clears or checks the other.
            /// </summary>
            public string OriginalInvoiceNumber
            {
                get
                {
                    return _originalInvoiceNumber;
                }

                set
                {
                    if (_originalInvoiceNumber == value) return;

                    _originalInvoiceNumber = value;
                    OnPropertyChanged("OriginalInvoiceNumber");
                }
            }

            public DateTime? OriginalInvoiceDate
            {
                get
                {
                    return _originalInvoiceDate;
                }

                set
                {
                    if (_originalInvoiceDate.Equals(value)) return;

                    _originalInvoiceDate = value;
                    OnPropertyChanged("OriginalInvoiceDate");
                }
            }

            /// <summary>
            /// DefaultValue(0) does not initialize _igst, so a new instance reads null. When 0.0 is
            /// first assigned, that differs from null and raises an event.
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
                    if (_igst.Equals(value)) return;

                    _igst = value;
                    OnPropertyChanged("Igst");
                }
            }

            [DefaultValue(0)]
            public double? Cgst
            {
                get
                {
                    return _cgst;
                }

                set
                {
                    if (_cgst.Equals(value)) return;

                    _cgst = value;
                    OnPropertyChanged("Cgst");
                }
            }

            [DefaultValue(0)]
            public double? Sgst
            {
                get
                {
                    return _sgst;
                }

                set
                {
                    if (_sgst.Equals(value)) return;

                    _sgst = value;
                    OnPropertyChanged("Sgst");
                }
            }

            [DefaultValue(0)]
            public double? Cess
            {
                get
                {
                    return _cess;
                }

                set
                {
                    if (_cess.Equals(value)) return;

                    _cess = value;
                    OnPropertyChanged("Cess");
                }
            }

            public string EligibleForITC
            {
                get
                {
                    return _eligibleForITC;
                }

                set
                {
                    if (_eligibleForITC == value) return;

                    _eligibleForITC = value;
                    OnPropertyChanged("EligibleForITC");
                }
            }

            /// <summary>
            /// Same byte range and cast rules as ReconcilationFlag in DocCdnraData; the setter
            /// compares with ==.
            /// </summary>
            public byte ReconcilationFlag
            {
                get
                {
                    return _reconcilationFlag;
                }

                set
                {
                    if (_reconcilationFlag == value) return;

                    _reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            /// <summary>
            /// NotMapped and only ever assigned, never computed from Igst, Cgst, Sgst or Cess.
            /// Setting a component leaves it as it was.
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
                    if (_totalAmount.Equals(value)) return;

                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            [NotMapped]
            public string Flag
            {
                get
                {
                    return _flag;
                }

                set
                {
                    if (_flag == value) return;

                    _flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            /// <summary>
            /// A field-like event. Handlers combine and remove the same way as the explicit
            /// accessors in DocCdnraData, and a duplicate subscription runs once per registration.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;
            public virtual void OnPropertyChanged(string propertyName)
            {
                // With no subscribers the check fails and nothing is invoked, so setters can run
                // on objects nobody observes.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [Table("FormGSTR2BDocIsdaData")]
        public partial class DocIsdaData : INotifyPropertyChanged
        {
            private int _id;
            private int _gstr2BId;
            private string _ctin;
            private string _tradeName;
            /// <summary>
            /// sfl holds the value of SupplierFilingDate.
            /// </summary>
            private DateTime? sfl;
            private string _supplierFilingPeriod;
            /// <summary>
            /// sfn holds the value of OriginalDocumentType.
            /// </summary>
            private string sfn;
            private string _originalDocumentNumber;
            private DateTime? _originalDocumentDate;
            private string _documentType;
            private string _documentNumber;
            private DateTime? _documentDate;
            private string _originalInvoiceNumber;
            private DateTime? _originalInvoiceDate;
            private double? _igst;
            private double? _cgst;
            private double? _sgst;
            private double? _cess;
            private string _eligibleForITC;
            private byte _reconcilationFlag;
            private double? _totalAmount;
            private string _flag;
            /// <summary>
            /// The subscriber delegate is marked NonSerialized, so serializers that honor the
            /// attribute skip it.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            /// <summary>
            /// Key marks Id as the primary key of FormGSTR2BDocIsdaData; it reads 0 until assigned.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return _id;
                }

                set
                {
                    if (_id == value) return;

                    _id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Non-nullable, so Required is always met, even by 0.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get
                {
                    return _gstr2BId;
                }

                set
                {
                    if (_gstr2BId == value) return;

                    _gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            public string Ctin
            {
                get
                {
                    return _ctin;
                }

                set
                {
                    if (_ctin == value) return;

                    _ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            public string TradeName
            {
                get
                {
                    return _tradeName;
                }

                set
                {
                    if (_tradeName == value) return;

                    _tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            /// <summary>
            /// The getter and setter use sfl, while the event names SupplierFilingDate, so
            /// listeners receive the property name.
            /// </summary>
            public DateTime? SupplierFilingDate
            {
                get
                {
                    return sfl;
                }

                set
                {
                    if (sfl.Equals(value)) return;

                    sfl = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }

            public string SupplierFilingPeriod
            {
                get
                {
                    return _supplierFilingPeriod;
                }

                set
                {
                    if (_supplierFilingPeriod == value) return;

                    _supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            /// <summary>
            /// Backed by sfn; the change event carries "OriginalDocumentType" so bindings on that
            /// name refresh.
            /// </summary>
            public string OriginalDocumentType
            {
                get
                {
                    return sfn;
                }

                set
                {
                    if (sfn == value) return;

                    sfn = value;
                    OnPropertyChanged("OriginalDocumentType");
                }
            }

            public string OriginalDocumentNumber
            {
                get
                {
                    return _originalDocumentNumber;
                }

                set
                {
                    if (_originalDocumentNumber == value) return;

                    _originalDocumentNumber = value;
                    OnPropertyChanged("OriginalDocumentNumber");
                }
            }

            /// <summary>
            /// OriginalDocumentDate is kept apart from OriginalInvoiceDate and DocumentDate. Each
            /// has its own field and event, and none is copied into another.
            /// </summary>
            public DateTime? OriginalDocumentDate
            {
                get
                {
                    return _originalDocumentDate;
                }

                set
                {
                    if (_originalDocumentDate.Equals(value)) return;

                    _originalDocumentDate = value;
                    OnPropertyChanged("OriginalDocumentDate");
                }
            }

            public string DocumentType
            {
                get
                {
                    return _documentType;
                }

                set
                {
                    if (_documentType == value) return;

                    _documentType = value;
                    OnPropertyChanged("DocumentType");
                }
            }

            public string DocumentNumber
            {
                get
                {
                    return _documentNumber;
                }

                set
                {
                    if (_documentNumber == value) return;

                    _documentNumber = value;
                    OnPropertyChanged("DocumentNumber");
                }
            }

            public DateTime? DocumentDate
            {
                get
                {
                    return _documentDate;
                }

                set
                {
                    if (_documentDate.Equals(value)) return;

                    _documentDate = value;
                    OnPropertyChanged("DocumentDate");
                }
            }

            /// <summary>
            /// OriginalInvoiceNumber is stored separately from OriginalDocumentNumber; neither
            /// setter writes the other.
            /// </summary>
            public string OriginalInvoiceNumber
            {
                get
                {
                    return _originalInvoiceNumber;
                }

                set
                {
                    if (_originalInvoiceNumber == value) return;

                    _originalInvoiceNumber = value;
                    OnPropertyChanged("OriginalInvoiceNumber");
                }
            }

            public DateTime? OriginalInvoiceDate
            {
                get
                {
                    return _originalInvoiceDate;
                }

                set
                {
                    if (_originalInvoiceDate.Equals(value)) return;

                    _originalInvoiceDate = value;
                    OnPropertyChanged("OriginalInvoiceDate");
                }
            }

            /// <summary>
            /// The same Nullable Equals rule applies: null over null and NaN over NaN are no
            /// change, and 0.0 over null is a change.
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
                    if (_igst.Equals(value)) return;

                    _igst = value;
                    OnPropertyChanged("Igst");
                }
            }

            /// <summary>
            /// Raises only "Cgst"; no total or other component is updated when it changes.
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
                    if (_cgst.Equals(value)) return;

                    _cgst = value;
                    OnPropertyChanged("Cgst");
                }
            }
        }
    }
}
