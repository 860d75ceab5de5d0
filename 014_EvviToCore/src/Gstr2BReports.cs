/*
 * Defines nested change-notifying summary records of Gstr2B, four of them mapped by [Table] to
 * their own database table, with an Id key and a required Gstr2BId tying each row to its parent
 * record. Every property setter shown compares the incoming value with its backing field and
 * returns early when equal. Otherwise it stores the value and then calls OnPropertyChanged with
 * the property name. In the classes that declare their own event, subscribers live in one delegate
 * field that is updated lock-free with compare-exchange loops. Raising the event reads that field
 * once before invoking it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading;
using System.ComponentModel.DataAnnotations;

namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {
        #region Checking Report
        /// <summary>
        /// Inv. Summy model class
        /// </summary>
        public partial class CpB2bSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// This raises the change notification for the named property using the delegate held
            /// by the PropertyChanged event.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate into a local before the null check means a subscriber
                // removed on another thread between the check and the call cannot leave a null
                // reference to invoke. With no subscribers the name is simply dropped.
                var handler = PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// CP B2BA Summy model class
        /// </summary>
        [Table("FormGSTR2BCpB2baSummary")]
        public partial class CpB2baSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for the properties below. Setters write them before notifying, so a
            /// handler that reads the property inside the event sees the new value.
            /// </summary>
            private int _id;
            private int _gstr2BId;
            private string _ctin;
            private string _tradeName;
            private string _supplierFilingPeriod;
            private DateTime? _supplierFilingDate;
            private int _totalDocuments;
            /// <summary>
            /// The totals are nullable, so null and 0 are distinct states. A new instance holds
            /// null here, because [DefaultValue(0)] on the properties is metadata only and does not
            /// initialise the field.
            /// </summary>
            private double? _totalTaxableValue;
            private double? _totalIgst;
            private double? _totalCgst;
            private double? _totalSgst;
            private double? _totalCess;

            /// <summary>
            /// [Key] marks Id as the primary key of the mapped table. Assigning the number it
            /// already holds returns before the write and raises nothing.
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
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// [Required] marks the link to the owning Gstr2B record as mandatory. Being an int it
            /// can never be null, so an unassigned link reads 0.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return _gstr2BId; }
                set
                {
                    if (_gstr2BId == value)
                        return;

                    _gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            public string Ctin
            {
                get { return _ctin; }
                set
                {
                    // Ordinal comparison goes by exact code units. Changing "ab" to "AB" raises
                    // Ctin, while assigning the same text again, or null over null, returns early.
                    if (string.Equals(_ctin, value, StringComparison.Ordinal))
                        return;

                    _ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            public string TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (string.Equals(_tradeName, value, StringComparison.Ordinal))
                        return;

                    _tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            public string SupplierFilingPeriod
            {
                get { return _supplierFilingPeriod; }
                set
                {
                    // A period string is kept exactly as given. No format is checked, and an empty
                    // string counts as different from null, so switching between them notifies.
                    if (string.Equals(_supplierFilingPeriod, value, StringComparison.Ordinal))
                        return;

                    _supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            public DateTime? SupplierFilingDate
            {
                get { return _supplierFilingDate; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and a null against any date as
                    // unequal. Clearing a set date and setting a first date both raise
                    // SupplierFilingDate.
                    if (Nullable.Equals(_supplierFilingDate, value))
                        return;

                    _supplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }

            public int TotalDocuments
            {
                get { return _totalDocuments; }
                set
                {
                    // Plain int with no range check. It starts at 0, and negative counts are
                    // stored like any other.
                    if (_totalDocuments == value)
                        return;

                    _totalDocuments = value;
                    OnPropertyChanged("TotalDocuments");
                }
            }

            /// <summary>
            /// Example: moving TotalTaxableValue from null to 0 raises a change, because one side
            /// has no value; moving 0 to 0 does not. Two NaN values also compare equal through
            /// double.Equals, so re-setting NaN stays silent.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get { return _totalTaxableValue; }
                set
                {
                    if (Nullable.Equals(_totalTaxableValue, value))
                        return;

                    _totalTaxableValue = value;
                    OnPropertyChanged("TotalTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? TotalIgst
            {
                get { return _totalIgst; }
                set
                {
                    if (Nullable.Equals(_totalIgst, value))
                        return;

                    _totalIgst = value;
                    OnPropertyChanged("TotalIgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalCgst
            {
                get { return _totalCgst; }
                set
                {
                    if (Nullable.Equals(_totalCgst, value))
                        return;

                    _totalCgst = value;
                    OnPropertyChanged("TotalCgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalSgst
            {
                get { return _totalSgst; }
                set
                {
                    if (Nullable.Equals(_totalSgst, value))
                        return;

                    _totalSgst = value;
                    OnPropertyChanged("TotalSgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return _totalCess; }
                set
                {
                    if (Nullable.Equals(_totalCess, value))
                        return;

                    _totalCess = value;
                    OnPropertyChanged("TotalCess");
                }
            }

            /// <summary>
            /// [NonSerialized] keeps the subscriber list out of formatter-based serialization, so a
            /// copy made that way starts with no listeners.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            /// <summary>
            /// Custom add and remove accessors keep subscribers in _propertyChanged, the same field
            /// OnPropertyChanged reads, without taking a lock.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Take a snapshot, build the combined list and publish it only if the field
                    // still holds the snapshot. CompareExchange returns what it found, so a
                    // concurrent change makes current differ from previous and the loop retries on
                    // the newer list. Example: threads A and B both start from list L. A publishes
                    // L+a, B's exchange returns L+a instead of L, so B recombines to L+a+b.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        // Delegates are immutable, so Combine builds a new invocation list and the
                        // snapshot stays intact for the comparison. Combining with a null value
                        // returns the list unchanged.
                        var combined = (PropertyChangedEventHandler)Delegate.Combine(previous, value);
                        current = Interlocked.CompareExchange(ref _propertyChanged, combined, previous);
                    } while (current != previous);
                }
                remove
                {
                    // Same retry scheme as add, using Delegate.Remove. Removing a handler that was
                    // never added yields the same list, the exchange writes it back over itself
                    // and the loop ends after one pass. A handler added twice loses only its last
                    // occurrence per remove.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        var reduced = (PropertyChangedEventHandler)Delegate.Remove(previous, value);
                        current = Interlocked.CompareExchange(ref _propertyChanged, reduced, previous);
                    } while (current != previous);
                }
            }

            /// <summary>
            /// Reads the field once into a local, so a remove published meanwhile cannot null the
            /// reference between the check and the call. Handlers run synchronously on the calling
            /// thread, in subscription order.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var handler = _propertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// CP CDNR Summy model class
        /// </summary>
        [Table("FormGSTR2BCpCdnrSummary")]
        public partial class CpCdnrSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// Same fields as CpB2baSummy plus _noteType, mapped to a separate table. Setters
            /// follow the same compare, store, notify order.
            /// </summary>
            private int _id;
            private int _gstr2BId;
            private string _ctin;
            private string _tradeName;
            private string _supplierFilingPeriod;
            private DateTime? _supplierFilingDate;
            private string _noteType;
            private int _totalDocuments;
            private double? _totalTaxableValue;
            private double? _totalIgst;
            private double? _totalCgst;
            private double? _totalSgst;
            private double? _totalCess;

            /// <summary>
            /// Primary key. An equal assignment is ignored, so re-loading the same Id raises no
            /// event.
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
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required parent link. As an int it defaults to 0 until assigned.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return _gstr2BId; }
                set
                {
                    if (_gstr2BId == value)
                        return;

                    _gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            public string Ctin
            {
                get { return _ctin; }
                set
                {
                    // Exact ordinal match decides whether anything changed. Values differing only
                    // in letter case still notify.
                    if (string.Equals(_ctin, value, StringComparison.Ordinal))
                        return;

                    _ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            public string TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (string.Equals(_tradeName, value, StringComparison.Ordinal))
                        return;

                    _tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            public string SupplierFilingPeriod
            {
                get { return _supplierFilingPeriod; }
                set
                {
                    if (string.Equals(_supplierFilingPeriod, value, StringComparison.Ordinal))
                        return;

                    _supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            public DateTime? SupplierFilingDate
            {
                get { return _supplierFilingDate; }
                set
                {
                    // Null and a date are unequal, two nulls are equal, and two equal dates are
                    // ignored.
                    if (Nullable.Equals(_supplierFilingDate, value))
                        return;

                    _supplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }

            /// <summary>
            /// Any string, including null or empty, is accepted. No set of note types is enforced
            /// here.
            /// </summary>
            public string NoteType
            {
                get { return _noteType; }
                set
                {
                    if (string.Equals(_noteType, value, StringComparison.Ordinal))
                        return;

                    _noteType = value;
                    OnPropertyChanged("NoteType");
                }
            }

            public int TotalDocuments
            {
                get { return _totalDocuments; }
                set
                {
                    // No bounds are applied. The count is stored as given, starting from 0.
                    if (_totalDocuments == value)
                        return;

                    _totalDocuments = value;
                    OnPropertyChanged("TotalDocuments");
                }
            }

            /// <summary>
            /// Null stays distinct from 0 here as well. Setting 0 over null notifies, because
            /// Nullable.Equals sees one side without a value.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get { return _totalTaxableValue; }
                set
                {
                    if (Nullable.Equals(_totalTaxableValue, value))
                        return;

                    _totalTaxableValue = value;
                    OnPropertyChanged("TotalTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? TotalIgst
            {
                get { return _totalIgst; }
                set
                {
                    if (Nullable.Equals(_totalIgst, value))
                        return;

                    _totalIgst = value;
                    OnPropertyChanged("TotalIgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalCgst
            {
                get { return _totalCgst; }
                set
                {
                    if (Nullable.Equals(_totalCgst, value))
                        return;

                    _totalCgst = value;
                    OnPropertyChanged("TotalCgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalSgst
            {
                get { return _totalSgst; }
                set
                {
                    if (Nullable.Equals(_totalSgst, value))
                        return;

                    _totalSgst = value;
                    OnPropertyChanged("TotalSgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return _totalCess; }
                set
                {
                    if (Nullable.Equals(_totalCess, value))
                        return;

                    _totalCess = value;
                    OnPropertyChanged("TotalCess");
                }
            }

            /// <summary>
            /// Holds the invocation list for PropertyChanged and is excluded from formatter
            /// serialization.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Lock-free add. Retries until no other thread replaced the list between the
                    // read and the exchange, so concurrent subscriptions are not lost.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        var combined = (PropertyChangedEventHandler)Delegate.Combine(previous, value);
                        current = Interlocked.CompareExchange(ref _propertyChanged, combined, previous);
                    } while (current != previous);
                }
                remove
                {
                    // Lock-free remove with the same retry. An unknown handler leaves the list as
                    // it was.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        var reduced = (PropertyChangedEventHandler)Delegate.Remove(previous, value);
                        current = Interlocked.CompareExchange(ref _propertyChanged, reduced, previous);
                    } while (current != previous);
                }
            }

            /// <summary>
            /// Virtual so a derived class can hook notifications. Setters call it only after their
            /// field holds the new value.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var handler = _propertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// CP CDNRA Summy model class
        /// </summary>
        [Table("FormGSTR2BCpCdnraSummary")]
        public partial class CpCdnraSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// Field layout matches CpCdnrSummy, while [Table] maps this class to its own table.
            /// </summary>
            private int _id;
            private int _gstr2BId;
            private string _ctin;
            private string _tradeName;
            private string _supplierFilingPeriod;
            private DateTime? _supplierFilingDate;
            private string _noteType;
            private int _totalDocuments;
            private double? _totalTaxableValue;
            private double? _totalIgst;
            private double? _totalCgst;
            private double? _totalSgst;
            private double? _totalCess;

            /// <summary>
            /// Key column. Unchanged values return early without a notification.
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
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Link to the owning record. [Required] cannot reject an int, so 0 is what an unset
            /// link holds.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return _gstr2BId; }
                set
                {
                    if (_gstr2BId == value)
                        return;

                    _gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            public string Ctin
            {
                get { return _ctin; }
                set
                {
                    // Ordinal, case-sensitive equality test. Null over null is treated as no
                    // change.
                    if (string.Equals(_ctin, value, StringComparison.Ordinal))
                        return;

                    _ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            public string TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (string.Equals(_tradeName, value, StringComparison.Ordinal))
                        return;

                    _tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            public string SupplierFilingPeriod
            {
                get { return _supplierFilingPeriod; }
                set
                {
                    // The period is stored verbatim with no parsing, so formatting differences
                    // count as changes.
                    if (string.Equals(_supplierFilingPeriod, value, StringComparison.Ordinal))
                        return;

                    _supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            public DateTime? SupplierFilingDate
            {
                get { return _supplierFilingDate; }
                set
                {
                    // A null date is allowed. Switching between null and a value notifies, and two
                    // nulls do not.
                    if (Nullable.Equals(_supplierFilingDate, value))
                        return;

                    _supplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }

            public string NoteType
            {
                get { return _noteType; }
                set
                {
                    // Note type is free text here. Validation, if any, happens outside these
                    // setters.
                    if (string.Equals(_noteType, value, StringComparison.Ordinal))
                        return;

                    _noteType = value;
                    OnPropertyChanged("NoteType");
                }
            }

            public int TotalDocuments
            {
                get { return _totalDocuments; }
                set
                {
                    // Unchecked int. Any value, zero or negative, is stored.
                    if (_totalDocuments == value)
                        return;

                    _totalDocuments = value;
                    OnPropertyChanged("TotalDocuments");
                }
            }

            /// <summary>
            /// [DefaultValue(0)] describes a default for tools without assigning it, so the field
            /// starts null.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get { return _totalTaxableValue; }
                set
                {
                    if (Nullable.Equals(_totalTaxableValue, value))
                        return;

                    _totalTaxableValue = value;
                    OnPropertyChanged("TotalTaxableValue");
                }
            }

            /// <summary>
            /// Same null-versus-zero rule. Example: null to 0 raises TotalIgst, and 0 to 0 is
            /// ignored.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get { return _totalIgst; }
                set
                {
                    if (Nullable.Equals(_totalIgst, value))
                        return;

                    _totalIgst = value;
                    OnPropertyChanged("TotalIgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalCgst
            {
                get { return _totalCgst; }
                set
                {
                    if (Nullable.Equals(_totalCgst, value))
                        return;

                    _totalCgst = value;
                    OnPropertyChanged("TotalCgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalSgst
            {
                get { return _totalSgst; }
                set
                {
                    if (Nullable.Equals(_totalSgst, value))
                        return;

                    _totalSgst = value;
                    OnPropertyChanged("TotalSgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return _totalCess; }
                set
                {
                    if (Nullable.Equals(_totalCess, value))
                        return;

                    _totalCess = value;
                    OnPropertyChanged("TotalCess");
                }
            }

            /// <summary>
            /// Subscriber delegate, kept out of formatter serialization.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Compare-exchange loop. A lost race returns the winner's list, and the
                    // combine is redone on top of it.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        var combined = (PropertyChangedEventHandler)Delegate.Combine(previous, value);
                        current = Interlocked.CompareExchange(ref _propertyChanged, combined, previous);
                    } while (current != previous);
                }
                remove
                {
                    // Removal retries the same way. An absent handler makes the loop finish after
                    // one pass with the list unchanged.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        var reduced = (PropertyChangedEventHandler)Delegate.Remove(previous, value);
                        current = Interlocked.CompareExchange(ref _propertyChanged, reduced, previous);
                    } while (current != previous);
                }
            }

            /// <summary>
            /// Single read of the field guards against a concurrent unsubscribe. Nothing is raised
            /// when no handler is attached.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var handler = _propertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// CP Isd Summy model class
        /// </summary>
        [Table("FormGSTR2BCpIsdSummary")]
        public partial class CpIsdSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// Fields mirror the other summaries, but with _documentType instead of a note type and
            /// no taxable-value total; only the four tax totals are kept.
            /// </summary>
            private int _id;
            private int _gstr2BId;
            private string _ctin;
            private string _tradeName;
            private string _supplierFilingPeriod;
            private DateTime? _supplierFilingDate;
            private string _documentType;
            private int _totalDocuments;
            private double? _totalIgst;
            private double? _totalCgst;
            private double? _totalSgst;
            private double? _totalCess;

            /// <summary>
            /// Subscriber delegate for this class, excluded from formatter serialization.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            /// <summary>
            /// Primary key. Setting the current value returns before any notification.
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
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required parent link. As an int it reads 0 until set.
            /// </summary>
            [Required]
            public int Gstr2BId
            {
                get { return _gstr2BId; }
                set
                {
                    if (_gstr2BId == value)
                        return;

                    _gstr2BId = value;
                    OnPropertyChanged("Gstr2BId");
                }
            }

            public string Ctin
            {
                get { return _ctin; }
                set
                {
                    // Ordinal comparison, so case-only edits notify and null over null does not.
                    if (string.Equals(_ctin, value, StringComparison.Ordinal))
                        return;

                    _ctin = value;
                    OnPropertyChanged("Ctin");
                }
            }

            public string TradeName
            {
                get { return _tradeName; }
                set
                {
                    if (string.Equals(_tradeName, value, StringComparison.Ordinal))
                        return;

                    _tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            public string SupplierFilingPeriod
            {
                get { return _supplierFilingPeriod; }
                set
                {
                    if (string.Equals(_supplierFilingPeriod, value, StringComparison.Ordinal))
                        return;

                    _supplierFilingPeriod = value;
                    OnPropertyChanged("SupplierFilingPeriod");
                }
            }

            public DateTime? SupplierFilingDate
            {
                get { return _supplierFilingDate; }
                set
                {
                    // Nullable date comparison: null to a value and back both notify.
                    if (Nullable.Equals(_supplierFilingDate, value))
                        return;

                    _supplierFilingDate = value;
                    OnPropertyChanged("SupplierFilingDate");
                }
            }
            public string DocumentType
            {
                get { return _documentType; }
                set
                {
                    // Document type is free text with no fixed set checked here, and null is
                    // accepted.
                    if (string.Equals(_documentType, value, StringComparison.Ordinal))
                        return;

                    _documentType = value;
                    OnPropertyChanged("DocumentType");
                }
            }

            public int TotalDocuments
            {
                get { return _totalDocuments; }
                set
                {
                    // No range check. The count is stored as given.
                    if (_totalDocuments == value)
                        return;

                    _totalDocuments = value;
                    OnPropertyChanged("TotalDocuments");
                }
            }

            /// <summary>
            /// Totals start null, since [DefaultValue(0)] assigns nothing. Null to 0 counts as a
            /// change.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get { return _totalIgst; }
                set
                {
                    if (Nullable.Equals(_totalIgst, value))
                        return;

                    _totalIgst = value;
                    OnPropertyChanged("TotalIgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalCgst
            {
                get { return _totalCgst; }
                set
                {
                    if (Nullable.Equals(_totalCgst, value))
                        return;

                    _totalCgst = value;
                    OnPropertyChanged("TotalCgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalSgst
            {
                get { return _totalSgst; }
                set
                {
                    // Equal values, including two nulls, return before the write.
                    if (Nullable.Equals(_totalSgst, value))
                        return;

                    _totalSgst = value;
                    OnPropertyChanged("TotalSgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalCess
            {
                get { return _totalCess; }
                set
                {
                    // The field is written before OnPropertyChanged, so listeners read the updated
                    // total.
                    if (Nullable.Equals(_totalCess, value))
                        return;

                    _totalCess = value;
                    OnPropertyChanged("TotalCess");
                }
            }
        }
        #endregion
    }

}
