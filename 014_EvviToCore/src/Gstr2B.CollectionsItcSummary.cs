/*
 * Holds a Gstr2B record's collection properties and the row types for its ITC available, ITC not
 * available and CP B2B summaries, and reports every property change to listeners. Each property
 * setter shown compares the incoming value with the stored one, returns early when they match, and
 * otherwise stores the value and then calls OnPropertyChanged with the property's name. Gstr2B
 * keeps its subscribers in a private delegate field behind explicit event accessors. The nested
 * classes use field-like events instead, and carry Table, Key and Required annotations that map
 * them to database tables and columns. Nothing here orders calls beyond store-then-notify inside
 * each setter.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {
        /// <summary>
        /// Sole store of Gstr2B's PropertyChanged subscribers; the event accessors below write it
        /// and OnPropertyChanged reads it. NonSerialized tells serializers that honor the attribute
        /// to skip this field, so subscribed handlers are not written out with the record's data.
        /// </summary>
        [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// The static object.Equals returns true when both values are null or are the same
        /// reference, and otherwise defers to the collection's Equals, which ObservableCollection
        /// does not override. Reassigning the instance already held raises nothing. Assigning a new
        /// collection with the same items still raises, because it is a different reference. Adding
        /// or removing items changes no reference, so it never reaches this setter; listeners must
        /// watch the collection's own CollectionChanged event for that.
        /// </summary>
        public virtual ObservableCollection<CpItcReversalCdnrRejSummy> CpItcReversalCdnrRejectedSummary
        {
            get { return this._cpItcReversalCdnrRejectedSummary; }
            set
            {
                if (object.Equals(_cpItcReversalCdnrRejectedSummary, value))
                    return;
                this._cpItcReversalCdnrRejectedSummary = value;
                // nameof ties the notified name to the property, so renaming the property also
                // renames the notification that bindings listen for.
                this.OnPropertyChanged(nameof(CpItcReversalCdnrRejectedSummary));
            }
        }

        public virtual ObservableCollection<CpItcReversalCdnraRejSummy> CpItcReversalCdnraRejectedSummary
        {
            get { return this._cpItcReversalCdnraRejectedSummary; }
            set
            {
                if (object.Equals(_cpItcReversalCdnraRejectedSummary, value))
                    return;
                this._cpItcReversalCdnraRejectedSummary = value;
                this.OnPropertyChanged(nameof(CpItcReversalCdnraRejectedSummary));
            }
        }

        /// <summary>
        /// From here on the names are string literals. Each one must match its property name
        /// exactly and case for case, or listeners keyed on that name never see the change.
        /// </summary>
        public virtual ObservableCollection<DocItcReversalB2bData> DocItcReversalB2b
        {
            get { return this._docItcReversalB2b; }
            set
            {
                if (object.Equals(_docItcReversalB2b, value))
                    return;
                // The field is stored before notifying, so a handler that reads the property back
                // during the event sees the new collection and not the old one.
                this._docItcReversalB2b = value;
                this.OnPropertyChanged("DocItcReversalB2b");
            }
        }

        public virtual ObservableCollection<DocItcReversalB2baData> DocItcReversalB2ba
        {
            get { return this._docItcReversalB2ba; }
            set
            {
                if (object.Equals(_docItcReversalB2ba, value))
                    return;
                this._docItcReversalB2ba = value;
                this.OnPropertyChanged("DocItcReversalB2ba");
            }
        }

        public virtual ObservableCollection<DocItcReversalCdnrData> DocItcReversalCdnr
        {
            get { return this._docItcReversalCdnr; }
            set
            {
                if (object.Equals(_docItcReversalCdnr, value))
                    return;
                this._docItcReversalCdnr = value;
                this.OnPropertyChanged("DocItcReversalCdnr");
            }
        }

        public virtual ObservableCollection<DocItcReversalCdnraData> DocItcReversalCdnra
        {
            get { return this._docItcReversalCdnra; }
            set
            {
                if (object.Equals(_docItcReversalCdnra, value))
                    return;
                this._docItcReversalCdnra = value;
                this.OnPropertyChanged("DocItcReversalCdnra");
            }
        }

        /// <summary>
        /// Assigning null over a non-null collection passes the equality check and raises the event
        /// with the property now null, so handlers must tolerate a null value. Assigning null when
        /// the property is already null raises nothing.
        /// </summary>
        public virtual ObservableCollection<DocB2bRejData> DocB2bRejected
        {
            get { return this._docB2bRejected; }
            set
            {
                if (object.Equals(_docB2bRejected, value))
                    return;
                this._docB2bRejected = value;
                this.OnPropertyChanged("DocB2bRejected");
            }
        }

        public virtual ObservableCollection<DocB2baRejData> DocB2baRejected
        {
            get { return this._docB2baRejected; }
            set
            {
                if (object.Equals(_docB2baRejected, value))
                    return;
                this._docB2baRejected = value;
                this.OnPropertyChanged("DocB2baRejected");
            }
        }

        public virtual ObservableCollection<DocCdnrRejData> DocCdnrRejected
        {
            get { return this._docCdnrRejected; }
            set
            {
                if (object.Equals(_docCdnrRejected, value))
                    return;
                this._docCdnrRejected = value;
                this.OnPropertyChanged("DocCdnrRejected");
            }
        }

        public virtual ObservableCollection<DocCdnraRejData> DocCdnraRejected
        {
            get { return this._docCdnraRejected; }
            set
            {
                if (object.Equals(_docCdnraRejected, value))
                    return;
                this._docCdnraRejected = value;
                this.OnPropertyChanged("DocCdnraRejected");
            }
        }

        public virtual ObservableCollection<DocIsdRejData> DocIsdRejected
        {
            get { return this._docIsdRejected; }
            set
            {
                if (object.Equals(_docIsdRejected, value))
                    return;
                this._docIsdRejected = value;
                this.OnPropertyChanged("DocIsdRejected");
            }
        }

        public virtual ObservableCollection<DocIsdaRejData> DocIsdaRejected
        {
            get { return this._docIsdaRejected; }
            set
            {
                if (object.Equals(_docIsdaRejected, value))
                    return;
                this._docIsdaRejected = value;
                this.OnPropertyChanged("DocIsdaRejected");
            }
        }

        public virtual ObservableCollection<DocImpgRejData> DocImpgRejected
        {
            get { return this._docImpgRejected; }
            set
            {
                if (object.Equals(_docImpgRejected, value))
                    return;
                this._docImpgRejected = value;
                this.OnPropertyChanged("DocImpgRejected");
            }
        }

        public virtual ObservableCollection<DocImpgSezRejData> DocImpgSezRejected
        {
            get { return this._docImpgSezRejected; }
            set
            {
                if (object.Equals(_docImpgSezRejected, value))
                    return;
                this._docImpgSezRejected = value;
                this.OnPropertyChanged("DocImpgSezRejected");
            }
        }

        public virtual ObservableCollection<DocEcomRejData> DocEcomRejected
        {
            get { return this._docEcomRejected; }
            set
            {
                if (object.Equals(_docEcomRejected, value))
                    return;
                this._docEcomRejected = value;
                this.OnPropertyChanged("DocEcomRejected");
            }
        }

        public virtual ObservableCollection<DocEcomaRejData> DocEcomaRejected
        {
            get { return this._docEcomaRejected; }
            set
            {
                if (object.Equals(_docEcomaRejected, value))
                    return;
                this._docEcomaRejected = value;
                this.OnPropertyChanged("DocEcomaRejected");
            }
        }

        /// <summary>
        /// This setter follows the same compare, store and notify sequence as the setters above.
        /// Only the element type and the notified name differ.
        /// </summary>
        public virtual ObservableCollection<DocItcReversalB2bRejData> DocItcReversalB2bRejected
        {
            get { return this._docItcReversalB2bRejected; }
            set
            {
                if (object.Equals(_docItcReversalB2bRejected, value))
                    return;
                this._docItcReversalB2bRejected = value;
                this.OnPropertyChanged("DocItcReversalB2bRejected");
            }
        }

        public virtual ObservableCollection<DocItcReversalB2baRejData> DocItcReversalB2baRejected
        {
            get { return this._docItcReversalB2baRejected; }
            set
            {
                if (object.Equals(_docItcReversalB2baRejected, value))
                    return;
                this._docItcReversalB2baRejected = value;
                this.OnPropertyChanged("DocItcReversalB2baRejected");
            }
        }

        public virtual ObservableCollection<DocItcReversalCdnrRejData> DocItcReversalCdnrRejected
        {
            get { return this._docItcReversalCdnrRejected; }
            set
            {
                if (object.Equals(_docItcReversalCdnrRejected, value))
                    return;
                this._docItcReversalCdnrRejected = value;
                this.OnPropertyChanged("DocItcReversalCdnrRejected");
            }
        }

        public virtual ObservableCollection<DocItcReversalCdnraRejData> DocItcReversalCdnraRejected
        {
            get { return this._docItcReversalCdnraRejected; }
            set
            {
                if (object.Equals(_docItcReversalCdnraRejected, value))
                    return;
                this._docItcReversalCdnraRejected = value;
                this.OnPropertyChanged("DocItcReversalCdnraRejected");
            }
        }

        /// <summary>
        /// The constructor body assigns nothing, so constructing a Gstr2B raises no change
        /// notifications.
        /// </summary>
        public Gstr2B()
        {
        }

        /// <summary>
        /// Explicit accessors route subscriptions into _propertyChanged, which is the field
        /// OnPropertyChanged invokes. Subscribing and unsubscribing combine and remove delegates on
        /// that single field.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this._propertyChanged += value; }
            // Removing a handler that was never added leaves the list unchanged. If the same
            // handler was added twice, one removal drops only its last occurrence, and it is still
            // called once per remaining subscription.
            remove { this._propertyChanged -= value; }
        }

        /// <summary>
        /// Public and virtual, so outside code and derived types can raise a notification for any
        /// name. By the common INotifyPropertyChanged convention, a null or empty name tells
        /// listeners that every property may have changed.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Reading the field once into a local means a handler unsubscribing on another thread
            // between the null check and the call cannot turn the invocation into a null
            // dereference.
            PropertyChangedEventHandler propertyChanged = this._propertyChanged;
            if (propertyChanged == null)
                return;
            // The sender is always this Gstr2B, and the handlers run synchronously in subscription
            // order on the caller's thread.
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// ITC Available Summary
        /// </summary>
        [Table("FormGSTR2BItcAvailableSummary")]
        public class ItcAvailableSumry : INotifyPropertyChanged
        {
            /// <summary>
            /// ITC available summary row, mapped by the Table attribute to its own table. Its
            /// setters notify only on a real change. Strings compare ordinally, numbers by value,
            /// and the nullable amounts treat null as distinct from zero.
            /// </summary>
            private int id;
            private int gstr2BId;
            private string srNo;
            private string heading;
            private string gstr3BTable;
            /// <summary>
            /// The tax amounts are nullable doubles, so a row can record "no value" apart from 0.
            /// They start out null.
            /// </summary>
            private double? igst;
            private double? cgst;
            private double? sgst;
            private double? cess;
            private string advisory;

            /// <summary>
            /// Key marks Id as the primary key column for the mapping. Its setter raises Id only
            /// when the integer actually differs.
            /// </summary>
            [Key]
            public int Id
            {
                get { return this.id; }
                set
                {
                    if (this.id == value)
                        return;
                    this.id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required marks the column as mandatory for validation and mapping. Being a
            /// non-nullable int, it always holds a value, and that value is 0 until it is assigned.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return this.gstr2BId; }
                set
                {
                    if (this.gstr2BId == value)
                        return;
                    this.gstr2BId = value;
                    this.OnPropertyChanged("Gstr2BId");
                }
            }

            public string SrNo
            {
                get { return this.srNo; }
                set
                {
                    // Comparison is ordinal and case-sensitive. Changing "a" to "A" raises SrNo,
                    // null to null raises nothing, and null to "" raises because an empty string
                    // is not null.
                    if (string.Equals(this.srNo, value, StringComparison.Ordinal))
                        return;
                    this.srNo = value;
                    this.OnPropertyChanged("SrNo");
                }
            }

            public string Heading
            {
                get { return this.heading; }
                set
                {
                    if (string.Equals(this.heading, value, StringComparison.Ordinal))
                        return;
                    this.heading = value;
                    this.OnPropertyChanged("Heading");
                }
            }

            public string Gstr3BTable
            {
                get { return this.gstr3BTable; }
                set
                {
                    if (string.Equals(this.gstr3BTable, value, StringComparison.Ordinal))
                        return;
                    this.gstr3BTable = value;
                    this.OnPropertyChanged("Gstr3BTable");
                }
            }

            /// <summary>
            /// DefaultValue is metadata for designers and serializers only. It does not initialize
            /// the field, so Igst on a new instance is null, not 0.
            /// </summary>
            [DefaultValue(0)]
            public double? Igst
            {
                get { return this.igst; }
                set
                {
                    // Nullable Equals matches null with null and otherwise compares the doubles
                    // with Double.Equals. For example, 0.0 to -0.0 counts as equal and raises
                    // nothing, NaN to NaN also counts as equal, and null to 0.0 raises Igst.
                    if (this.igst.Equals(value))
                        return;
                    this.igst = value;
                    this.OnPropertyChanged("Igst");
                }
            }

            [DefaultValue(0)]
            public double? Cgst
            {
                get { return this.cgst; }
                set
                {
                    if (this.cgst.Equals(value))
                        return;
                    this.cgst = value;
                    this.OnPropertyChanged("Cgst");
                }
            }

            [DefaultValue(0)]
            public double? Sgst
            {
                get { return this.sgst; }
                set
                {
                    if (this.sgst.Equals(value))
                        return;
                    this.sgst = value;
                    this.OnPropertyChanged("Sgst");
                }
            }

            [DefaultValue(0)]
            public double? Cess
            {
                get { return this.cess; }
                set
                {
                    if (this.cess.Equals(value))
                        return;
                    this.cess = value;
                    this.OnPropertyChanged("Cess");
                }
            }

            public string Advisory
            {
                get { return this.advisory; }
                set
                {
                    if (string.Equals(this.advisory, value, StringComparison.Ordinal))
                        return;
                    this.advisory = value;
                    this.OnPropertyChanged("Advisory");
                }
            }

            /// <summary>
            /// The constructor leaves every field at its default: the ints are 0, and the strings
            /// and amounts are null.
            /// </summary>
            public ItcAvailableSumry()
            {
            }

            /// <summary>
            /// The field: target applies NonSerialized to the delegate field behind this event, so
            /// listeners are skipped by serializers that honor the attribute.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                // Same local-copy pattern as Gstr2B.OnPropertyChanged. Here the field-like event
                // is read directly, which is allowed inside its declaring class.
                PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
                if (propertyChanged == null)
                    return;
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// ITC Not Available Summary
        /// </summary>
        [Table("FormGSTR2BItcNotAvailableSummary")]
        public class ItcNotAvailableSumry : INotifyPropertyChanged
        {
            /// <summary>
            /// The row shape, setter rules and notifications match ItcAvailableSumry member for
            /// member. The Table attribute maps this class to a different table.
            /// </summary>
            private int id;
            private int gstr2BId;
            private string srNo;
            private string heading;
            private string gstr3BTable;
            private double? igst;
            private double? cgst;
            private double? sgst;
            private double? cess;
            private string advisory;

            [Key]
            public int Id
            {
                get { return this.id; }
                set
                {
                    if (this.id == value)
                        return;
                    this.id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            [Required]
            public int Gstr2BId
            {
                get { return this.gstr2BId; }
                set
                {
                    // Gstr2BId here is likewise a mandatory int that reads 0 until set.
                    if (this.gstr2BId == value)
                        return;
                    this.gstr2BId = value;
                    this.OnPropertyChanged("Gstr2BId");
                }
            }

            public string SrNo
            {
                get { return this.srNo; }
                set
                {
                    if (string.Equals(this.srNo, value, StringComparison.Ordinal))
                        return;
                    this.srNo = value;
                    this.OnPropertyChanged("SrNo");
                }
            }

            public string Heading
            {
                get { return this.heading; }
                set
                {
                    if (string.Equals(this.heading, value, StringComparison.Ordinal))
                        return;
                    this.heading = value;
                    this.OnPropertyChanged("Heading");
                }
            }

            public string Gstr3BTable
            {
                get { return this.gstr3BTable; }
                set
                {
                    if (string.Equals(this.gstr3BTable, value, StringComparison.Ordinal))
                        return;
                    this.gstr3BTable = value;
                    this.OnPropertyChanged("Gstr3BTable");
                }
            }

            [DefaultValue(0)]
            public double? Igst
            {
                get { return this.igst; }
                set
                {
                    if (this.igst.Equals(value))
                        return;
                    this.igst = value;
                    this.OnPropertyChanged("Igst");
                }
            }

            [DefaultValue(0)]
            public double? Cgst
            {
                get { return this.cgst; }
                set
                {
                    if (this.cgst.Equals(value))
                        return;
                    this.cgst = value;
                    this.OnPropertyChanged("Cgst");
                }
            }

            [DefaultValue(0)]
            public double? Sgst
            {
                get { return this.sgst; }
                set
                {
                    if (this.sgst.Equals(value))
                        return;
                    this.sgst = value;
                    this.OnPropertyChanged("Sgst");
                }
            }

            [DefaultValue(0)]
            public double? Cess
            {
                get { return this.cess; }
                set
                {
                    // Cess follows the same nullable comparison: setting 5.0 twice raises Cess
                    // once, and setting null afterwards raises it again.
                    if (this.cess.Equals(value))
                        return;
                    this.cess = value;
                    this.OnPropertyChanged("Cess");
                }
            }

            public string Advisory
            {
                get { return this.advisory; }
                set
                {
                    if (string.Equals(this.advisory, value, StringComparison.Ordinal))
                        return;
                    this.advisory = value;
                    this.OnPropertyChanged("Advisory");
                }
            }

            public ItcNotAvailableSumry()
            {
            }

            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
                if (propertyChanged == null)
                    return;
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// CP B2B Summary
        /// </summary>
        [Table("FormGSTR2BCpB2bSummary")]
        public partial class CpB2bSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// CP B2B summary row, mapped to its own table and declared partial. It keeps one
            /// supplier's Ctin, trade name, filing period and date alongside a document count and
            /// nullable totals.
            /// </summary>
            private int id;
            private int gstr2BId;
            private string ctin;
            private string tradeName;
            private string supplierFilingPeriod;
            /// <summary>
            /// The filing date is nullable, so a row can lack one, while the filing period is kept
            /// as free text.
            /// </summary>
            private DateTime? supplierFilingDate;
            /// <summary>
            /// Unlike the totals, the document count is a plain int, so it reads 0 rather than null
            /// before it is set.
            /// </summary>
            private int totalDocuments;
            private double? totalTaxableValue;
            private double? totalIgst;
            private double? totalCgst;
            private double? totalSgst;
            private double? totalCess;

            [Key]
            public int Id
            {
                get { return this.id; }
                set
                {
                    if (this.id == value)
                        return;
                    this.id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            [Required]
            public int Gstr2BId
            {
                get { return this.gstr2BId; }
                set
                {
                    if (this.gstr2BId == value)
                        return;
                    this.gstr2BId = value;
                    this.OnPropertyChanged("Gstr2BId");
                }
            }

            public string Ctin
            {
                get { return this.ctin; }
                set
                {
                    if (string.Equals(this.ctin, value, StringComparison.Ordinal))
                        return;
                    this.ctin = value;
                    this.OnPropertyChanged("Ctin");
                }
            }

            public string TradeName
            {
                get { return this.tradeName; }
                set
                {
                    if (string.Equals(this.tradeName, value, StringComparison.Ordinal))
                        return;
                    this.tradeName = value;
                    this.OnPropertyChanged("TradeName");
                }
            }

            public string SupplierFilingPeriod
            {
                get { return this.supplierFilingPeriod; }
                set
                {
                    if (string.Equals(this.supplierFilingPeriod, value, StringComparison.Ordinal))
                        return;
                    this.supplierFilingPeriod = value;
                    this.OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            public DateTime? SupplierFilingDate
            {
                get { return this.supplierFilingDate; }
                set
                {
                    // DateTime equality compares ticks only and ignores Kind. Replacing a Local
                    // value with a Utc value of the same ticks raises nothing, and null to any
                    // date raises SupplierFilingDate.
                    if (this.supplierFilingDate.Equals(value))
                        return;
                    this.supplierFilingDate = value;
                    this.OnPropertyChanged("SupplierFilingDate");
                }
            }

            public int TotalDocuments
            {
                get { return this.totalDocuments; }
                set
                {
                    // Integer comparison: setting TotalDocuments from 3 to 3 raises nothing, and
                    // setting it from 3 to 4 raises once.
                    if (this.totalDocuments == value)
                        return;
                    this.totalDocuments = value;
                    this.OnPropertyChanged("TotalDocuments");
                }
            }

            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get { return this.totalTaxableValue; }
                set
                {
                    // The totals use the same nullable Equals rules as the ITC summary amounts, so
                    // null and 0 are separate states that each raise on transition.
                    if (this.totalTaxableValue.Equals(value))
                        return;
                    this.totalTaxableValue = value;
                    this.OnPropertyChanged("TotalTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? TotalIgst
            {
                get { return this.totalIgst; }
                set
                {
                    if (this.totalIgst.Equals(value))
                        return;
                    this.totalIgst = value;
                    this.OnPropertyChanged("TotalIgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalCgst
            {
                get { return this.totalCgst; }
                set
                {
                    if (this.totalCgst.Equals(value))
                        return;
                    this.totalCgst = value;
                    this.OnPropertyChanged("TotalCgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalSgst
            {
                get { return this.totalSgst; }
                set
                {
                    if (this.totalSgst.Equals(value))
                        return;
                    this.totalSgst = value;
                    this.OnPropertyChanged("TotalSgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return this.totalCess; }
                set
                {
                    if (this.totalCess.Equals(value))
                        return;
                    this.totalCess = value;
                    this.OnPropertyChanged("TotalCess");
                }
            }

            /// <summary>
            /// The constructor assigns nothing, so the counts start at 0 and the strings, date and
            /// totals start at null.
            /// </summary>
            public CpB2bSummy()
            {
            }

            /// <summary>
            /// Every setter in this class raises this event through a call to OnPropertyChanged
            /// with its own property name. The field: target keeps the event's delegate field out
            /// of serialization.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;
        }
    }
}
