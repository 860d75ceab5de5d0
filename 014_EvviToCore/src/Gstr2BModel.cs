/*
 * Defines change-notifying row types nested in Gstr2B that hold rejected-summary totals. Four of
 * the types carry Table attributes that name database tables. Each property keeps its value in a
 * backing field, and its setter compares the incoming value with the stored one. Only when they
 * differ does the setter store the value and then call OnPropertyChanged with the property's name,
 * so listeners hear of real changes and see the new value when called. Each OnPropertyChanged
 * defined here copies the subscriber delegate to a local before testing it for null, and the
 * subscriber storage is marked NonSerialized.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {
        public partial class CpB2baRejSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// Holds the subscriber delegate behind the custom PropertyChanged accessors below.
            /// NonSerialized keeps attached handlers, and the objects they point to, out of the
            /// output of any serializer that honours the attribute.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// DefaultValue only describes the value to designers and serializers; it does not set
            /// the stored total, so an unset TotalCess reads as whatever totalCess holds.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalCess
            {
                get
                {
                    // Returns the stored value as is, with no substitution of 0 for null.
                    return totalCess;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal, and null against 0 as different,
                    // so assigning null over a stored 0 raises TotalCess. Two NaN values compare
                    // equal through double.Equals, so assigning NaN again raises nothing.
                    if (!Nullable.Equals(totalCess, value))
                    {
                        // Storing before notifying lets a handler that reads TotalCess inside its
                        // callback see the new value rather than the old one.
                        totalCess = value;
                        OnPropertyChanged("TotalCess");
                    }
                }
            }

            /// <summary>
            /// Subscribers are kept in _propertyChanged instead of a compiler-made field. OnPropertyChanged
            /// below must read that same delegate, or handlers would never run.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Delegates are immutable, so += and -= build new combined instances. A copy
                // already taken by OnPropertyChanged keeps the list it had, even if a handler is
                // added or removed during notification.
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }

            /// <summary>
            /// Every setter in this class ends here, so a subclass override changes what every
            /// notification does. Callers outside the class can also raise a change for any name.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // With the local copy, a handler removed on another thread after the null test
                // cannot turn the call into a call on null.
                PropertyChangedEventHandler handler = _propertyChanged;
                if (handler != null)
                {
                    // The name string reaches handlers unchanged; a null or empty name is passed
                    // through as is.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Maps the type to the named table for object-relational mappers that read the
        /// DataAnnotations Schema attributes.
        /// </summary>
        [Table("FormGSTR2BCpCdnrRejectedSummary")]
        public class CpCdnrRejSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// Each value lives in its own field so the setter can compare old and new before
            /// raising a notification.
            /// </summary>
            int _Id;
            /// <summary>
            /// Key marks Id as the primary key for tools that read data annotations.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _Id; }
                set
                {
                    // Plain int comparison: assigning the same Id twice raises only once.
                    if (_Id != value)
                    {
                        _Id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            /// <summary>
            /// A plain int, so a new instance reads 0 until a value is assigned.
            /// </summary>
            int _Gstr2BId;
            [Required]
            public int Gstr2BId
            {
                get { return _Gstr2BId; }
                set
                {
                    if (_Gstr2BId != value)
                    {
                        _Gstr2BId = value;
                        OnPropertyChanged("Gstr2BId");
                    }
                }
            }

            string _Ctin;
            public string Ctin
            {
                get { return _Ctin; }
                set
                {
                    // The ordinal comparison works on code units, with no culture or case folding.
                    // Changing only letter case still raises, a null and an empty string count as
                    // different values, and leading or trailing spaces make a distinct value.
                    if (!string.Equals(_Ctin, value, StringComparison.Ordinal))
                    {
                        _Ctin = value;
                        OnPropertyChanged("Ctin");
                    }
                }
            }

            string _TradeName;
            public string TradeName
            {
                get { return _TradeName; }
                set
                {
                    if (!string.Equals(_TradeName, value, StringComparison.Ordinal))
                    {
                        _TradeName = value;
                        OnPropertyChanged("TradeName");
                    }
                }
            }

            string _SupplierFilingPeriod;
            public string SupplierFilingPeriod
            {
                get { return _SupplierFilingPeriod; }
                set
                {
                    // The period is held as free text, with no parsing or validation. Any string,
                    // including null, is stored and raised.
                    if (!string.Equals(_SupplierFilingPeriod, value, StringComparison.Ordinal))
                    {
                        _SupplierFilingPeriod = value;
                        OnPropertyChanged("SupplierFilingPeriod");
                    }
                }
            }

            DateTime? _SupplierFilingDate;
            public DateTime? SupplierFilingDate
            {
                get { return _SupplierFilingDate; }
                set
                {
                    // Lifted != on DateTime? treats two nulls as equal and a null against a date
                    // as different. Two dates are compared by ticks only, so a Utc value and a
                    // Local value with equal ticks raise nothing.
                    if (_SupplierFilingDate != value)
                    {
                        _SupplierFilingDate = value;
                        OnPropertyChanged("SupplierFilingDate");
                    }
                }
            }

            string _NoteType;
            public string NoteType
            {
                get { return _NoteType; }
                set
                {
                    if (!string.Equals(_NoteType, value, StringComparison.Ordinal))
                    {
                        _NoteType = value;
                        OnPropertyChanged("NoteType");
                    }
                }
            }

            int _TotalDocuments;
            public int TotalDocuments
            {
                get { return _TotalDocuments; }
                set
                {
                    // A count with no range check: negative values are stored and raised like any
                    // other. Nothing in this class ties it to the totals below.
                    if (_TotalDocuments != value)
                    {
                        _TotalDocuments = value;
                        OnPropertyChanged("TotalDocuments");
                    }
                }
            }

            /// <summary>
            /// Nullable, so a missing total (null) stays distinct from a total of zero.
            /// </summary>
            double? _TotalTaxableValue;
            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get
                {
                    return _TotalTaxableValue;
                }
                set
                {
                    // Double comparison is exact: assigning 0.1 + 0.2 over a stored 0.3 raises,
                    // because the sum is 0.30000000000000004.
                    if (!Nullable.Equals(_TotalTaxableValue, value))
                    {
                        _TotalTaxableValue = value;
                        OnPropertyChanged("TotalTaxableValue");
                    }
                }
            }

            double? _TotalIgst;
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get
                {
                    return _TotalIgst;
                }
                set
                {
                    // Each tax total follows the same compare, store, notify order. The name
                    // literal is not checked against the property, so renaming a property also
                    // requires renaming the string passed here.
                    if (!Nullable.Equals(_TotalIgst, value))
                    {
                        _TotalIgst = value;
                        OnPropertyChanged("TotalIgst");
                    }
                }
            }

            double? _TotalCgst;
            [DefaultValue(0)]
            public double? TotalCgst
            {
                get
                {
                    return _TotalCgst;
                }
                set
                {
                    // Setting null over a value raises, so listeners see the total cleared.
                    if (!Nullable.Equals(_TotalCgst, value))
                    {
                        _TotalCgst = value;
                        OnPropertyChanged("TotalCgst");
                    }
                }
            }

            double? _TotalSgst;
            [DefaultValue(0)]
            public double? TotalSgst
            {
                get
                {
                    return _TotalSgst;
                }
                set
                {
                    if (!Nullable.Equals(_TotalSgst, value))
                    {
                        _TotalSgst = value;
                        OnPropertyChanged("TotalSgst");
                    }
                }
            }

            double? _TotalCess;
            [DefaultValue(0)]
            public double? TotalCess
            {
                get
                {
                    return _TotalCess;
                }
                set
                {
                    if (!Nullable.Equals(_TotalCess, value))
                    {
                        _TotalCess = value;
                        OnPropertyChanged("TotalCess");
                    }
                }
            }

            /// <summary>
            /// The field: target puts NonSerialized on the compiler-generated delegate field behind
            /// this field-like event. The attribute can only apply to fields.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Called by every setter in this class, after its backing field has been updated.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    // Handlers run synchronously, on the thread that called the setter, in
                    // subscription order. An exception from one handler skips the remaining
                    // handlers and propagates out of the setter that made the change.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Same columns and notification behaviour as CpCdnrRejSummy, but mapped to its own table.
        /// </summary>
        [Table("FormGSTR2BCpCdnraRejectedSummary")]
        public class CpCdnraRejSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// Fields default to 0 for ints and null for strings, dates and totals until each
            /// property is first set.
            /// </summary>
            int _Id;
            [Key]
            public int Id
            {
                get { return _Id; }
                set
                {
                    if (_Id != value)
                    {
                        _Id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            int _Gstr2BId;
            [Required]
            public int Gstr2BId
            {
                get { return _Gstr2BId; }
                set
                {
                    if (_Gstr2BId != value)
                    {
                        _Gstr2BId = value;
                        OnPropertyChanged("Gstr2BId");
                    }
                }
            }

            string _Ctin;
            public string Ctin
            {
                get { return _Ctin; }
                set
                {
                    // Ctin is stored exactly as given, with no trimming or normalisation.
                    if (!string.Equals(_Ctin, value, StringComparison.Ordinal))
                    {
                        _Ctin = value;
                        OnPropertyChanged("Ctin");
                    }
                }
            }

            string _TradeName;
            public string TradeName
            {
                get { return _TradeName; }
                set
                {
                    if (!string.Equals(_TradeName, value, StringComparison.Ordinal))
                    {
                        _TradeName = value;
                        OnPropertyChanged("TradeName");
                    }
                }
            }

            string _SupplierFilingPeriod;
            public string SupplierFilingPeriod
            {
                get { return _SupplierFilingPeriod; }
                set
                {
                    if (!string.Equals(_SupplierFilingPeriod, value, StringComparison.Ordinal))
                    {
                        _SupplierFilingPeriod = value;
                        OnPropertyChanged("SupplierFilingPeriod");
                    }
                }
            }

            DateTime? _SupplierFilingDate;
            public DateTime? SupplierFilingDate
            {
                get { return _SupplierFilingDate; }
                set
                {
                    // Assigning null over a stored date raises SupplierFilingDate; assigning null
                    // over null does not.
                    if (_SupplierFilingDate != value)
                    {
                        _SupplierFilingDate = value;
                        OnPropertyChanged("SupplierFilingDate");
                    }
                }
            }

            string _NoteType;
            public string NoteType
            {
                get { return _NoteType; }
                set
                {
                    if (!string.Equals(_NoteType, value, StringComparison.Ordinal))
                    {
                        _NoteType = value;
                        OnPropertyChanged("NoteType");
                    }
                }
            }

            int _TotalDocuments;
            public int TotalDocuments
            {
                get { return _TotalDocuments; }
                set
                {
                    // Assigning the current count again leaves the field unchanged and raises
                    // nothing.
                    if (_TotalDocuments != value)
                    {
                        _TotalDocuments = value;
                        OnPropertyChanged("TotalDocuments");
                    }
                }
            }

            double? _TotalTaxableValue;
            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get
                {
                    return _TotalTaxableValue;
                }
                set
                {
                    // A null assignment over a stored amount raises, so listeners see the total
                    // cleared; assigning null again raises nothing.
                    if (!Nullable.Equals(_TotalTaxableValue, value))
                    {
                        _TotalTaxableValue = value;
                        OnPropertyChanged("TotalTaxableValue");
                    }
                }
            }

            double? _TotalIgst;
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get
                {
                    return _TotalIgst;
                }
                set
                {
                    if (!Nullable.Equals(_TotalIgst, value))
                    {
                        _TotalIgst = value;
                        OnPropertyChanged("TotalIgst");
                    }
                }
            }

            double? _TotalCgst;
            [DefaultValue(0)]
            public double? TotalCgst
            {
                get
                {
                    return _TotalCgst;
                }
                set
                {
                    // Compare, store, then notify: a handler reading TotalCgst during the callback
                    // sees the stored value.
                    if (!Nullable.Equals(_TotalCgst, value))
                    {
                        _TotalCgst = value;
                        OnPropertyChanged("TotalCgst");
                    }
                }
            }

            double? _TotalSgst;
            [DefaultValue(0)]
            public double? TotalSgst
            {
                get
                {
                    return _TotalSgst;
                }
                set
                {
                    if (!Nullable.Equals(_TotalSgst, value))
                    {
                        _TotalSgst = value;
                        OnPropertyChanged("TotalSgst");
                    }
                }
            }

            double? _TotalCess;
            [DefaultValue(0)]
            public double? TotalCess
            {
                get
                {
                    return _TotalCess;
                }
                set
                {
                    if (!Nullable.Equals(_TotalCess, value))
                    {
                        _TotalCess = value;
                        OnPropertyChanged("TotalCess");
                    }
                }
            }

            /// <summary>
            /// As in the other row types, the delegate behind this field-like event is excluded
            /// from serialization.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                // The local copy guards against a handler being removed between the null test and
                // the call.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Differs from the CDNR row types: there is no TotalTaxableValue, and DocumentType stands
        /// in place of NoteType. The setters keep the same compare, store, notify order.
        /// </summary>
        [Table("FormGSTR2BCpIsdRejectedSummary")]
        public class CpIsdRejSummy : INotifyPropertyChanged
        {
            int _Id;
            [Key]
            public int Id
            {
                get { return _Id; }
                set
                {
                    if (_Id != value)
                    {
                        _Id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            /// <summary>
            /// Holds an integer marked Required; as an int it reads 0 until set.
            /// </summary>
            int _Gstr2BId;
            [Required]
            public int Gstr2BId
            {
                get { return _Gstr2BId; }
                set
                {
                    if (_Gstr2BId != value)
                    {
                        _Gstr2BId = value;
                        OnPropertyChanged("Gstr2BId");
                    }
                }
            }

            string _Ctin;
            public string Ctin
            {
                get { return _Ctin; }
                set
                {
                    if (!string.Equals(_Ctin, value, StringComparison.Ordinal))
                    {
                        _Ctin = value;
                        OnPropertyChanged("Ctin");
                    }
                }
            }

            string _TradeName;
            public string TradeName
            {
                get { return _TradeName; }
                set
                {
                    if (!string.Equals(_TradeName, value, StringComparison.Ordinal))
                    {
                        _TradeName = value;
                        OnPropertyChanged("TradeName");
                    }
                }
            }

            string _SupplierFilingPeriod;
            public string SupplierFilingPeriod
            {
                get { return _SupplierFilingPeriod; }
                set
                {
                    if (!string.Equals(_SupplierFilingPeriod, value, StringComparison.Ordinal))
                    {
                        _SupplierFilingPeriod = value;
                        OnPropertyChanged("SupplierFilingPeriod");
                    }
                }
            }

            DateTime? _SupplierFilingDate;
            public DateTime? SupplierFilingDate
            {
                get { return _SupplierFilingDate; }
                set
                {
                    if (_SupplierFilingDate != value)
                    {
                        _SupplierFilingDate = value;
                        OnPropertyChanged("SupplierFilingDate");
                    }
                }
            }

            /// <summary>
            /// DocumentType is free text compared ordinally; no set of allowed values is enforced
            /// here.
            /// </summary>
            string _DocumentType;
            public string DocumentType
            {
                get { return _DocumentType; }
                set
                {
                    if (!string.Equals(_DocumentType, value, StringComparison.Ordinal))
                    {
                        _DocumentType = value;
                        OnPropertyChanged("DocumentType");
                    }
                }
            }

            int _TotalDocuments;
            public int TotalDocuments
            {
                get { return _TotalDocuments; }
                set
                {
                    // No range check, so any int, including a negative one, is stored.
                    if (_TotalDocuments != value)
                    {
                        _TotalDocuments = value;
                        OnPropertyChanged("TotalDocuments");
                    }
                }
            }

            /// <summary>
            /// For this type, only IGST, CGST, SGST and cess totals are kept, with no taxable
            /// value.
            /// </summary>
            double? _TotalIgst;
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get
                {
                    return _TotalIgst;
                }
                set
                {
                    // Nullable.Equals makes null against 0 a change, so clearing a zero total
                    // raises TotalIgst.
                    if (!Nullable.Equals(_TotalIgst, value))
                    {
                        _TotalIgst = value;
                        OnPropertyChanged("TotalIgst");
                    }
                }
            }

            double? _TotalCgst;
            [DefaultValue(0)]
            public double? TotalCgst
            {
                get
                {
                    return _TotalCgst;
                }
                set
                {
                    if (!Nullable.Equals(_TotalCgst, value))
                    {
                        _TotalCgst = value;
                        OnPropertyChanged("TotalCgst");
                    }
                }
            }

            double? _TotalSgst;
            [DefaultValue(0)]
            public double? TotalSgst
            {
                get
                {
                    return _TotalSgst;
                }
                set
                {
                    if (!Nullable.Equals(_TotalSgst, value))
                    {
                        _TotalSgst = value;
                        OnPropertyChanged("TotalSgst");
                    }
                }
            }

            double? _TotalCess;
            [DefaultValue(0)]
            public double? TotalCess
            {
                get
                {
                    return _TotalCess;
                }
                set
                {
                    if (!Nullable.Equals(_TotalCess, value))
                    {
                        _TotalCess = value;
                        OnPropertyChanged("TotalCess");
                    }
                }
            }

            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copy the delegate first so the null test and the call see the same subscriber
                // list.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    // The sender passed is this instance, so one handler can tell apart the rows
                    // it is subscribed to.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        [Table("FormGSTR2BCpIsdaRejectedSummary")]
        public partial class CpIsdaRejSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// Id through TotalCgst mirror the fields and setters of CpIsdRejSummy. As the class is
            /// partial, its members may be split across several declarations.
            /// </summary>
            int _Id;
            [Key]
            public int Id
            {
                get { return _Id; }
                set
                {
                    if (_Id != value)
                    {
                        _Id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            int _Gstr2BId;
            [Required]
            public int Gstr2BId
            {
                get { return _Gstr2BId; }
                set
                {
                    // Int comparison: reassigning the same value raises nothing.
                    if (_Gstr2BId != value)
                    {
                        _Gstr2BId = value;
                        OnPropertyChanged("Gstr2BId");
                    }
                }
            }

            string _Ctin;
            public string Ctin
            {
                get { return _Ctin; }
                set
                {
                    // Ordinal comparison: a change in letter case alone still counts as a change
                    // and raises Ctin.
                    if (!string.Equals(_Ctin, value, StringComparison.Ordinal))
                    {
                        _Ctin = value;
                        OnPropertyChanged("Ctin");
                    }
                }
            }

            string _TradeName;
            public string TradeName
            {
                get { return _TradeName; }
                set
                {
                    if (!string.Equals(_TradeName, value, StringComparison.Ordinal))
                    {
                        _TradeName = value;
                        OnPropertyChanged("TradeName");
                    }
                }
            }

            string _SupplierFilingPeriod;
            public string SupplierFilingPeriod
            {
                get { return _SupplierFilingPeriod; }
                set
                {
                    // Free text stored unparsed; null and an empty string are different values.
                    if (!string.Equals(_SupplierFilingPeriod, value, StringComparison.Ordinal))
                    {
                        _SupplierFilingPeriod = value;
                        OnPropertyChanged("SupplierFilingPeriod");
                    }
                }
            }

            DateTime? _SupplierFilingDate;
            public DateTime? SupplierFilingDate
            {
                get { return _SupplierFilingDate; }
                set
                {
                    // Date values are compared by ticks only, ignoring Kind.
                    if (_SupplierFilingDate != value)
                    {
                        _SupplierFilingDate = value;
                        OnPropertyChanged("SupplierFilingDate");
                    }
                }
            }

            string _DocumentType;
            public string DocumentType
            {
                get { return _DocumentType; }
                set
                {
                    // A null or changed DocumentType raises; repeating the same text does not.
                    if (!string.Equals(_DocumentType, value, StringComparison.Ordinal))
                    {
                        _DocumentType = value;
                        OnPropertyChanged("DocumentType");
                    }
                }
            }

            int _TotalDocuments;
            public int TotalDocuments
            {
                get { return _TotalDocuments; }
                set
                {
                    // Counts are stored as given, with no range check.
                    if (_TotalDocuments != value)
                    {
                        _TotalDocuments = value;
                        OnPropertyChanged("TotalDocuments");
                    }
                }
            }

            double? _TotalIgst;
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get
                {
                    return _TotalIgst;
                }
                set
                {
                    // A total of 0 and a total of null differ, so switching between them raises
                    // TotalIgst.
                    if (!Nullable.Equals(_TotalIgst, value))
                    {
                        _TotalIgst = value;
                        OnPropertyChanged("TotalIgst");
                    }
                }
            }

            double? _TotalCgst;
            [DefaultValue(0)]
            public double? TotalCgst
            {
                get
                {
                    return _TotalCgst;
                }
                set
                {
                    // The name literal must be kept in step with the property name by hand.
                    if (!Nullable.Equals(_TotalCgst, value))
                    {
                        _TotalCgst = value;
                        OnPropertyChanged("TotalCgst");
                    }
                }
            }

            /// <summary>
            /// Nullable backing value; null stays distinct from 0.
            /// </summary>
            double? _TotalSgst;

            /// <summary>
            /// Nullable backing value for a cess total; null means no value is held.
            /// </summary>
            double? _TotalCess;

            /// <summary>
            /// An ordinary field takes NonSerialized directly, unlike the field-like events above,
            /// which need the field: target.
            /// </summary>
            [NonSerialized]
            PropertyChangedEventHandler _PropertyChanged;
        }
    }
}
