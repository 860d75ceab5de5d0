/*
 * Two classes nested in Gstr2B hold rows of rejected ITC-reversal note data with change
 * notification. Each row carries note identifiers and dates, place of supply, reverse charge, ITC
 * availability, item number and rate, and the taxable and Igst, Cgst, Sgst and Cess amounts. Every
 * property setter compares the incoming value with the stored one and returns early when they are
 * equal. As a result, OnPropertyChanged runs only on a real change and receives the property name
 * as a string literal. DocItcReversalCdnrRejData keeps its subscribers in a private delegate
 * behind explicit event accessors. DocItcReversalCdnraRejData uses a field-like event and carries
 * table, key and required attributes, and in both classes TotalAmount and Flag are marked
 * NotMapped.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.Core;

namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {
        public partial class DocItcReversalCdnrRejData : INotifyPropertyChanged
        {
            /// <summary>
            /// Backs DifferentialPercentage. Both of that property's accessors read or write tmp,
            /// so a field with this name is what holds the percentage.
            /// </summary>
            private double? tmp;
            /// <summary>
            /// Backs ReconcilationFlag. As a byte it holds only 0 to 255, and 0 is its default
            /// until a value is set.
            /// </summary>
            private byte _reconcilationFlag;
            /// <summary>
            /// NonSerialized keeps the subscriber list out of binary serialization. After
            /// deserialization this field is null, so no handler runs until something subscribes
            /// again.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// The lifted == on DateTime? treats two nulls as equal and null against a date as
            /// unequal. It compares two dates by ticks alone, so a value differing only in Kind
            /// counts as no change and raises nothing.
            /// </summary>
            public DateTime? NoteDate
            {
                get
                {
                    return this._NoteDate;
                }
                set
                {
                    if ((this._NoteDate == value))
                    {
                        return;
                    }
                    this._NoteDate = value;
                    this.OnPropertyChanged("NoteDate");
                }
            }
            /// <summary>
            /// DefaultValue(0) is metadata for designers and serializers. It assigns nothing to the
            /// property or its field.
            /// </summary>
            [DefaultValue(0)]

            public double? NoteValue
            {
                get
                {
                    return this._NoteValue;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal and compares present values with
                    // double.Equals. So 1.5 over 1.5 returns here, null to 0 notifies, and NaN
                    // over NaN counts as no change.
                    if (Nullable.Equals(this._NoteValue, value))
                    {
                        return;
                    }
                    this._NoteValue = value;
                    this.OnPropertyChanged("NoteValue");
                }
            }

            public string PlaceOfSupply
            {
                get
                {
                    return this._PlaceOfSupply;
                }
                set
                {
                    // The static string.Equals is ordinal and case-sensitive and accepts nulls.
                    // Null over null returns here, while null to "ab" or "ab" to "AB" counts as a
                    // change and notifies.
                    if ((string.Equals(this._PlaceOfSupply, value) == true))
                    {
                        return;
                    }
                    this._PlaceOfSupply = value;
                    // The literal must match the property name exactly. A binding on PlaceOfSupply
                    // ignores a notification raised under any other name.
                    this.OnPropertyChanged("PlaceOfSupply");
                }
            }

            public string ReverseCharge
            {
                get
                {
                    return this._ReverseCharge;
                }
                set
                {
                    if ((string.Equals(this._ReverseCharge, value) == true))
                    {
                        return;
                    }
                    this._ReverseCharge = value;
                    this.OnPropertyChanged("ReverseCharge");
                }
            }
			public string ITCAvailability
            {
                get
                {
                    return this._ITCAvailability;
                }
                set
                {
                    if ((string.Equals(this._ITCAvailability, value) == true))
                    {
                        return;
                    }
                    // The field is assigned before OnPropertyChanged runs, so a handler that reads
                    // ITCAvailability during the notification already sees the new value.
                    this._ITCAvailability = value;
                    this.OnPropertyChanged("ITCAvailability");
                }
            }

            public string ReasonItcUnavailability
            {
                get
                {
                    return this._ReasonItcUnavailability;
                }
                set
                {
                    if ((string.Equals(this._ReasonItcUnavailability, value) == true))
                    {
                        return;
                    }
                    this._ReasonItcUnavailability = value;
                    this.OnPropertyChanged("ReasonItcUnavailability");
                }
            }
            /// <summary>
            /// This is the only property in this class whose backing field is not named after it.
            /// Any change to tmp must be made in both the getter and the setter.
            /// </summary>
            [DefaultValue(0)]

            public double? DifferentialPercentage
            {
                get
                {
                    return this.tmp;
                }
                set
                {
                    if (Nullable.Equals(this.tmp, value))
                    {
                        return;
                    }
                    this.tmp = value;
                    this.OnPropertyChanged("DifferentialPercentage");
                }
            }

            public int ItemNumber
            {
                get
                {
                    return this._ItemNumber;
                }
                set
                {
                    // The int comparison is exact. Assigning 3 over 3 returns here with no event,
                    // while 3 to 4 stores the new value and notifies.
                    if ((this._ItemNumber == value))
                    {
                        return;
                    }
                    this._ItemNumber = value;
                    this.OnPropertyChanged("ItemNumber");
                }
            }
            [DefaultValue(0)]

            public double? Rate
            {
                get
                {
                    return this._Rate;
                }
                set
                {
                    if (Nullable.Equals(this._Rate, value))
                    {
                        return;
                    }
                    this._Rate = value;
                    this.OnPropertyChanged("Rate");
                }
            }
            [DefaultValue(0)]

            public double? TaxableValue
            {
                get
                {
                    return this._TaxableValue;
                }
                set
                {
                    if (Nullable.Equals(this._TaxableValue, value))
                    {
                        return;
                    }
                    this._TaxableValue = value;
                    this.OnPropertyChanged("TaxableValue");
                }
            }
            /// <summary>
            /// Igst, Cgst, Sgst and Cess are stored independently. No setter in this class
            /// recomputes another amount, so changing one tax value leaves TotalAmount and
            /// TaxableValue as they were.
            /// </summary>
            [DefaultValue(0)]

            public double? Igst
            {
                get
                {
                    return this._Igst;
                }
                set
                {
                    if (Nullable.Equals(this._Igst, value))
                    {
                        return;
                    }
                    this._Igst = value;
                    this.OnPropertyChanged("Igst");
                }
            }
            [DefaultValue(0)]

            public double? Cgst
            {
                get
                {
                    return this._Cgst;
                }
                set
                {
                    if (Nullable.Equals(this._Cgst, value))
                    {
                        return;
                    }
                    this._Cgst = value;
                    this.OnPropertyChanged("Cgst");
                }
            }
            [DefaultValue(0)]

            public double? Sgst
            {
                get
                {
                    return this._Sgst;
                }
                set
                {
                    if (Nullable.Equals(this._Sgst, value))
                    {
                        return;
                    }
                    this._Sgst = value;
                    this.OnPropertyChanged("Sgst");
                }
            }
            [DefaultValue(0)]

            public double? Cess
            {
                get
                {
                    return this._Cess;
                }
                set
                {
                    if (Nullable.Equals(this._Cess, value))
                    {
                        return;
                    }
                    this._Cess = value;
                    this.OnPropertyChanged("Cess");
                }
            }

            public byte ReconcilationFlag
            {
                get
                {
                    return this._reconcilationFlag;
                }
                set
                {
                    // The comparison runs on the byte itself. A caller holding a wider integer
                    // must cast it first, and the cast decides what a value above 255 becomes.
                    if ((this._reconcilationFlag == value))
                    {
                        return;
                    }
                    this._reconcilationFlag = value;
                    this.OnPropertyChanged("ReconcilationFlag");
                }
            }
            /// <summary>
            /// NotMapped keeps TotalAmount out of the entity mapping, so it is neither loaded nor
            /// saved with the row. Changes to it still raise notifications like any other property.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get { return this._TotalAmount; }
                set
                {
                    if (Nullable.Equals(this._TotalAmount, value)) { return; }
                    this._TotalAmount = value;
                    this.OnPropertyChanged("TotalAmount");
                }
            }
            /// <summary>
            /// Flag is also held only in memory. Its setter uses the same ordinal, case-sensitive
            /// comparison as the mapped string properties.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get
                {
                    return this._Flag;
                }
                set
                {
                    if ((string.Equals(this._Flag, value) == true))
                    {
                        return;
                    }
                    this._Flag = value;
                    this.OnPropertyChanged("Flag");
                }
            }
            #region Modification autopopulation
            /// <summary>
            /// InvoiceSourceType, IRN and IrnGenDate follow the same compare, store and notify
            /// steps as the rest. None of them sets another, so filling one leaves the other two
            /// unchanged.
            /// </summary>
            public string InvoiceSourceType
            {
                get
                {
                    return this._InvoiceSourceType;
                }
                set
                {
                    if ((string.Equals(this._InvoiceSourceType, value) == true))
                    {
                        return;
                    }
                    this._InvoiceSourceType = value;
                    this.OnPropertyChanged("InvoiceSourceType");
                }
            }
            public string IRN
            {
                get
                {
                    return this._IRN;
                }
                set
                {
                    if ((string.Equals(this._IRN, value) == true))
                    {
                        return;
                    }
                    this._IRN = value;
                    this.OnPropertyChanged("IRN");
                }
            }
            public DateTime? IrnGenDate
            {


                get
                {
                    return this._IrnGenDate;
                }
                set
                {
                    // As with NoteDate, two IrnGenDate values with equal ticks count as the same,
                    // whatever their Kind.
                    if ((this._IrnGenDate == value))
                    {
                        return;
                    }
                    this._IrnGenDate = value;
                    this.OnPropertyChanged("IrnGenDate");
                }
            }
            #endregion

            /// <summary>
            /// Handlers are stored in _propertyChanged through explicit add and remove accessors.
            /// OnPropertyChanged must read _propertyChanged, not the event, for subscribers to be called.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // += combines delegates, so adding the same handler twice makes it run twice per
                // change. The remove accessor's -= takes out one occurrence, and removing a
                // handler that was never added leaves the list unchanged.
                add
                {
                    this._propertyChanged += value;
                }
                remove
                {
                    this._propertyChanged -= value;
                }
            }

            /// <summary>
            /// Virtual so a derived class can override it. An override that skips this base body
            /// stops all subscribers, because this is the only code shown that invokes
            /// _propertyChanged.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local before the null test means a handler removed on
                // another thread between the test and the call cannot cause a null invocation.
                // Delegates are immutable, so the copy keeps the list as it was at this line.
                PropertyChangedEventHandler handler = this._propertyChanged;
                if (handler != null)
                {
                    // Handlers run synchronously, in the order they were added, on the setter's
                    // thread. The setter does not return until they finish, and an exception from
                    // a handler leaves the setter after the field has already changed.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// Maps this class to the named table instead of a name derived from the class. Columns
        /// come from the public properties except those marked NotMapped.
        /// </summary>
        [Table("FormGSTR2BDocItcReversalCdnraRejectedData")]
        public class DocItcReversalCdnraRejData : INotifyPropertyChanged
        {
            /// <summary>
            /// Plain backing fields for the properties below. None has an initializer and the class
            /// declares no constructor, so a new row starts with numbers and ReconcilationFlag at 0
            /// and with nullable values and strings null.
            /// </summary>
            private int id;
            private int gstr2BId;
            private string ctin;
            private string tradeName;
            private DateTime? supplierFilingDate;
            private string supplierFilingPeriod;
            private string originalNoteType;
            private string originalNoteNumber;
            private DateTime? originalNoteDate;
            private string noteNumber;
            private string noteType;
            private string noteSupplyType;
            private DateTime? noteDate;
            private double? noteValue;
            private string placeOfSupply;
            private string reverseCharge;
            private string iTCAvailability;
            private string reasonItcUnavailability;
            private double? differentialPercentage;
            private int itemNumber;
            private double? rate;
            private double? taxableValue;
            private double? igst;
            private double? cgst;
            private double? sgst;
            private double? cess;
            private byte reconcilationFlag;
            private double? totalAmount;
            private string flag;

            /// <summary>
            /// Key makes Id the primary key. Its setter notifies like the others, so a change of
            /// key value reaches subscribers.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    if ((this.id == value))
                    {
                        return;
                    }
                    this.id = value;
                    this.OnPropertyChanged("Id");
                }
            }
            /// <summary>
            /// Required on a non-nullable int always sees a value, so 0 passes the check. The row
            /// holds Gstr2BId only as a number, since no navigation property is declared in this
            /// class.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get
                {
                    return this.gstr2BId;
                }
                set
                {
                    if ((this.gstr2BId == value))
                    {
                        return;
                    }
                    this.gstr2BId = value;
                    this.OnPropertyChanged("Gstr2BId");
                }
            }

            public string Ctin
            {
                get
                {
                    return this.ctin;
                }
                set
                {
                    if ((string.Equals(this.ctin, value) == true))
                    {
                        return;
                    }
                    this.ctin = value;
                    this.OnPropertyChanged("Ctin");
                }
            }

            public string TradeName
            {
                get
                {
                    return this.tradeName;
                }
                set
                {
                    if ((string.Equals(this.tradeName, value) == true))
                    {
                        return;
                    }
                    this.tradeName = value;
                    this.OnPropertyChanged("TradeName");
                }
            }

            public DateTime? SupplierFilingDate
            {
                get
                {
                    return this.supplierFilingDate;
                }
                set
                {
                    if ((this.supplierFilingDate == value))
                    {
                        return;
                    }
                    this.supplierFilingDate = value;
                    this.OnPropertyChanged("SupplierFilingDate");
                }
            }

            public string SupplierFilingPeriod
            {
                get
                {
                    return this.supplierFilingPeriod;
                }
                set
                {
                    if ((string.Equals(this.supplierFilingPeriod, value) == true))
                    {
                        return;
                    }
                    this.supplierFilingPeriod = value;
                    this.OnPropertyChanged("SupplierFilingPeriod");
                }
            }
            /// <summary>
            /// OriginalNoteType, OriginalNoteNumber and OriginalNoteDate are kept apart from
            /// NoteType, NoteNumber and NoteDate. No setter copies one set into the other.
            /// </summary>
            public string OriginalNoteType
            {
                get
                {
                    return this.originalNoteType;
                }
                set
                {
                    if ((string.Equals(this.originalNoteType, value) == true))
                    {
                        return;
                    }
                    this.originalNoteType = value;
                    this.OnPropertyChanged("OriginalNoteType");
                }
            }
            public string OriginalNoteNumber
            {
                get
                {
                    return this.originalNoteNumber;
                }
                set
                {
                    if ((string.Equals(this.originalNoteNumber, value) == true))
                    {
                        return;
                    }
                    this.originalNoteNumber = value;
                    this.OnPropertyChanged("OriginalNoteNumber");
                }
            }
            public DateTime? OriginalNoteDate
            {
                get
                {
                    return this.originalNoteDate;
                }
                set
                {
                    if ((this.originalNoteDate == value))
                    {
                        return;
                    }
                    this.originalNoteDate = value;
                    this.OnPropertyChanged("OriginalNoteDate");
                }
            }
            public string NoteNumber
            {
                get
                {
                    return this.noteNumber;
                }
                set
                {
                    if ((string.Equals(this.noteNumber, value) == true))
                    {
                        return;
                    }
                    this.noteNumber = value;
                    this.OnPropertyChanged("NoteNumber");
                }
            }
            public string NoteType
            {
                get
                {
                    return this.noteType;
                }
                set
                {
                    if ((string.Equals(this.noteType, value) == true))
                    {
                        return;
                    }
                    this.noteType = value;
                    this.OnPropertyChanged("NoteType");
                }
            }

            public string NoteSupplyType
            {
                get
                {
                    return this.noteSupplyType;
                }
                set
                {
                    if ((string.Equals(this.noteSupplyType, value) == true))
                    {
                        return;
                    }
                    this.noteSupplyType = value;
                    this.OnPropertyChanged("NoteSupplyType");
                }
            }

            public DateTime? NoteDate
            {
                get
                {
                    return this.noteDate;
                }
                set
                {
                    if ((this.noteDate == value))
                    {
                        return;
                    }
                    this.noteDate = value;
                    this.OnPropertyChanged("NoteDate");
                }
            }
            /// <summary>
            /// With no initializer on noteValue, a new row reads null here, as do the other
            /// nullable amounts, until each is assigned.
            /// </summary>
            [DefaultValue(0)]

            public double? NoteValue
            {
                get
                {
                    return this.noteValue;
                }
                set
                {
                    if (Nullable.Equals(this.noteValue, value))
                    {
                        return;
                    }
                    this.noteValue = value;
                    this.OnPropertyChanged("NoteValue");
                }
            }

            public string PlaceOfSupply
            {
                get
                {
                    return this.placeOfSupply;
                }
                set
                {
                    if ((string.Equals(this.placeOfSupply, value) == true))
                    {
                        return;
                    }
                    this.placeOfSupply = value;
                    this.OnPropertyChanged("PlaceOfSupply");
                }
            }

            public string ReverseCharge
            {
                get
                {
                    return this.reverseCharge;
                }
                set
                {
                    if ((string.Equals(this.reverseCharge, value) == true))
                    {
                        return;
                    }
                    this.reverseCharge = value;
                    this.OnPropertyChanged("ReverseCharge");
                }
            }
			public string ITCAvailability
            {
                get
                {
                    return this.iTCAvailability;
                }
                set
                {
                    if ((string.Equals(this.iTCAvailability, value) == true))
                    {
                        return;
                    }
                    this.iTCAvailability = value;
                    this.OnPropertyChanged("ITCAvailability");
                }
            }

            public string ReasonItcUnavailability
            {
                get
                {
                    return this.reasonItcUnavailability;
                }
                set
                {
                    if ((string.Equals(this.reasonItcUnavailability, value) == true))
                    {
                        return;
                    }
                    this.reasonItcUnavailability = value;
                    this.OnPropertyChanged("ReasonItcUnavailability");
                }
            }
            /// <summary>
            /// This holds the same value as DifferentialPercentage in DocItcReversalCdnrRejData,
            /// but behind a field named after the property. The two classes share no base type
            /// beyond INotifyPropertyChanged, so copying a row between them must go property by
            /// property.
            /// </summary>
            [DefaultValue(0)]

            public double? DifferentialPercentage
            {
                get
                {
                    return this.differentialPercentage;
                }
                set
                {
                    if (Nullable.Equals(this.differentialPercentage, value))
                    {
                        return;
                    }
                    this.differentialPercentage = value;
                    this.OnPropertyChanged("DifferentialPercentage");
                }
            }

            public int ItemNumber
            {
                get
                {
                    return this.itemNumber;
                }
                set
                {
                    if ((this.itemNumber == value))
                    {
                        return;
                    }
                    this.itemNumber = value;
                    this.OnPropertyChanged("ItemNumber");
                }
            }
            [DefaultValue(0)]

            public double? Rate
            {
                get
                {
                    return this.rate;
                }
                set
                {
                    if (Nullable.Equals(this.rate, value))
                    {
                        return;
                    }
                    this.rate = value;
                    this.OnPropertyChanged("Rate");
                }
            }
            [DefaultValue(0)]

            public double? TaxableValue
            {
                get
                {
                    return this.taxableValue;
                }
                set
                {
                    if (Nullable.Equals(this.taxableValue, value))
                    {
                        return;
                    }
                    this.taxableValue = value;
                    this.OnPropertyChanged("TaxableValue");
                }
            }
            [DefaultValue(0)]

            public double? Igst
            {
                get
                {
                    return this.igst;
                }
                set
                {
                    if (Nullable.Equals(this.igst, value))
                    {
                        return;
                    }
                    this.igst = value;
                    this.OnPropertyChanged("Igst");
                }
            }
            [DefaultValue(0)]

            public double? Cgst
            {
                get
                {
                    return this.cgst;
                }
                set
                {
                    if (Nullable.Equals(this.cgst, value))
                    {
                        return;
                    }
                    this.cgst = value;
                    this.OnPropertyChanged("Cgst");
                }
            }
            [DefaultValue(0)]

            public double? Sgst
            {
                get
                {
                    return this.sgst;
                }
                set
                {
                    if (Nullable.Equals(this.sgst, value))
                    {
                        return;
                    }
                    this.sgst = value;
                    this.OnPropertyChanged("Sgst");
                }
            }
            [DefaultValue(0)]

            public double? Cess
            {
                get
                {
                    return this.cess;
                }
                set
                {
                    if (Nullable.Equals(this.cess, value))
                    {
                        return;
                    }
                    this.cess = value;
                    this.OnPropertyChanged("Cess");
                }
            }

            /// <summary>
            /// A new row reports 0 here until assigned. Setting 0 on such a row returns early, so
            /// no notification is raised.
            /// </summary>
            public byte ReconcilationFlag
            {
                get
                {
                    return this.reconcilationFlag;
                }
                set
                {
                    if ((this.reconcilationFlag == value))
                    {
                        return;
                    }
                    this.reconcilationFlag = value;
                    this.OnPropertyChanged("ReconcilationFlag");
                }
            }
            /// <summary>
            /// Unmapped here as in the sibling class. A row built from the table has no column to
            /// fill it, and nothing in this class derives it from the stored amounts.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get { return this.totalAmount; }
                set
                {
                    if (Nullable.Equals(this.totalAmount, value)) { return; }
                    this.totalAmount = value;
                    this.OnPropertyChanged("TotalAmount");
                }
            }
            [NotMapped]
            public string Flag
            {
                get
                {
                    return this.flag;
                }
                set
                {
                    if ((string.Equals(this.flag, value) == true))
                    {
                        return;
                    }
                    this.flag = value;
                    this.OnPropertyChanged("Flag");
                }
            }

            /// <summary>
            /// field: applies NonSerialized to the compiler-generated delegate field behind this
            /// field-like event. Subscribers are therefore left out of binary serialization, as
            /// _propertyChanged is in the sibling class.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Reads the event directly, which a field-like event allows inside its own class.
            /// There is no separate delegate field to keep in step here.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The same copy-then-test step as in the sibling class protects against a handler
                // being removed between the null test and the call.
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    // While no handler is attached, as on a newly created row, every setter stores
                    // its value and raises nothing.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
