/*
 * Defines records nested in Gstr2B that hold one line of GSTR-2B data: supplier details, note or
 * invoice details, and tax amounts, each reporting its own changes. Each property setter compares
 * the incoming value with its stored field and returns early when they match. Otherwise it stores
 * the value and then calls OnPropertyChanged with the property name, which raises PropertyChanged
 * to subscribers. Strings are compared ordinally, and nullable numbers and dates with
 * Nullable.Equals, so null and 0, or null and an empty string, count as different values.
 * DocItcReversalCdnraData and DocB2bRejData carry Table, Key and Required attributes for database
 * mapping, and TotalAmount and Flag are marked NotMapped where they appear. DocItcReversalCdnrData
 * raises its event through a delegate field behind custom accessors, while DocItcReversalCdnraData
 * uses a field-like event.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {

        public partial class DocItcReversalCdnrData : INotifyPropertyChanged
        {
            /// <summary>
            /// Ordinal comparison means a change of letter case, such as "n" to "N", counts as a
            /// new value and raises a notification. Assigning null when the field is already null
            /// raises nothing.
            /// </summary>
            public string ReverseCharge
            {
                get { return _reverseCharge; }
                set
                {
                    if (String.Equals(_reverseCharge, value, StringComparison.Ordinal))
                        return;

                    _reverseCharge = value;
                    // The field is written before the notification, so a handler that reads
                    // ReverseCharge back sees the new value. The string must match the property
                    // name exactly, or listeners that filter by name will miss the change.
                    OnPropertyChanged("ReverseCharge");
                }
            }

            /// <summary>
            /// Null and an empty string are different values under ordinal comparison, so switching
            /// between them stores the new value and notifies.
            /// </summary>
            public string ITCAvailability
            {
                get { return _iTCAvailability; }
                set
                {
                    if (String.Equals(_iTCAvailability, value, StringComparison.Ordinal))
                        return;

                    _iTCAvailability = value;
                    OnPropertyChanged("ITCAvailability");
                }
            }

            /// <summary>
            /// Holds free text beside ITCAvailability. The setter does not check or clear it when
            /// ITCAvailability changes, so the two are kept consistent only by whoever assigns
            /// them.
            /// </summary>
            public string ReasonItcUnavailability
            {
                get { return _reasonItcUnavailability; }
                set
                {
                    if (String.Equals(_reasonItcUnavailability, value, StringComparison.Ordinal))
                        return;

                    _reasonItcUnavailability = value;
                    OnPropertyChanged("ReasonItcUnavailability");
                }
            }

            /// <summary>
            /// DefaultValue(0) is metadata only and does not set _differentialPercentage. A new instance holds null
            /// here, and Nullable.Equals treats null and 0 as different values, so changing null to
            /// 0 raises a notification.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get { return _differentialPercentage; }
                set
                {
                    if (Nullable.Equals(_differentialPercentage, value))
                        return;

                    _differentialPercentage = value;
                    OnPropertyChanged("DifferentialPercentage");
                }
            }

            /// <summary>
            /// A plain int with no null state, so setting it to the value already held, such as 0
            /// on a fresh instance, raises no notification.
            /// </summary>
            public int ItemNumber
            {
                get { return _itemNumber; }
                set
                {
                    if (_itemNumber == value)
                        return;

                    _itemNumber = value;
                    OnPropertyChanged("ItemNumber");
                }
            }

            /// <summary>
            /// Nullable.Equals compares doubles with double equality. So 0.0 and -0.0 count as
            /// equal and the sign change is neither stored nor reported, and NaN assigned over NaN
            /// also counts as equal.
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
                    OnPropertyChanged("Rate");
                }
            }

            /// <summary>
            /// Setting TaxableValue does not recompute Igst, Cgst, Sgst, Cess or TotalAmount. Each
            /// of those amounts changes only through its own setter and raises only its own name.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _taxableValue; }
                set
                {
                    if (Nullable.Equals(_taxableValue, value))
                        return;

                    _taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            /// <summary>
            /// Like the other amounts, Igst starts null despite DefaultValue(0), so the first
            /// assignment of 0 is reported as a change.
            /// </summary>
            [DefaultValue(0)]
            public double? Igst
            {
                get { return _igst; }
                set
                {
                    if (Nullable.Equals(_igst, value))
                        return;

                    _igst = value;
                    OnPropertyChanged("Igst");
                }
            }

            [DefaultValue(0)]
            public double? Cgst
            {
                get { return _cgst; }
                set
                {
                    if (Nullable.Equals(_cgst, value))
                        return;

                    _cgst = value;
                    OnPropertyChanged("Cgst");
                }
            }

            [DefaultValue(0)]
            public double? Sgst
            {
                get { return _sgst; }
                set
                {
                    if (Nullable.Equals(_sgst, value))
                        return;

                    _sgst = value;
                    OnPropertyChanged("Sgst");
                }
            }

            [DefaultValue(0)]
            public double? Cess
            {
                get { return _cess; }
                set
                {
                    if (Nullable.Equals(_cess, value))
                        return;

                    _cess = value;
                    OnPropertyChanged("Cess");
                }
            }

            /// <summary>
            /// A byte, so the type alone limits values to 0 through 255. Equality is exact, with no
            /// null case.
            /// </summary>
            public byte ReconcilationFlag
            {
                get { return _reconcilationFlag; }
                set
                {
                    if (_reconcilationFlag == value)
                        return;

                    _reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            /// <summary>
            /// NotMapped leaves TotalAmount out of the database mapping, so it lives only on the
            /// object in memory. It is not derived from the tax fields and holds whatever was last
            /// assigned.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get { return _totalAmount; }
                set
                {
                    if (Nullable.Equals(_totalAmount, value))
                        return;

                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// Also NotMapped, so its value is not saved with the row. It is compared ordinally
            /// like the mapped strings.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return _flag; }
                set
                {
                    if (String.Equals(_flag, value, StringComparison.Ordinal))
                        return;

                    _flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            /// <summary>
            /// Ordinal comparison means values differing only by case or surrounding spaces are
            /// stored and reported as changes.
            /// </summary>
            public string InvoiceSourceType
            {
                get { return _invoiceSourceType; }
                set
                {
                    if (String.Equals(_invoiceSourceType, value, StringComparison.Ordinal))
                        return;

                    _invoiceSourceType = value;
                    OnPropertyChanged("InvoiceSourceType");
                }
            }

            public string IRN
            {
                get { return _iRN; }
                set
                {
                    if (String.Equals(_iRN, value, StringComparison.Ordinal))
                        return;

                    _iRN = value;
                    OnPropertyChanged("IRN");
                }
            }

            /// <summary>
            /// Nullable.Equals on DateTime compares ticks only. A value that differs only in
            /// DateTimeKind counts as equal, so the old value, with its old Kind, is kept and
            /// nothing is raised.
            /// </summary>
            public DateTime? IrnGenDate
            {
                get { return _irnGenDate; }
                set
                {
                    if (Nullable.Equals(_irnGenDate, value))
                        return;

                    _irnGenDate = value;
                    OnPropertyChanged("IrnGenDate");
                }
            }

            /// <summary>
            /// Does no work of its own. Every later assignment that differs from the starting value
            /// raises a notification for that property.
            /// </summary>
            public DocItcReversalCdnrData()
            {
            }

            /// <summary>
            /// add and remove go straight to _propertyChanged, so PropertyChanged and OnPropertyChanged share
            /// that one delegate. Renaming or splitting that field would break the link between
            /// subscribing and raising.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }

            /// <summary>
            /// Virtual, so a derived class can override it to react to every change. An override
            /// that skips the base call stops subscribers from hearing anything.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // _propertyChanged is the delegate behind the custom PropertyChanged accessors. It is copied to
                // a local for the same reason as in the other records: a handler removed after the
                // null test cannot cause a null call.
                var handler = _propertyChanged;

                // The event args carry only the property name, not the old or new value, so a
                // handler must read the property to get the current value.
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Table names the database table this record maps to. Unlike DocItcReversalCdnrData, this
        /// class declares its own fields below and uses a field-like event.
        /// </summary>
        [Table("FormGSTR2BDocItcReversalCdnraData")]
        public class DocItcReversalCdnraData : INotifyPropertyChanged
        {
            /// <summary>
            /// None of these fields has an initializer. A new instance has null strings, dates and
            /// amounts, and 0 for id, gstr2BId, itemNumber and reconcilationFlag.
            /// </summary>
            private int id, gstr2BId;
            private string ctin, tradeName;
            private DateTime? supplierFilingDate;
            private string supplierFilingPeriod, originalNoteType, originalNoteNumber;
            private DateTime? originalNoteDate;
            private string noteNumber, noteType, noteSupplyType;
            private DateTime? noteDate;
            private double? noteValue;
            private string placeOfSupply, reverseCharge, itcAvailability, reasonItcUnavailability;
            /// <summary>
            /// totalAmount backs the NotMapped TotalAmount. The setters for the mapped amounts
            /// never write to it.
            /// </summary>
            private double? differentialPercentage, rate, taxableValue, igst, cgst, sgst, cess, totalAmount;
            private int itemNumber;
            private byte reconcilationFlag;
            private string flag;

            /// <summary>
            /// Key marks Id as the primary key. Its setter still follows the same pattern, so
            /// assigning the same number again raises nothing.
            /// </summary>
            [Key]
            public int Id
            {
                get { return id; }
                set
                {
                    if (id == value)
                        return;

                    id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// An int is never null, so Required is satisfied even while the field still holds its
            /// default 0.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return gstr2BId; }
                set
                {
                    if (gstr2BId == value)
                        return;

                    gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            /// <summary>
            /// Compared ordinally, so two identifiers differing only in case or spacing are treated
            /// as different values.
            /// </summary>
            public string Ctin
            {
                get { return ctin; }
                set
                {
                    if (String.Equals(ctin, value, StringComparison.Ordinal))
                        return;

                    ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            public string TradeName
            {
                get { return tradeName; }
                set
                {
                    if (String.Equals(tradeName, value, StringComparison.Ordinal))
                        return;

                    tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            /// <summary>
            /// As with other DateTime? properties here, a value differing only in DateTimeKind
            /// counts as equal and is not stored.
            /// </summary>
            public DateTime? SupplierFilingDate
            {
                get { return supplierFilingDate; }
                set
                {
                    if (Nullable.Equals(supplierFilingDate, value))
                        return;

                    supplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }

            /// <summary>
            /// Stored separately from SupplierFilingDate. Neither setter updates the other, so the
            /// period and date can disagree if assigned inconsistently.
            /// </summary>
            public string SupplierFilingPeriod
            {
                get { return supplierFilingPeriod; }
                set
                {
                    if (String.Equals(supplierFilingPeriod, value, StringComparison.Ordinal))
                        return;

                    supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            /// <summary>
            /// The Original* properties and the Note* properties are independent. Setting one never
            /// changes its counterpart, and each raises only its own name.
            /// </summary>
            public string OriginalNoteType
            {
                get { return originalNoteType; }
                set
                {
                    if (String.Equals(originalNoteType, value, StringComparison.Ordinal))
                        return;

                    originalNoteType = value;
                    OnPropertyChanged("OriginalNoteType");
                }
            }

            public string OriginalNoteNumber
            {
                get { return originalNoteNumber; }
                set
                {
                    if (String.Equals(originalNoteNumber, value, StringComparison.Ordinal))
                        return;

                    originalNoteNumber = value;
                    OnPropertyChanged("OriginalNoteNumber");
                }
            }

            /// <summary>
            /// Nullable.Equals treats null and any date as different, so clearing a set date to
            /// null is stored and reported.
            /// </summary>
            public DateTime? OriginalNoteDate
            {
                get { return originalNoteDate; }
                set
                {
                    if (Nullable.Equals(originalNoteDate, value))
                        return;

                    originalNoteDate = value;
                    OnPropertyChanged("OriginalNoteDate");
                }
            }

            public string NoteNumber
            {
                get { return noteNumber; }
                set
                {
                    if (String.Equals(noteNumber, value, StringComparison.Ordinal))
                        return;

                    noteNumber = value;
                    OnPropertyChanged("NoteNumber");
                }
            }

            public string NoteType
            {
                get { return noteType; }
                set
                {
                    if (String.Equals(noteType, value, StringComparison.Ordinal))
                        return;

                    noteType = value;
                    OnPropertyChanged("NoteType");
                }
            }

            public string NoteSupplyType
            {
                get { return noteSupplyType; }
                set
                {
                    if (String.Equals(noteSupplyType, value, StringComparison.Ordinal))
                        return;

                    noteSupplyType = value;
                    OnPropertyChanged("NoteSupplyType");
                }
            }

            public DateTime? NoteDate
            {
                get { return noteDate; }
                set
                {
                    if (Nullable.Equals(noteDate, value))
                        return;

                    noteDate = value;
                    OnPropertyChanged("NoteDate");
                }
            }

            /// <summary>
            /// DefaultValue(0) here is metadata only. The field starts null, so assigning 0 to a
            /// new instance raises a notification.
            /// </summary>
            [DefaultValue(0)]
            public double? NoteValue
            {
                get { return noteValue; }
                set
                {
                    if (Nullable.Equals(noteValue, value))
                        return;

                    noteValue = value;
                    OnPropertyChanged("NoteValue");
                }
            }

            public string PlaceOfSupply
            {
                get { return placeOfSupply; }
                set
                {
                    if (String.Equals(placeOfSupply, value, StringComparison.Ordinal))
                        return;

                    placeOfSupply = value;
                    OnPropertyChanged("PlaceOfSupply");
                }
            }

            /// <summary>
            /// Null and an empty string are distinct under ordinal comparison, so assigning "" over
            /// null notifies.
            /// </summary>
            public string ReverseCharge
            {
                get { return reverseCharge; }
                set
                {
                    if (String.Equals(reverseCharge, value, StringComparison.Ordinal))
                        return;

                    reverseCharge = value;
                    OnPropertyChanged("ReverseCharge");
                }
            }

            public string ITCAvailability
            {
                get { return itcAvailability; }
                set
                {
                    if (String.Equals(itcAvailability, value, StringComparison.Ordinal))
                        return;

                    itcAvailability = value;
                    OnPropertyChanged("ITCAvailability");
                }
            }

            public string ReasonItcUnavailability
            {
                get { return reasonItcUnavailability; }
                set
                {
                    if (String.Equals(reasonItcUnavailability, value, StringComparison.Ordinal))
                        return;

                    reasonItcUnavailability = value;
                    OnPropertyChanged("ReasonItcUnavailability");
                }
            }

            /// <summary>
            /// Starts null like the other amounts. The setter accepts any double, including
            /// negatives or values over 100, with no range check.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get { return differentialPercentage; }
                set
                {
                    if (Nullable.Equals(differentialPercentage, value))
                        return;

                    differentialPercentage = value;
                    OnPropertyChanged("DifferentialPercentage");
                }
            }

            /// <summary>
            /// A plain int: a new instance holds 0, so assigning 0 first raises nothing.
            /// </summary>
            public int ItemNumber
            {
                get { return itemNumber; }
                set
                {
                    if (itemNumber == value)
                        return;

                    itemNumber = value;
                    OnPropertyChanged("ItemNumber");
                }
            }

            [DefaultValue(0)]
            public double? Rate
            {
                get { return rate; }
                set
                {
                    if (Nullable.Equals(rate, value))
                        return;

                    rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            /// <summary>
            /// The tax amounts below are not derived from TaxableValue and Rate. Each is stored
            /// exactly as assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return taxableValue; }
                set
                {
                    if (Nullable.Equals(taxableValue, value))
                        return;

                    taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? Igst
            {
                get { return igst; }
                set
                {
                    if (Nullable.Equals(igst, value))
                        return;

                    igst = value;
                    OnPropertyChanged("Igst");
                }
            }

            [DefaultValue(0)]
            public double? Cgst
            {
                get { return cgst; }
                set
                {
                    if (Nullable.Equals(cgst, value))
                        return;

                    cgst = value;
                    OnPropertyChanged("Cgst");
                }
            }

            [DefaultValue(0)]
            public double? Sgst
            {
                get { return sgst; }
                set
                {
                    if (Nullable.Equals(sgst, value))
                        return;

                    sgst = value;
                    OnPropertyChanged("Sgst");
                }
            }

            [DefaultValue(0)]
            public double? Cess
            {
                get { return cess; }
                set
                {
                    if (Nullable.Equals(cess, value))
                        return;

                    cess = value;
                    OnPropertyChanged("Cess");
                }
            }

            /// <summary>
            /// A byte, so values stay within 0 through 255, and a new instance holds 0.
            /// </summary>
            public byte ReconcilationFlag
            {
                get { return reconcilationFlag; }
                set
                {
                    if (reconcilationFlag == value)
                        return;

                    reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            /// <summary>
            /// NotMapped keeps TotalAmount out of the table. The value exists only on the object
            /// and is set independently of the tax fields.
            /// </summary>
            [NotMapped]
            public double? TotalAmount
            {
                get { return totalAmount; }
                set
                {
                    if (Nullable.Equals(totalAmount, value))
                        return;

                    totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// NotMapped as well, so Flag is never written to the table.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return flag; }
                set
                {
                    if (String.Equals(flag, value, StringComparison.Ordinal))
                        return;

                    flag = value;
                    OnPropertyChanged("Flag");
                }
            }

            /// <summary>
            /// Leaves every field at its language default, with no subscribers attached.
            /// </summary>
            public DocItcReversalCdnraData()
            {
            }

            /// <summary>
            /// Field-like event: outside code can only add or remove handlers. Inside the class,
            /// the name refers to the delegate itself, which OnPropertyChanged reads.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local before the null test means a handler removed
                // between the test and the call cannot cause a null call.
                var handler = PropertyChanged;

                // Passing this as sender lets one handler serve many records and still tell which
                // one changed.
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        [Table("FormGSTR2BDocB2bRejectedData")]
        public partial class DocB2bRejData : INotifyPropertyChanged
        {
            /// <summary>
            /// None of these fields has an initializer. Strings, dates and amounts start null, and
            /// id, gstr2BId, itemNumber and reconcilationFlag start at 0.
            /// </summary>
            private int id, gstr2BId;
            private string ctin, tradeName;
            private DateTime? supplierFilingDate;
            private string supplierFilingPeriod, invoiceNumber, invoiceType;
            private DateTime? invoiceDate;
            private double? invoiceValue;
            private string placeOfSupply, reverseCharge, itcAvailability, reasonItcUnavailability;
            private double? differentialPercentage;
            private int itemNumber;
            private double? rate, taxableValue, igst, cgst, sgst, cess;
            private byte reconcilationFlag;
            private double? totalAmount;
            private string flag, invoiceSourceType, irn;
            private DateTime? irnGenDate;
            private string irnSource, remarks;
            /// <summary>
            /// NonSerialized keeps the subscriber list out of runtime serialization. A serialized
            /// record does not carry its listeners with it, and a deserialized copy starts with
            /// this field null and no subscribers.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// Key marks the primary key. Reassigning the same number returns early without a
            /// notification.
            /// </summary>
            [Key]
            public int Id
            {
                get { return id; }
                set
                {
                    if (id == value)
                        return;

                    id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required cannot reject the default 0, because an int is never null.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return gstr2BId; }
                set
                {
                    if (gstr2BId == value)
                        return;

                    gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            /// <summary>
            /// Ordinal comparison, so a case change in the identifier is stored and reported.
            /// </summary>
            public string Ctin
            {
                get { return ctin; }
                set
                {
                    if (String.Equals(ctin, value, StringComparison.Ordinal))
                        return;

                    ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            public string TradeName
            {
                get { return tradeName; }
                set
                {
                    if (String.Equals(tradeName, value, StringComparison.Ordinal))
                        return;

                    tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            /// <summary>
            /// Equality on DateTime? ignores DateTimeKind, so a value differing only in Kind leaves
            /// the old one in place.
            /// </summary>
            public DateTime? SupplierFilingDate
            {
                get { return supplierFilingDate; }
                set
                {
                    if (Nullable.Equals(supplierFilingDate, value))
                        return;

                    supplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }

            public string SupplierFilingPeriod
            {
                get { return supplierFilingPeriod; }
                set
                {
                    if (String.Equals(supplierFilingPeriod, value, StringComparison.Ordinal))
                        return;

                    supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            /// <summary>
            /// InvoiceNumber and InvoiceType are separate strings. Each setter compares only its
            /// own field and raises only its own name.
            /// </summary>
            public string InvoiceNumber
            {
                get { return invoiceNumber; }
                set
                {
                    if (String.Equals(invoiceNumber, value, StringComparison.Ordinal))
                        return;

                    invoiceNumber = value;
                    OnPropertyChanged("InvoiceNumber");
                }
            }

            public string InvoiceType
            {
                get { return invoiceType; }
                set
                {
                    if (String.Equals(invoiceType, value, StringComparison.Ordinal))
                        return;

                    invoiceType = value;
                    OnPropertyChanged("InvoiceType");
                }
            }

            /// <summary>
            /// Null and any date are unequal, so clearing the date to null is stored and reported.
            /// </summary>
            public DateTime? InvoiceDate
            {
                get { return invoiceDate; }
                set
                {
                    if (Nullable.Equals(invoiceDate, value))
                        return;

                    invoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// DefaultValue(0) does not set invoiceValue. A new instance holds null, so assigning 0
            /// first raises a notification.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get { return invoiceValue; }
                set
                {
                    if (Nullable.Equals(invoiceValue, value))
                        return;

                    invoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }
        }


    }
}
