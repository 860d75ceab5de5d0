/*
 * Defines two row classes nested in Gstr2B, DocEcomData and DocEcomaData, each mapped by
 * data-annotation attributes to its own table and each holding a flat set of identifier, supplier,
 * invoice, tax-amount and status fields. Every property follows one pattern: the getter returns a
 * private backing field, and the setter compares the incoming value with the stored one, returns
 * early when they match, and otherwise stores it and then calls OnPropertyChanged with the
 * property's name. The two classes share most columns. DocEcomaData adds original-invoice fields
 * and ItcRedReq, and it lacks InvoiceSourceType, IRN, IrnGenDate and Remarks. Each class has two
 * properties marked NotMapped that live only on the in-memory object.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {
        /// <summary>
        /// The Table attribute fixes the table name apart from the class name, so renaming
        /// DocEcomData doesn't move its rows. The sibling class maps to a separate table whose name
        /// differs from this one by a single letter, so check which table a change targets.
        /// </summary>
        [Table("FormGSTR2BDocEcomData")]
        public class DocEcomData : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields start at their type defaults: 0 for the int and byte fields, and null
            /// for every string, DateTime? and double?. Constructing a row raises no notifications;
            /// only setters that change a value do.
            /// </summary>
            private int _Id;
            /// <summary>
            /// Key marks Id as the primary key for the mapping layer. The setter itself accepts any
            /// int, including 0 and negatives, and does no uniqueness check.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return _Id;
                }
                set
                {
                    // The early return limits notifications to real changes. Assigning 5 and then
                    // 5 again raises one event for the first assignment and none for the second. A
                    // listener that writes the same value back therefore stops after one round
                    // instead of looping.
                    if (_Id == value)
                        return;
                    _Id = value;
                    // The field is written before the notification, so handlers that read Id see
                    // the new value. If a handler throws, the exception leaves the setter, but the
                    // new value is already stored.
                    OnPropertyChanged("Id");
                }
            }

            private int _Gstr2BId;
            /// <summary>
            /// Required on a non-nullable int never fails on its own under DataAnnotations
            /// validation, because the property can't be null. A Gstr2BId of 0 passes it.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get
                {
                    return _Gstr2BId;
                }
                set
                {
                    if (_Gstr2BId == value)
                        return;
                    _Gstr2BId = value;
                    // The name passed to OnPropertyChanged is a literal string. If the property is
                    // renamed without changing the literal, listeners keyed on the new name
                    // receive no updates.
                    OnPropertyChanged("Gstr2BId");
                }
            }

            private string _Ctin;
            public string Ctin
            {
                get
                {
                    return _Ctin;
                }
                set
                {
                    // The comparison is ordinal, so letter case matters. Changing Ctin from "ab12"
                    // to "AB12" stores the new text and raises an event, while null over null
                    // returns early. Null and the empty string count as different, so switching
                    // between them also notifies.
                    if (string.Equals(_Ctin, value, StringComparison.Ordinal))
                        return;
                    _Ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }


            private string _TradeName;
            public string TradeName
            {
                get
                {
                    return _TradeName;
                }
                set
                {
                    if (string.Equals(_TradeName, value, StringComparison.Ordinal))
                        return;
                    _TradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            private DateTime? _SupplierFilingDate;
            public DateTime? SupplierFilingDate
            {
                get
                {
                    return _SupplierFilingDate;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal and treats null versus any date as
                    // different. For two dates it defers to DateTime equality, which compares
                    // ticks only. Assigning the same instant with a different DateTimeKind
                    // therefore returns early, and the previously stored Kind is kept.
                    if (Nullable.Equals(_SupplierFilingDate, value))
                        return;
                    _SupplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }



            private string _SupplierFilingPeriod;
            public string SupplierFilingPeriod
            {
                get
                {
                    return _SupplierFilingPeriod;
                }
                set
                {
                    // SupplierFilingPeriod is free text: the setter checks neither format nor
                    // range, so any string, including an empty one, is stored as given.
                    if (string.Equals(_SupplierFilingPeriod, value, StringComparison.Ordinal))
                        return;
                    _SupplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            private string _InvoiceNumber;
            public string InvoiceNumber
            {
                get
                {
                    return _InvoiceNumber;
                }
                set
                {
                    // No trimming or normalization happens before the comparison, so " A123" and
                    // "A123" are different values, and switching between them notifies each time.
                    if (string.Equals(_InvoiceNumber, value, StringComparison.Ordinal))
                        return;
                    _InvoiceNumber = value;
                    OnPropertyChanged("InvoiceNumber");
                }
            }

            private string _InvoiceType;
            public string InvoiceType
            {
                get
                {
                    return _InvoiceType;
                }
                set
                {
                    if (string.Equals(_InvoiceType, value, StringComparison.Ordinal))
                        return;
                    _InvoiceType = value;
                    OnPropertyChanged("InvoiceType");
                }
            }

            private DateTime? _InvoiceDate;
            public DateTime? InvoiceDate
            {
                get
                {
                    return _InvoiceDate;
                }
                set
                {
                    // A missing invoice date is null. As with SupplierFilingDate, an assignment
                    // with equal ticks but a different Kind is ignored.
                    if (Nullable.Equals(_InvoiceDate, value))
                        return;
                    _InvoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            private double? _InvoiceValue;
            /// <summary>
            /// DefaultValue is metadata for tools that look for it. It doesn't initialize the
            /// field, so InvoiceValue reads null, not 0, until something assigns it.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get
                {
                    return _InvoiceValue;
                }
                set
                {
                    // For double?, two nulls match, and two values match by double equality with
                    // two particular cases. NaN equals NaN here, so assigning NaN a second time
                    // returns early. 0.0 and -0.0 also compare equal, so setting -0.0 over a
                    // stored 0.0 keeps 0.0 and raises no event.
                    if (Nullable.Equals(_InvoiceValue, value))
                        return;
                    _InvoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }

            private string _PlaceOfSupply;
            public string PlaceOfSupply
            {
                get
                {
                    return _PlaceOfSupply;
                }
                set
                {
                    // PlaceOfSupply is stored exactly as given. No code list is checked, and a
                    // difference in case alone counts as a change.
                    if (string.Equals(_PlaceOfSupply, value, StringComparison.Ordinal))
                        return;
                    _PlaceOfSupply = value;
                    OnPropertyChanged("PlaceOfSupply");
                }
            }

            private string _ReverseCharge;
            public string ReverseCharge
            {
                get
                {
                    return _ReverseCharge;
                }
                set
                {
                    // ReverseCharge is a string rather than a bool, so any text is accepted, and
                    // values that differ only in letter case count as a change.
                    if (string.Equals(_ReverseCharge, value, StringComparison.Ordinal))
                        return;
                    _ReverseCharge = value;
                    OnPropertyChanged("ReverseCharge");
                }
            }

            private string _ITCAvailability;
            public string ITCAvailability
            {
                get
                {
                    return _ITCAvailability;
                }
                set
                {
                    // ITCAvailability and ReasonItcUnavailability are independent fields. Nothing
                    // here clears or sets the reason when availability changes, so callers keep
                    // the pair consistent.
                    if (string.Equals(_ITCAvailability, value, StringComparison.Ordinal))
                        return;
                    _ITCAvailability = value;
                    OnPropertyChanged("ITCAvailability");
                }
            }

            private string _ReasonItcUnavailability;
            public string ReasonItcUnavailability
            {
                get
                {
                    return _ReasonItcUnavailability;
                }
                set
                {
                    if (string.Equals(_ReasonItcUnavailability, value, StringComparison.Ordinal))
                        return;
                    _ReasonItcUnavailability = value;
                    OnPropertyChanged("ReasonItcUnavailability");
                }
            }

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
                    // DifferentialPercentage has no enforced range or scale. Both 0.65 and 65 are
                    // stored as given, and callers decide how to read them.
                    if (Nullable.Equals(_DifferentialPercentage, value))
                        return;
                    _DifferentialPercentage = value;
                    OnPropertyChanged("DifferentialPercentage");
                }
            }

            private int _ItemNumber;
            public int ItemNumber
            {
                get
                {
                    return _ItemNumber;
                }
                set
                {
                    // ItemNumber is non-nullable, so a row that never receives one reads 0 rather
                    // than null. The persisted byte ReconcilationFlag behaves the same way.
                    if (_ItemNumber == value)
                        return;
                    _ItemNumber = value;
                    OnPropertyChanged("ItemNumber");
                }
            }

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
                    if (Nullable.Equals(_Rate, value))
                        return;
                    _Rate = value;
                    OnPropertyChanged("Rate");
                }
            }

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
                    if (Nullable.Equals(_TaxableValue, value))
                        return;
                    _TaxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            /// <summary>
            /// Igst, Cgst, Sgst and Cess are stored independently. No setter here adjusts
            /// TaxableValue, InvoiceValue or TotalAmount when one of them changes, so code that
            /// edits an amount has to update any related totals itself.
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
                    if (Nullable.Equals(_Igst, value))
                        return;
                    _Igst = value;
                    OnPropertyChanged("Igst");
                }
            }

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
                    if (Nullable.Equals(_Cgst, value))
                        return;
                    _Cgst = value;
                    OnPropertyChanged("Cgst");
                }
            }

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
                    if (Nullable.Equals(_Sgst, value))
                        return;
                    _Sgst = value;
                    OnPropertyChanged("Sgst");
                }
            }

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
                    if (Nullable.Equals(_Cess, value))
                        return;
                    _Cess = value;
                    OnPropertyChanged("Cess");
                }
            }

            /// <summary>
            /// A byte holds only 0 to 255. In an unchecked context, casting the int 256 to byte
            /// gives 0, which the setter then compares and stores like any other value.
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
                    if (_ReconcilationFlag == value)
                        return;
                    _ReconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            private double? _TotalAmount;
            /// <summary>
            /// NotMapped keeps TotalAmount out of the table, so its value is gone when a row is
            /// reloaded. Nothing in this class computes it from the tax fields; it holds only what
            /// a caller last assigned.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get
                {
                    return _TotalAmount;
                }
                set
                {
                    if (Nullable.Equals(_TotalAmount, value))
                        return;
                    _TotalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            private string _Flag;
            /// <summary>
            /// Flag is also NotMapped and exists only on the in-memory object. It is a separate
            /// field from the persisted ReconcilationFlag.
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
                    if (string.Equals(_Flag, value, StringComparison.Ordinal))
                        return;
                    _Flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            private string _InvoiceSourceType;
            /// <summary>
            /// InvoiceSourceType, IRN, IrnGenDate and Remarks exist only on DocEcomData. Copying a
            /// row field by field into DocEcomaData has nowhere to put them.
            /// </summary>
            public string InvoiceSourceType
            {
                get
                {
                    return _InvoiceSourceType;
                }
                set
                {
                    if (string.Equals(_InvoiceSourceType, value, StringComparison.Ordinal))
                        return;
                    _InvoiceSourceType = value;
                    OnPropertyChanged("InvoiceSourceType");
                }
            }

            private string _IRN;
            public string IRN
            {
                get
                {
                    return _IRN;
                }
                set
                {
                    if (string.Equals(_IRN, value, StringComparison.Ordinal))
                        return;
                    _IRN = value;
                    OnPropertyChanged("IRN");
                }
            }

            private DateTime? _IrnGenDate;
            /// <summary>
            /// IrnGenDate is null when no date was given. Like the other DateTime? fields, an
            /// assignment with equal ticks but a different Kind is ignored.
            /// </summary>
            public DateTime? IrnGenDate
            {
                get
                {
                    return _IrnGenDate;
                }
                set
                {
                    if (Nullable.Equals(_IrnGenDate, value))
                        return;
                    _IrnGenDate = value;
                    OnPropertyChanged("IrnGenDate");
                }
            }

            private string _ImsStatus;
            public string ImsStatus
            {
                get
                {
                    return _ImsStatus;
                }
                set
                {
                    // ImsStatus is free text compared ordinally, so status values that differ only
                    // in case or trailing spaces count as distinct and trigger a change event.
                    if (string.Equals(_ImsStatus, value, StringComparison.Ordinal))
                        return;
                    _ImsStatus = value;
                    OnPropertyChanged("ImsStatus");
                }
            }

            private string _Remarks;
            public string Remarks
            {
                get
                {
                    return _Remarks;
                }
                set
                {
                    if (string.Equals(_Remarks, value, StringComparison.Ordinal))
                        return;
                    _Remarks = value;
                    OnPropertyChanged("Remarks");
                }
            }


            /// <summary>
            /// The field: target puts NonSerialized on the delegate field behind the event.
            /// Serializers that honor it write the row's data without its subscriber list, so a row
            /// restored that way starts with no handlers.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// The method is public and virtual. A subclass can override it to extend
            /// notifications, and outside code can call it to raise an event for any name,
            /// including one that matches no property.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local before the null check means a handler removed on
                // another thread between the check and the call can't cause a
                // NullReferenceException. Handlers still run synchronously on the setter's thread.
                var evt = PropertyChanged;
                if (evt != null)
                {
                    // The sender is this row object, and a new PropertyChangedEventArgs carrying
                    // the given name is created for each change.
                    evt(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        [Table("FormGSTR2BDocEcomaData")]
        public partial class DocEcomaData : INotifyPropertyChanged
        {
            /// <summary>
            /// DocEcomaData is declared partial, and its setters follow the same sequence as
            /// DocEcomData: compare, then store, then call OnPropertyChanged. The rules described
            /// there for nulls, ordinal strings, tick-only date comparison and double equality
            /// apply here field by field.
            /// </summary>
            private int _Id;
            [Key]
            public int Id
            {
                get
                {
                    return _Id;
                }
                set
                {
                    if (_Id == value)
                        return;
                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }

            private int _Gstr2BId;
            /// <summary>
            /// As in the sibling class, Required on this non-nullable int accepts 0, since an int
            /// is never null.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get
                {
                    return _Gstr2BId;
                }
                set
                {
                    if (_Gstr2BId == value)
                        return;
                    _Gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            private string _Ctin;
            public string Ctin
            {
                get
                {
                    return _Ctin;
                }
                set
                {
                    if (string.Equals(_Ctin, value, StringComparison.Ordinal))
                        return;
                    _Ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            private string _TradeName;
            public string TradeName
            {
                get
                {
                    return _TradeName;
                }
                set
                {
                    if (string.Equals(_TradeName, value, StringComparison.Ordinal))
                        return;
                    _TradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            private DateTime? _SupplierFilingDate;
            public DateTime? SupplierFilingDate
            {
                get
                {
                    return _SupplierFilingDate;
                }
                set
                {
                    if (Nullable.Equals(_SupplierFilingDate, value))
                        return;
                    _SupplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }

            private string _SupplierFilingPeriod;
            public string SupplierFilingPeriod
            {
                get
                {
                    return _SupplierFilingPeriod;
                }
                set
                {
                    if (string.Equals(_SupplierFilingPeriod, value, StringComparison.Ordinal))
                        return;
                    _SupplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            /// <summary>
            /// OriginalInvoiceNumber and OriginalInvoiceDate are separate columns beside
            /// InvoiceNumber and InvoiceDate. Setting one pair never touches the other, so code
            /// that fills a row decides which values go where.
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
                    if (string.Equals(_OriginalInvoiceNumber, value, StringComparison.Ordinal))
                        return;
                    _OriginalInvoiceNumber = value;
                    OnPropertyChanged("OriginalInvoiceNumber");
                }
            }

            private DateTime? _OriginalInvoiceDate;
            public DateTime? OriginalInvoiceDate
            {
                get
                {
                    return _OriginalInvoiceDate;
                }
                set
                {
                    // A null original date and a set one always differ. Two dates with equal ticks
                    // count as equal whatever their Kind, so the first stored Kind stays.
                    if (Nullable.Equals(_OriginalInvoiceDate, value))
                        return;
                    _OriginalInvoiceDate = value;
                    OnPropertyChanged("OriginalInvoiceDate");
                }
            }

            private string _InvoiceNumber;
            public string InvoiceNumber
            {
                get
                {
                    return _InvoiceNumber;
                }
                set
                {
                    if (string.Equals(_InvoiceNumber, value, StringComparison.Ordinal))
                        return;
                    _InvoiceNumber = value;
                    OnPropertyChanged("InvoiceNumber");
                }
            }

            private string _InvoiceType;
            public string InvoiceType
            {
                get
                {
                    return _InvoiceType;
                }
                set
                {
                    if (string.Equals(_InvoiceType, value, StringComparison.Ordinal))
                        return;
                    _InvoiceType = value;
                    OnPropertyChanged("InvoiceType");
                }
            }

            private DateTime? _InvoiceDate;
            public DateTime? InvoiceDate
            {
                get
                {
                    return _InvoiceDate;
                }
                set
                {
                    if (Nullable.Equals(_InvoiceDate, value))
                        return;
                    _InvoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            private double? _InvoiceValue;
            /// <summary>
            /// Here too, DefaultValue leaves the field null until assigned; it doesn't make
            /// InvoiceValue read 0.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get
                {
                    return _InvoiceValue;
                }
                set
                {
                    if (Nullable.Equals(_InvoiceValue, value))
                        return;
                    _InvoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }

            private string _PlaceOfSupply;
            public string PlaceOfSupply
            {
                get
                {
                    return _PlaceOfSupply;
                }
                set
                {
                    if (string.Equals(_PlaceOfSupply, value, StringComparison.Ordinal))
                        return;
                    _PlaceOfSupply = value;
                    OnPropertyChanged("PlaceOfSupply");
                }
            }

            private string _ReverseCharge;
            public string ReverseCharge
            {
                get
                {
                    return _ReverseCharge;
                }
                set
                {
                    if (string.Equals(_ReverseCharge, value, StringComparison.Ordinal))
                        return;
                    _ReverseCharge = value;
                    OnPropertyChanged("ReverseCharge");
                }
            }

            private string _ITCAvailability;
            public string ITCAvailability
            {
                get
                {
                    return _ITCAvailability;
                }
                set
                {
                    if (string.Equals(_ITCAvailability, value, StringComparison.Ordinal))
                        return;
                    _ITCAvailability = value;
                    OnPropertyChanged("ITCAvailability");
                }
            }

            private string _ReasonItcUnavailability;
            public string ReasonItcUnavailability
            {
                get
                {
                    return _ReasonItcUnavailability;
                }
                set
                {
                    if (string.Equals(_ReasonItcUnavailability, value, StringComparison.Ordinal))
                        return;
                    _ReasonItcUnavailability = value;
                    OnPropertyChanged("ReasonItcUnavailability");
                }
            }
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
                    if (Nullable.Equals(_DifferentialPercentage, value))
                        return;
                    _DifferentialPercentage = value;
                    OnPropertyChanged("DifferentialPercentage");
                }
            }

            private int _ItemNumber;
            public int ItemNumber
            {
                get
                {
                    return _ItemNumber;
                }
                set
                {
                    if (_ItemNumber == value)
                        return;
                    _ItemNumber = value;
                    OnPropertyChanged("ItemNumber");
                }
            }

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
                    if (Nullable.Equals(_Rate, value))
                        return;
                    _Rate = value;
                    OnPropertyChanged("Rate");
                }
            }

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
                    if (Nullable.Equals(_TaxableValue, value))
                        return;
                    _TaxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            private double? _Igst;
            /// <summary>
            /// The four tax amounts are independent nullable doubles. Null means no value was
            /// assigned, which is different from an assigned 0, and switching between the two
            /// raises a change event.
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
                    if (Nullable.Equals(_Igst, value))
                        return;
                    _Igst = value;
                    OnPropertyChanged("Igst");
                }
            }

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
                    if (Nullable.Equals(_Cgst, value))
                        return;
                    _Cgst = value;
                    OnPropertyChanged("Cgst");
                }
            }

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
                    if (Nullable.Equals(_Sgst, value))
                        return;
                    _Sgst = value;
                    OnPropertyChanged("Sgst");
                }
            }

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
                    if (Nullable.Equals(_Cess, value))
                        return;
                    _Cess = value;
                    OnPropertyChanged("Cess");
                }
            }

            /// <summary>
            /// ReconcilationFlag is persisted, unlike Flag and TotalAmount. Its setter compares
            /// bytes by value, so assigning 2 over a stored 2 returns early.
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
                    if (_ReconcilationFlag == value)
                        return;
                    _ReconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            private double? _TotalAmount;
            /// <summary>
            /// TotalAmount is NotMapped here as well. It is never written to the table and holds
            /// only what a caller last assigned.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get
                {
                    return _TotalAmount;
                }
                set
                {
                    if (Nullable.Equals(_TotalAmount, value))
                        return;
                    _TotalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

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
                    if (string.Equals(_Flag, value, StringComparison.Ordinal))
                        return;
                    _Flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            private string _ImsStatus;
            public string ImsStatus
            {
                get
                {
                    return _ImsStatus;
                }
                set
                {
                    if (string.Equals(_ImsStatus, value, StringComparison.Ordinal))
                        return;
                    _ImsStatus = value;
                    OnPropertyChanged("ImsStatus");
                }
            }

            private string _ItcRedReq;
            /// <summary>
            /// ItcRedReq exists only on DocEcomaData and is stored as a string. Like the other text
            /// fields, no set of allowed values is checked.
            /// </summary>
            public string ItcRedReq
            {
                get
                {
                    return _ItcRedReq;
                }
                set
                {
                    if (string.Equals(_ItcRedReq, value, StringComparison.Ordinal))
                        return;
                    // As in every setter in both classes, the field is written before the
                    // notification call, so a handler that reads ItcRedReq sees the new text.
                    _ItcRedReq = value;
                    OnPropertyChanged("ItcRedReq");
                }
            }
        }

    }
}
