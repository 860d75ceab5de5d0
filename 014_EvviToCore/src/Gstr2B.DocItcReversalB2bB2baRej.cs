/*
 * Holds rejected reversal document rows as change-notifying records, nested inside Gstr2B: two
 * invoice-line types and one note-line type, each carrying supplier, document, place-of-supply and
 * tax-amount fields. Every property setter compares the incoming value with its backing field,
 * returns at once when they are equal, and otherwise stores the value and calls OnPropertyChanged
 * with the property name, which raises PropertyChanged to any bound listener. Data-annotation
 * attributes drive database mapping: [Table] names the table, [Key] marks Id, and [NotMapped]
 * keeps TotalAmount and Flag in memory only. The first type keeps its event delegate in a
 * [NonSerialized] field behind explicit add and remove accessors, while the amended type uses a
 * field-like event.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;

namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {
        #region Property
        public partial class DocItcReversalB2bRejData : INotifyPropertyChanged
        {
            /// <summary>
            /// These three fields back InvoiceSourceType, IRN and IrnGenDate. They start as null
            /// and are assigned only through their setters, so each real change raises exactly one
            /// notification.
            /// </summary>
            private string _invoiceSourceType;
            private string _iRN;
            private DateTime? _irnGenDate;
            /// <summary>
            /// The delegate field behind the PropertyChanged event is marked [NonSerialized].
            /// Serializers that honour this attribute skip the subscriber list and write only the
            /// data fields. Subscribers are attached through the explicit event accessors further
            /// down.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// These lower-camel fields back ITCAvailability and ReasonItcUnavailability. The other
            /// properties of this type use underscore-Pascal fields, so when editing a getter or
            /// setter, check that it reads and writes the field with the matching name.
            /// </summary>
            private string _iTCAvailability;
            private string _reasonItcUnavailability;
            #region Attributes
            /// <summary>
            /// DateTime? equality treats two nulls as equal, so assigning null twice raises the
            /// event only once. Two non-null values compare by Ticks alone, so a value that differs
            /// only in Kind counts as unchanged, and the old Kind is kept.
            /// </summary>
            public DateTime? InvoiceDate
            {
                get => _InvoiceDate;
                set
                {
                    if (_InvoiceDate == value)
                        return;
                    _InvoiceDate = value;
                    OnPropertyChanged(nameof(InvoiceDate));
                }
            }

            /// <summary>
            /// [DefaultValue(0)] is only metadata for designers and serializers. It does not
            /// initialise the field, so InvoiceValue reads null until it is first assigned. Code
            /// that needs zero for a missing amount must apply that default itself.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get => _InvoiceValue;
                set
                {
                    // The lifted == on double? treats null and 0 as different, so changing null to
                    // 0 stores the value and raises the event. NaN never equals itself, so
                    // assigning NaN again raises the event every time.
                    if (_InvoiceValue == value)
                        return;
                    _InvoiceValue = value;
                    OnPropertyChanged(nameof(InvoiceValue));
                }
            }

            public string PlaceOfSupply
            {
                get => _PlaceOfSupply;
                set
                {
                    if (_PlaceOfSupply == value)
                        return;
                    _PlaceOfSupply = value;
                    OnPropertyChanged(nameof(PlaceOfSupply));
                }
            }

            /// <summary>
            /// String == compares ordinal values. "Y" and "y" therefore count as different and
            /// trigger a notification, and so do null and an empty string.
            /// </summary>
            public string ReverseCharge
            {
                get => _ReverseCharge;
                set
                {
                    if (_ReverseCharge == value)
                        return;
                    _ReverseCharge = value;
                    OnPropertyChanged(nameof(ReverseCharge));
                }
            }

            /// <summary>
            /// ITCAvailability stores whatever string it is given. Nothing here checks it against
            /// ReasonItcUnavailability, so the two can be set in either order or left inconsistent.
            /// </summary>
            public string ITCAvailability
            {
                get => _iTCAvailability;
                set
                {
                    if (_iTCAvailability == value)
                        return;
                    _iTCAvailability = value;
                    OnPropertyChanged(nameof(ITCAvailability));
                }
            }

            public string ReasonItcUnavailability
            {
                get => _reasonItcUnavailability;
                set
                {
                    if (_reasonItcUnavailability == value)
                        return;
                    _reasonItcUnavailability = value;
                    OnPropertyChanged(nameof(ReasonItcUnavailability));
                }
            }

            /// <summary>
            /// The setter stores the percentage exactly as given, with no range check. Negative
            /// values or values above 100 are kept unchanged.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get => _DifferentialPercentage;
                set
                {
                    if (_DifferentialPercentage == value)
                        return;
                    _DifferentialPercentage = value;
                    OnPropertyChanged(nameof(DifferentialPercentage));
                }
            }

            /// <summary>
            /// ItemNumber is a non-nullable int and starts at 0. Assigning 0 to a new instance
            /// therefore raises no event.
            /// </summary>
            public int ItemNumber
            {
                get => _ItemNumber;
                set
                {
                    if (_ItemNumber == value)
                        return;
                    _ItemNumber = value;
                    OnPropertyChanged(nameof(ItemNumber));
                }
            }

            [DefaultValue(0)]
            public double? Rate
            {
                get => _Rate;
                set
                {
                    if (_Rate == value)
                        return;
                    _Rate = value;
                    OnPropertyChanged(nameof(Rate));
                }
            }

            [DefaultValue(0)]
            public double? TaxableValue
            {
                get => _TaxableValue;
                set
                {
                    if (_TaxableValue == value)
                        return;
                    _TaxableValue = value;
                    OnPropertyChanged(nameof(TaxableValue));
                }
            }

            /// <summary>
            /// Igst, Cgst, Sgst and Cess are stored separately. Nothing in this type sums them or
            /// combines them with TaxableValue, so any total must be computed and assigned by the
            /// caller.
            /// </summary>
            [DefaultValue(0)]
            public double? Igst
            {
                get => _Igst;
                set
                {
                    if (_Igst == value)
                        return;
                    _Igst = value;
                    OnPropertyChanged(nameof(Igst));
                }
            }

            [DefaultValue(0)]
            public double? Cgst
            {
                get => _Cgst;
                set
                {
                    if (_Cgst == value)
                        return;
                    _Cgst = value;
                    OnPropertyChanged(nameof(Cgst));
                }
            }

            [DefaultValue(0)]
            public double? Sgst
            {
                get => _Sgst;
                set
                {
                    if (_Sgst == value)
                        return;
                    _Sgst = value;
                    OnPropertyChanged(nameof(Sgst));
                }
            }

            [DefaultValue(0)]
            public double? Cess
            {
                get => _Cess;
                set
                {
                    if (_Cess == value)
                        return;
                    _Cess = value;
                    OnPropertyChanged(nameof(Cess));
                }
            }

            /// <summary>
            /// ReconcilationFlag is a byte, so it holds 0 to 255. The setter accepts any value in
            /// that range without checking it.
            /// </summary>
            public byte ReconcilationFlag
            {
                get => _ReconcilationFlag;
                set
                {
                    if (_ReconcilationFlag == value)
                        return;
                    _ReconcilationFlag = value;
                    OnPropertyChanged(nameof(ReconcilationFlag));
                }
            }

            /// <summary>
            /// [NotMapped] excludes TotalAmount from the table. After an entity is loaded from the
            /// database, this property stays null until code sets it.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get => _TotalAmount;
                set
                {
                    if (_TotalAmount == value)
                        return;
                    _TotalAmount = value;
                    OnPropertyChanged(nameof(TotalAmount));
                }
            }

            /// <summary>
            /// Flag is also [NotMapped], so it is transient and is never saved. Its backing field
            /// follows the lower-camel naming used by the newer fields of this type.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get => _flag;
                set
                {
                    if (_flag == value)
                        return;
                    _flag = value;
                    OnPropertyChanged(nameof(Flag));
                }
            }

            public string InvoiceSourceType
            {
                get => _invoiceSourceType;
                set
                {
                    if (_invoiceSourceType == value)
                        return;
                    _invoiceSourceType = value;
                    OnPropertyChanged(nameof(InvoiceSourceType));
                }
            }

            /// <summary>
            /// IRN is stored as given, with no format or length check. Null and empty string count
            /// as distinct values.
            /// </summary>
            public string IRN
            {
                get => _iRN;
                set
                {
                    if (_iRN == value)
                        return;
                    _iRN = value;
                    OnPropertyChanged(nameof(IRN));
                }
            }

            /// <summary>
            /// IrnGenDate uses the same DateTime? comparison as InvoiceDate: nulls are equal, and
            /// non-null values compare by Ticks regardless of Kind.
            /// </summary>
            public DateTime? IrnGenDate
            {
                get => _irnGenDate;
                set
                {
                    if (_irnGenDate == value)
                        return;
                    _irnGenDate = value;
                    OnPropertyChanged(nameof(IrnGenDate));
                }
            }
            #endregion

            #region Notify Property Changed
            /// <summary>
            /// The explicit accessors send subscriptions to _propertyChanged, which lets that
            /// delegate field carry [NonSerialized]. Adding to a null field gives a single-handler
            /// delegate. Removing a handler that is not subscribed changes nothing, and removing
            /// the last handler sets the field back to null.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }

            /// <summary>
            /// The handler is copied to a local first, so a concurrent unsubscribe between the null
            /// check and Invoke cannot cause a null dereference. Handlers run synchronously on the
            /// setter's thread, after the field is already updated. If a handler throws, the new
            /// value stays stored. An override that does not call this base method suppresses the
            /// event.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var handler = _propertyChanged;
                handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }

        /// <summary>
        /// [Table] maps this amended invoice type to its own table. Unlike the type above, it
        /// declares all of its backing fields and its event itself.
        /// </summary>
        [Table("FormGSTR2BDocItcReversalB2baRejectedData")]
        public class DocItcReversalB2baRejData : INotifyPropertyChanged
        {
            #region Properties
            /// <summary>
            /// The int and byte fields start at 0, and the string and nullable fields start at
            /// null. Setters compare against these starting values, so assigning a default value on
            /// a new instance raises nothing.
            /// </summary>
            private int _Id;
            private int _Gstr2BId;
            private string _Ctin;
            private string _TradeName;
            private DateTime? _SupplierFilingDate;
            private string _SupplierFilingPeriod;
            /// <summary>
            /// The original invoice number and date are kept alongside the current InvoiceNumber
            /// and InvoiceDate. No link or consistency between the two pairs is enforced here.
            /// </summary>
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
            private Byte _ReconcilationFlag;
            private double? _TotalAmount;
            private string _Flag;
            #endregion

            #region Attributes
            /// <summary>
            /// [Key] makes Id the primary key for this table. It is a plain public int, so any code
            /// can assign it, and a change raises PropertyChanged like any other field.
            /// </summary>
            [Key]
            public int Id
            {
                get => _Id;
                set
                {
                    if (_Id == value)
                        return;
                    _Id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// Gstr2BId links the row to its parent record. As an int it can never be null, so
            /// [Required] validation always passes, even for 0.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get => _Gstr2BId;
                set
                {
                    if (_Gstr2BId == value)
                        return;
                    _Gstr2BId = value;
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }

            /// <summary>
            /// Ctin and TradeName are stored as given, with no format check. Uppercase and
            /// lowercase versions of the same text count as different values.
            /// </summary>
            public string Ctin
            {
                get => _Ctin;
                set
                {
                    if (_Ctin == value)
                        return;
                    _Ctin = value;
                    OnPropertyChanged(nameof(Ctin));
                }
            }

            public string TradeName
            {
                get => _TradeName;
                set
                {
                    if (_TradeName == value)
                        return;
                    _TradeName = value;
                    OnPropertyChanged(nameof(TradeName));
                }
            }

            /// <summary>
            /// SupplierFilingDate follows the nullable DateTime rule: nulls are equal, and non-null
            /// values compare by Ticks, ignoring Kind.
            /// </summary>
            public DateTime? SupplierFilingDate
            {
                get => _SupplierFilingDate;
                set
                {
                    if (_SupplierFilingDate == value)
                        return;
                    _SupplierFilingDate = value;
                    OnPropertyChanged(nameof(SupplierFilingDate));
                }
            }

            public string SupplierFilingPeriod
            {
                get => _SupplierFilingPeriod;
                set
                {
                    if (_SupplierFilingPeriod == value)
                        return;
                    _SupplierFilingPeriod = value;
                    OnPropertyChanged(nameof(SupplierFilingPeriod));
                }
            }

            public string OriginalInvoiceNumber
            {
                get => _OriginalInvoiceNumber;
                set
                {
                    if (_OriginalInvoiceNumber == value)
                        return;
                    _OriginalInvoiceNumber = value;
                    OnPropertyChanged(nameof(OriginalInvoiceNumber));
                }
            }

            public DateTime? OriginalInvoiceDate
            {
                get => _OriginalInvoiceDate;
                set
                {
                    if (_OriginalInvoiceDate == value)
                        return;
                    _OriginalInvoiceDate = value;
                    OnPropertyChanged(nameof(OriginalInvoiceDate));
                }
            }

            /// <summary>
            /// InvoiceNumber is the current number, while OriginalInvoiceNumber above holds the
            /// earlier one. Both are plain strings that can be set independently.
            /// </summary>
            public string InvoiceNumber
            {
                get => _InvoiceNumber;
                set
                {
                    if (_InvoiceNumber == value)
                        return;
                    _InvoiceNumber = value;
                    OnPropertyChanged(nameof(InvoiceNumber));
                }
            }

            public string InvoiceType
            {
                get => _InvoiceType;
                set
                {
                    if (_InvoiceType == value)
                        return;
                    _InvoiceType = value;
                    OnPropertyChanged(nameof(InvoiceType));
                }
            }

            public DateTime? InvoiceDate
            {
                get => _InvoiceDate;
                set
                {
                    if (_InvoiceDate == value)
                        return;
                    _InvoiceDate = value;
                    OnPropertyChanged(nameof(InvoiceDate));
                }
            }

            /// <summary>
            /// As in the first type, [DefaultValue(0)] leaves the field null until it is first
            /// assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get => _InvoiceValue;
                set
                {
                    if (_InvoiceValue == value)
                        return;
                    _InvoiceValue = value;
                    OnPropertyChanged(nameof(InvoiceValue));
                }
            }

            public string PlaceOfSupply
            {
                get => _PlaceOfSupply;
                set
                {
                    if (_PlaceOfSupply == value)
                        return;
                    _PlaceOfSupply = value;
                    OnPropertyChanged(nameof(PlaceOfSupply));
                }
            }

            public string ReverseCharge
            {
                get => _ReverseCharge;
                set
                {
                    if (_ReverseCharge == value)
                        return;
                    _ReverseCharge = value;
                    OnPropertyChanged(nameof(ReverseCharge));
                }
            }

            public string ITCAvailability
            {
                get => _ITCAvailability;
                set
                {
                    if (_ITCAvailability == value)
                        return;
                    _ITCAvailability = value;
                    OnPropertyChanged(nameof(ITCAvailability));
                }
            }

            public string ReasonItcUnavailability
            {
                get => _ReasonItcUnavailability;
                set
                {
                    if (_ReasonItcUnavailability == value)
                        return;
                    _ReasonItcUnavailability = value;
                    OnPropertyChanged(nameof(ReasonItcUnavailability));
                }
            }

            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get => _DifferentialPercentage;
                set
                {
                    if (_DifferentialPercentage == value)
                        return;
                    _DifferentialPercentage = value;
                    OnPropertyChanged(nameof(DifferentialPercentage));
                }
            }

            /// <summary>
            /// ItemNumber starts at 0, and the setter does not enforce uniqueness within a
            /// document.
            /// </summary>
            public int ItemNumber
            {
                get => _ItemNumber;
                set
                {
                    if (_ItemNumber == value)
                        return;
                    _ItemNumber = value;
                    OnPropertyChanged(nameof(ItemNumber));
                }
            }

            [DefaultValue(0)]
            public double? Rate
            {
                get => _Rate;
                set
                {
                    if (_Rate == value)
                        return;
                    _Rate = value;
                    OnPropertyChanged(nameof(Rate));
                }
            }

            [DefaultValue(0)]
            public double? TaxableValue
            {
                get => _TaxableValue;
                set
                {
                    if (_TaxableValue == value)
                        return;
                    _TaxableValue = value;
                    OnPropertyChanged(nameof(TaxableValue));
                }
            }

            /// <summary>
            /// The tax-head amounts are independent nullable doubles. Assigning null after a value
            /// counts as a change and raises the event.
            /// </summary>
            [DefaultValue(0)]
            public double? Igst
            {
                get => _Igst;
                set
                {
                    if (_Igst == value)
                        return;
                    _Igst = value;
                    OnPropertyChanged(nameof(Igst));
                }
            }

            [DefaultValue(0)]
            public double? Cgst
            {
                get => _Cgst;
                set
                {
                    if (_Cgst == value)
                        return;
                    _Cgst = value;
                    OnPropertyChanged(nameof(Cgst));
                }
            }

            [DefaultValue(0)]
            public double? Sgst
            {
                get => _Sgst;
                set
                {
                    if (_Sgst == value)
                        return;
                    _Sgst = value;
                    OnPropertyChanged(nameof(Sgst));
                }
            }

            [DefaultValue(0)]
            public double? Cess
            {
                get => _Cess;
                set
                {
                    if (_Cess == value)
                        return;
                    _Cess = value;
                    OnPropertyChanged(nameof(Cess));
                }
            }

            /// <summary>
            /// The byte flag accepts 0 to 255 unchecked. Only an actual change in value produces a
            /// notification.
            /// </summary>
            public byte ReconcilationFlag
            {
                get => _ReconcilationFlag;
                set
                {
                    if (_ReconcilationFlag == value)
                        return;
                    _ReconcilationFlag = value;
                    OnPropertyChanged(nameof(ReconcilationFlag));
                }
            }

            /// <summary>
            /// TotalAmount and Flag are [NotMapped], so they are not read from or written to the
            /// table and start null after loading.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get => _TotalAmount;
                set
                {
                    if (_TotalAmount == value)
                        return;
                    _TotalAmount = value;
                    OnPropertyChanged(nameof(TotalAmount));
                }
            }

            [NotMapped]
            public string Flag
            {
                get => _Flag;
                set
                {
                    if (_Flag == value)
                        return;
                    _Flag = value;
                    OnPropertyChanged(nameof(Flag));
                }
            }
            #endregion

            #region Notify Property Changed
            /// <summary>
            /// A field-like event holds the subscribers directly. Unlike the first type, this
            /// delegate is not in a separate [NonSerialized] field.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// This uses the same local-copy pattern as the first type: take a snapshot of the
            /// subscribers, then invoke it if it is non-null. Handlers run synchronously after the
            /// backing field has changed.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var handler = PropertyChanged;
                handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }

        [Table("FormGSTR2BDocItcReversalCdnrRejectedData")]
        public partial class DocItcReversalCdnrRejData : INotifyPropertyChanged
        {
            #region Properties
            /// <summary>
            /// The note type mirrors the invoice types, but it stores note number, type, supply
            /// type, date and value in place of invoice fields. It also stores source type, IRN and
            /// IRN generation date.
            /// </summary>
            private int _Id;
            private int _Gstr2BId;
            private string _Ctin;
            private string _TradeName;
            private DateTime? _SupplierFilingDate;
            private string _SupplierFilingPeriod;
            private string _NoteNumber;
            private string _NoteType;
            private string _NoteSupplyType;
            private DateTime? _NoteDate;
            /// <summary>
            /// _NoteValue is a nullable double, so a missing value stays null rather than becoming
            /// 0.
            /// </summary>
            private double? _NoteValue;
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
            private Byte _ReconcilationFlag;
            private double? _TotalAmount;
            private string _Flag;
            /// <summary>
            /// These three fields match the first type's InvoiceSourceType, IRN and IrnGenDate
            /// data, but use underscore-Pascal names.
            /// </summary>
            private string _InvoiceSourceType;
            private string _IRN;
            private DateTime? _IrnGenDate;
            #endregion

            #region Attributes
            /// <summary>
            /// [Key] marks Id as the primary key for the note table named in [Table] above.
            /// </summary>
            [Key]
            public int Id
            {
                get => _Id;
                set
                {
                    if (_Id == value)
                        return;
                    _Id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// Gstr2BId ties the note to its parent. Being an int, it always satisfies [Required],
            /// even when it is 0.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get => _Gstr2BId;
                set
                {
                    if (_Gstr2BId == value)
                        return;
                    _Gstr2BId = value;
                    OnPropertyChanged(nameof(Gstr2BId));
                }
            }

            public string Ctin
            {
                get => _Ctin;
                set
                {
                    if (_Ctin == value)
                        return;
                    _Ctin = value;
                    OnPropertyChanged(nameof(Ctin));
                }
            }

            public string TradeName
            {
                get => _TradeName;
                set
                {
                    if (_TradeName == value)
                        return;
                    _TradeName = value;
                    OnPropertyChanged(nameof(TradeName));
                }
            }

            /// <summary>
            /// SupplierFilingDate uses the nullable DateTime comparison, so a value that differs
            /// only in Kind is not stored.
            /// </summary>
            public DateTime? SupplierFilingDate
            {
                get => _SupplierFilingDate;
                set
                {
                    if (_SupplierFilingDate == value)
                        return;
                    _SupplierFilingDate = value;
                    OnPropertyChanged(nameof(SupplierFilingDate));
                }
            }

            public string SupplierFilingPeriod
            {
                get => _SupplierFilingPeriod;
                set
                {
                    if (_SupplierFilingPeriod == value)
                        return;
                    _SupplierFilingPeriod = value;
                    OnPropertyChanged(nameof(SupplierFilingPeriod));
                }
            }

            /// <summary>
            /// NoteNumber is compared with ordinal string ==. A change of case or of surrounding
            /// spaces counts as a new value and raises the event.
            /// </summary>
            public string NoteNumber
            {
                get => _NoteNumber;
                set
                {
                    if (_NoteNumber == value)
                        return;
                    _NoteNumber = value;
                    OnPropertyChanged(nameof(NoteNumber));
                }
            }

            /// <summary>
            /// NoteType is a free string with no check against a fixed set of values.
            /// </summary>
            public string NoteType
            {
                get => _NoteType;
                set
                {
                    if (_NoteType == value)
                        return;
                    _NoteType = value;
                    OnPropertyChanged(nameof(NoteType));
                }
            }

            /// <summary>
            /// NoteSupplyType follows the same compare, store and notify pattern. The event is
            /// raised only after _NoteSupplyType holds the new value.
            /// </summary>
            public string NoteSupplyType
            {
                get => _NoteSupplyType;
                set
                {
                    if (_NoteSupplyType == value)
                        return;
                    _NoteSupplyType = value;
                    OnPropertyChanged(nameof(NoteSupplyType));
                }
            }
            #endregion
        }
        #endregion
    }
}
