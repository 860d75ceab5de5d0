/*
 * Defines a four-level tree of table-mapped records whose properties announce their own changes. A
 * Gstr4Return owns Gstr4Summary items. Each Gstr4Summary owns SectionSummary, TaxPayableSummary
 * and TaxPaidEntrieSummary items, and each SectionSummary owns CounterPartySummary and
 * PlaceOfSupplySummary items. A child points back at its parent through an integer id (Gstr4RetId,
 * ResponseId or SummaryId), and nothing in these classes fills that id when an item is added to a
 * collection. Every setter compares the new value with the stored one and returns early when they
 * are equal; otherwise it stores the value and calls its own class's OnPropertyChanged with a
 * literal property name.
 */
namespace EvviTo.Core
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    #endregion
    #region  Gstr4Return
    /// <summary>
    /// Root of the tree, stored in the FormGstr4Return table. The class has no constructor, so
    /// Gstr4RetId and ClientId start at 0 and FilingPeriod and SummaryAsOnDate start at null.
    /// Gstr4Summaries also stays null until a caller assigns a collection, so code that adds
    /// summaries must create that collection first.
    /// </summary>
    [Table("FormGstr4Return") ]
    public class Gstr4Return : INotifyPropertyChanged
    {
        #region

        /// <summary>
        /// Backing field for the Key property. A child Gstr4Summary carries this value in its own
        /// Gstr4RetId, which is the property named by the ForeignKey attribute on Gstr4Summaries
        /// below.
        /// </summary>
        private int _gstr4RetId;
        [Key()]
        public int Gstr4RetId
        {
            get { return _gstr4RetId; }
            set
            {
                // Integer comparison. If the field already holds 5, assigning 5 returns here and
                // raises no event. Assigning 6 stores it and then notifies, so listeners hear only
                // real changes.
                if (_gstr4RetId == value)
                {
                    return;
                }
                // The field is written before OnPropertyChanged runs, so a handler that reads
                // Gstr4RetId already sees the new value. If a handler throws, the new value stays
                // stored and the exception reaches whoever called the setter.
                _gstr4RetId = value;
                OnPropertyChanged("Gstr4RetId");
            }
        }
        #endregion
        #region

        /// <summary>
        /// A plain int with no attribute. Like every int field in this file it starts at 0, and an
        /// assigned 0 cannot be told apart from a value that was never set.
        /// </summary>
        private int _clientId;
        public int ClientId
        {
            get { return _clientId; }
            set
            {
                if (_clientId == value)
                {
                    return;
                }
                _clientId = value;
                OnPropertyChanged("ClientId");
            }
        }
        #endregion
        #region

        private string _filingPeriod;
        /// <summary>
        /// Free text: no format is checked, so any string, including null or empty, is accepted and
        /// stored.
        /// </summary>
        public string FilingPeriod
        {
            get { return _filingPeriod; }
            set
            {
                // Ordinal comparison checks character codes exactly. Changing "abc" to "ABC"
                // raises an event, assigning null over null does not, and replacing null with an
                // empty string counts as a change and raises one.
                if (String.Equals(_filingPeriod, value, StringComparison.Ordinal))
                {
                    return;
                }
                _filingPeriod = value;
                OnPropertyChanged("FilingPeriod");
            }
        }
        #endregion
        #region

        /// <summary>
        /// Nullable date; it starts null because nothing assigns it at construction.
        /// </summary>
        private DateTime? _summaryAsOnDate;
        public DateTime? SummaryAsOnDate
        {
            get { return _summaryAsOnDate; }
            set
            {
                // Nullable.Equals treats two nulls as equal, and null versus any date as
                // different. When both sides have values it uses DateTime equality, which compares
                // ticks only. So replacing a local-kind date with a UTC-kind date that has the
                // same tick count returns early, and the stored Kind is kept.
                if (Nullable.Equals(_summaryAsOnDate, value))
                {
                    return;
                }
                _summaryAsOnDate = value;
                OnPropertyChanged("SummaryAsOnDate");
            }
        }
        #endregion
        #region

        /// <summary>
        /// Navigation collection of child summaries. The ForeignKey attribute names Gstr4RetId, a
        /// property that exists on Gstr4Summary, as the link back to this row. The property is
        /// virtual, so a derived type can override its accessors; such an override would not pass
        /// through this change check.
        /// </summary>
        private ObservableCollection<Gstr4Summary> _gstr4Summaries;
        [ForeignKey("Gstr4RetId")]
        public virtual ObservableCollection<Gstr4Summary> Gstr4Summaries
        {
            get
            {
                return _gstr4Summaries;
            }

            set
            {
                // For two ObservableCollection instances, object.Equals falls back to reference
                // identity. Re-assigning the same instance returns early, while a new collection
                // holding identical items still raises an event. Adding or removing items inside
                // the current collection never goes through this setter and raises no
                // PropertyChanged here; only the collection's own CollectionChanged reports it.
                if (object.Equals(_gstr4Summaries, value))
                {
                    return;
                }
                _gstr4Summaries = value;
                OnPropertyChanged("Gstr4Summaries");
            }
        }
        #endregion
        #region

        /// <summary>
        /// NonSerialized keeps the subscriber list out of any serializer that honours the
        /// attribute, so a serialized copy of the record carries its data but not its listeners.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Custom accessors replace the compiler-generated event body. Subscribing and
        /// unsubscribing therefore publish a new delegate list through an atomic compare-and-swap
        /// on _propertyChanged, so concurrent callers do not overwrite each other.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler p;
                // n holds the last list seen. Each pass copies it into p and builds the new list
                // from that snapshot, because delegates are immutable and Combine returns a fresh
                // instance rather than changing p.
                PropertyChangedEventHandler n = _propertyChanged;
                do
                {
                    p = n;
                    // Combine(null, h) yields h, so the first subscriber becomes the whole list.
                    // Subscribing the same handler twice puts it in the list twice, and it is then
                    // called twice for every change.
                    PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Combine(p, value);
                    // CompareExchange writes q only if _propertyChanged still equals p, and it
                    // returns whatever it found. If another thread swapped in a different list in
                    // the meantime, n differs from p and the loop retries on the newer list, so no
                    // concurrent subscription is lost.
                    n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                }
                while (n != p);
            }

            remove
            {
                PropertyChangedEventHandler p;
                PropertyChangedEventHandler n = _propertyChanged;
                do
                {
                    p = n;
                    // Remove drops the last occurrence of value from the list. Removing the only
                    // handler gives null. Removing a handler that was never added returns p
                    // unchanged, so the exchange succeeds as a no-op and the loop ends after one
                    // pass.
                    PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Remove(p, value);
                    // Same publish-or-retry step as in add: a removal that races with another
                    // change is redone against the list that won.
                    n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                }
                while (n != p);
            }
        }

        #endregion

        #region OnPropertyChanged
        /// <summary>
        /// Public and virtual, so a derived class can intercept every notification. Any caller can
        /// also raise an event for an arbitrary name, including a name that matches no property.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The field is copied to a local before the null check. A concurrent unsubscribe that
            // sets _propertyChanged to null therefore cannot make the call below hit null. A
            // handler removed after the copy may still receive this one event.
            PropertyChangedEventHandler h = _propertyChanged;
            if (h != null)
            {
                // Handlers run synchronously on the setter's thread, in subscription order, and
                // each change gets a new PropertyChangedEventArgs. The name passed is the literal
                // from the setter, so if a property is renamed without updating its literal,
                // listeners keep hearing the old name.
                h(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Gstr4Return Summary
        /// <summary>
        /// Second level, stored in FormGstr4ReturnSummary. It is declared inside Gstr4Return, so
        /// outside code refers to it as Gstr4Return.Gstr4Summary. It owns three child collections,
        /// all null until assigned. It keeps its own listener list, so a change here is not
        /// reported through the parent's PropertyChanged.
        /// </summary>
        [Table("FormGstr4ReturnSummary") ]
        public class Gstr4Summary : INotifyPropertyChanged
        {
            #region
            /// <summary>
            /// ResponseId is this row's key. SectionSummary, TaxPayableSummary and
            /// TaxPaidEntrieSummary each declare a Required property with the same name.
            /// </summary>
            private int _responseId;
            [Key]
            public int ResponseId
            {
                get { return _responseId; }
                set
                {
                    if (_responseId == value)
                    {
                        return;
                    }
                    _responseId = value;
                    OnPropertyChanged("ResponseId");
                }
            }
            #endregion
            #region
            private int _gstr4RetId;
            /// <summary>
            /// Validation that checks Required fails only on null, and an int is never null. A
            /// Gstr4RetId left at 0 still passes, so the code that builds the tree must set the
            /// parent id itself.
            /// </summary>
            [Required]
            public int Gstr4RetId
            {
                get { return _gstr4RetId; }
                set
                {
                    // Same integer rule as the parent's key: an equal value returns with no event.
                    if (_gstr4RetId == value)
                    {
                        return;
                    }
                    _gstr4RetId = value;
                    OnPropertyChanged("Gstr4RetId");
                }
            }
            #endregion
            #region

            /// <summary>
            /// Stored exactly as given. No length or pattern is checked, so the ordinal comparison
            /// in the setter is the only processing this value gets.
            /// </summary>
            private String _gstin;
            public String GSTIN
            {
                get { return _gstin; }
                set
                {
                    if (String.Equals(_gstin, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _gstin = value;
                    OnPropertyChanged("GSTIN");
                }
            }
            #endregion
            #region

            /// <summary>
            /// Independent of the parent's FilingPeriod. Nothing copies one into the other, so the
            /// two can hold different strings.
            /// </summary>
            private String _returnPeriod;
            public String ReturnPeriod
            {
                get { return _returnPeriod; }
                set
                {
                    // Values that differ only in letter case count as different, so each such
                    // assignment raises ReturnPeriod.
                    if (String.Equals(_returnPeriod, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _returnPeriod = value;
                    OnPropertyChanged("ReturnPeriod");
                }
            }
            #endregion
            #region

            /// <summary>
            /// An unconstrained string; null and empty are both accepted and are treated as
            /// different values.
            /// </summary>
            private String _summaryType;
            public String SummaryType
            {
                get { return _summaryType; }
                set
                {
                    if (String.Equals(_summaryType, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _summaryType = value;
                    OnPropertyChanged("SummaryType");
                }
            }
            #endregion
            #region

            /// <summary>
            /// Only stored and compared. Nothing in this class computes it or checks it against the
            /// child rows, so editing a SectionSummary leaves this value as it was.
            /// </summary>
            private String _checkSum;
            public String CheckSum
            {
                get { return _checkSum; }
                set
                {
                    if (String.Equals(_checkSum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }
            #endregion
            #region

            private ObservableCollection<SectionSummary> _sectionSummaries;
            /// <summary>
            /// The ForeignKey attribute names ResponseId, the Required property on SectionSummary,
            /// as the link back to this row's ResponseId key.
            /// </summary>
            [ForeignKey("ResponseId") ]
            public virtual ObservableCollection<SectionSummary> SectionSummaries
            {
                get
                {
                    return _sectionSummaries;
                }

                set
                {
                    // Reference comparison again: a new ObservableCollection with the same
                    // sections raises SectionSummaries, while re-assigning the current instance
                    // does not.
                    if (object.Equals(_sectionSummaries, value))
                    {
                        return;
                    }
                    _sectionSummaries = value;
                    OnPropertyChanged("SectionSummaries");
                }
            }
            #endregion

            #region

            /// <summary>
            /// Unlike SectionSummaries, this collection and TaxPaidSummaryDetails below carry no
            /// ForeignKey attribute, although both child types declare a Required ResponseId. Like
            /// the other collections it starts null and reports only a whole-collection
            /// replacement.
            /// </summary>
            private ObservableCollection<TaxPayableSummary> _taxPayableSummaryDetails;
            public virtual ObservableCollection<TaxPayableSummary> TaxPayableSummaryDetails
            {
                get
                {
                    return _taxPayableSummaryDetails;
                }

                set
                {
                    // Assigning null when the field is already null returns early, because
                    // object.Equals(null, null) is true.
                    if (object.Equals(_taxPayableSummaryDetails, value))
                    {
                        return;
                    }
                    _taxPayableSummaryDetails = value;
                    OnPropertyChanged("TaxPayableSummaryDetails");
                }
            }
            #endregion
            #region

            private ObservableCollection<TaxPaidEntrieSummary> _taxPaidSummaryDetails;
            /// <summary>
            /// Holds TaxPaidEntrieSummary rows. Replacing this collection does not touch
            /// TaxPayableSummaryDetails, and neither collection's contents are checked against the
            /// other.
            /// </summary>
            public virtual ObservableCollection<TaxPaidEntrieSummary> TaxPaidSummaryDetails
            {
                get
                {
                    return _taxPaidSummaryDetails;
                }

                set
                {
                    if (object.Equals(_taxPaidSummaryDetails, value))
                    {
                        return;
                    }
                    // The field is updated before listeners are told, as in every setter in this
                    // file.
                    _taxPaidSummaryDetails = value;
                    OnPropertyChanged("TaxPaidSummaryDetails");
                }
            }
            #endregion

            #region
            /// <summary>
            /// This is a separate listener list from the one in Gstr4Return. A nested class has no
            /// implicit reference to an outer instance, so subscribers must attach to each object
            /// whose changes they want.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    PropertyChangedEventHandler p;
                    PropertyChangedEventHandler n = _propertyChanged;
                    do
                    {
                        p = n;
                        PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Combine(p, value);
                        // Same compare-and-swap as in the outer class: the combined list is
                        // published only if no other thread changed the field since it was read;
                        // otherwise the loop repeats with the newer list.
                        n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                    }
                    while (n != p);
                }

                remove
                {
                    PropertyChangedEventHandler p;
                    PropertyChangedEventHandler n = _propertyChanged;
                    do
                    {
                        p = n;
                        PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Remove(p, value);
                        // Unsubscribing a handler that is not attached leaves the list as it was,
                        // and the loop ends after one pass.
                        n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                    }
                    while (n != p);
                }
            }

            #endregion

            #region OnPropertyChanged
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The local copy guards against the field becoming null between the check and the
                // call, when another thread removes the last handler.
                PropertyChangedEventHandler h = _propertyChanged;
                if (h != null)
                {
                    // The sender is this Gstr4Summary, which lets one handler shared across many
                    // summaries tell which one changed.
                    h(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion
            #region Gstr4Return Section Summary
            /// <summary>
            /// Third level, stored in FormGstr4ReturnSectionSummary. Its Total fields are values
            /// assigned by callers. None of them is summed from CounterPartySummaries or
            /// PosSummaries, so the code that fills them must keep totals and child rows consistent
            /// if it needs them to agree.
            /// </summary>
            [Table("FormGstr4ReturnSectionSummary") ]
            public class SectionSummary : INotifyPropertyChanged
            {
                #region
                /// <summary>
                /// Both this row's key and the value that CounterPartySummary's SummaryId refers to
                /// through the ForeignKey on CounterPartySummaries.
                /// </summary>
                private int _summaryId;
                [Key]
                public int SummaryId
                {
                    get { return _summaryId; }
                    set
                    {
                        if (_summaryId == value)
                        {
                            return;
                        }
                        _summaryId = value;
                        OnPropertyChanged("SummaryId");
                    }
                }
                #endregion
                #region
                private int _responseId;
                /// <summary>
                /// This is the property named by the parent's ForeignKey attribute. As an int it
                /// satisfies Required even at 0.
                /// </summary>
                [Required]
                public int ResponseId
                {
                    get { return _responseId; }
                    set
                    {
                        if (_responseId == value)
                        {
                            return;
                        }
                        _responseId = value;
                        OnPropertyChanged("ResponseId");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Compared ordinally, so a trailing space makes "A " and "A" distinct values, and
                /// switching between them raises an event each time.
                /// </summary>
                private String _sectionName;
                public String SectionName
                {
                    get { return _sectionName; }
                    set
                    {
                        if (String.Equals(_sectionName, value, StringComparison.Ordinal))
                        {
                            return;
                        }
                        _sectionName = value;
                        OnPropertyChanged("SectionName");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Independent of the parent Gstr4Summary's CheckSum and of the child rows'
                /// CheckSum. Changing one never changes the others.
                /// </summary>
                private String _checkSum;
                public String CheckSum
                {
                    get { return _checkSum; }
                    set
                    {
                        if (String.Equals(_checkSum, value, StringComparison.Ordinal))
                        {
                            return;
                        }
                        _checkSum = value;
                        OnPropertyChanged("CheckSum");
                    }
                }
                #endregion
                #region
                private int _totalRecordCount;
                /// <summary>
                /// DefaultValue(0) is metadata only: it does not set the field, which starts at 0
                /// anyway because it is an int. The count is not taken from the child collections.
                /// A caller that adds three CounterPartySummary rows must also set 3 here if the
                /// two should match.
                /// </summary>
                [DefaultValue(0)]
                public int TotalRecordCount
                {
                    get { return _totalRecordCount; }
                    set
                    {
                        if (_totalRecordCount == value)
                        {
                            return;
                        }
                        _totalRecordCount = value;
                        OnPropertyChanged("TotalRecordCount");
                    }
                }
                #endregion
                #region
                private double? _totalRecordsValue;
                /// <summary>
                /// For the double? totals, DefaultValue(0) also assigns nothing. The field starts
                /// null, not 0, so readers must decide whether null means "not set" or should be
                /// summed as 0.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalRecordsValue
                {
                    get { return _totalRecordsValue; }
                    set
                    {
                        // Nullable.Equals on double?: null and 0 differ, so replacing null with 0
                        // raises an event. Two values are compared with double equality. Under
                        // that rule 0.0 and -0.0 are equal, so assigning -0.0 over 0.0 returns
                        // early and keeps 0.0. NaN over NaN also returns early.
                        if (Nullable.Equals(_totalRecordsValue, value))
                        {
                            return;
                        }
                        _totalRecordsValue = value;
                        OnPropertyChanged("TotalRecordsValue");
                    }
                }
                #endregion
                #region
                private double? _totalIgst;
                /// <summary>
                /// TotalIgst, TotalCgst, TotalSgst and TotalCess are stored separately. Nothing
                /// here checks that they add up to TotalRecordsValue or to any other figure.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalIgst
                {
                    get { return _totalIgst; }
                    set
                    {
                        if (Nullable.Equals(_totalIgst, value))
                        {
                            return;
                        }
                        _totalIgst = value;
                        OnPropertyChanged("TotalIgst");
                    }
                }
                #endregion
                #region
                private double? _totalCgst;
                /// <summary>
                /// Values are stored at full double precision. If a caller computes 0.1 + 0.2, the
                /// result is 0.30000000000000004, which compares unequal to a literal 0.3 and
                /// raises an event.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalCgst
                {
                    get { return _totalCgst; }
                    set
                    {
                        if (Nullable.Equals(_totalCgst, value))
                        {
                            return;
                        }
                        _totalCgst = value;
                        OnPropertyChanged("TotalCgst");
                    }
                }
                #endregion
                #region
                private double? _totalSgst;
                /// <summary>
                /// Assigning the current value, for example 250.5 over 250.5, returns early and
                /// raises nothing; only a changed value reaches OnPropertyChanged.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalSgst
                {
                    get { return _totalSgst; }
                    set
                    {
                        if (Nullable.Equals(_totalSgst, value))
                        {
                            return;
                        }
                        _totalSgst = value;
                        OnPropertyChanged("TotalSgst");
                    }
                }
                #endregion
                #region
                private double? _totalCess;
                /// <summary>
                /// The setter enforces no range, so negative amounts are stored like any other
                /// value.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalCess
                {
                    get { return _totalCess; }
                    set
                    {
                        if (Nullable.Equals(_totalCess, value))
                        {
                            return;
                        }
                        _totalCess = value;
                        OnPropertyChanged("TotalCess");
                    }
                }
                #endregion
                #region
                private double? _totalTaxableValue;
                /// <summary>
                /// Stored alongside the tax totals but not derived from them. Setting TotalIgst
                /// neither changes this value nor raises its event.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalTaxableValue
                {
                    get { return _totalTaxableValue; }
                    set
                    {
                        if (Nullable.Equals(_totalTaxableValue, value))
                        {
                            return;
                        }
                        _totalTaxableValue = value;
                        OnPropertyChanged("TotalTaxableValue");
                    }
                }
                #endregion
                #region

                private ObservableCollection<CounterPartySummary> _counterPartySummaries;
                /// <summary>
                /// ForeignKey names SummaryId, the Required property on CounterPartySummary, which
                /// carries this row's SummaryId key.
                /// </summary>
                [ForeignKey("SummaryId") ]
                public virtual ObservableCollection<CounterPartySummary> CounterPartySummaries
                {
                    get
                    {
                        return _counterPartySummaries;
                    }

                    set
                    {
                        // Reference comparison: replacing the collection with a copy holding the
                        // same rows still counts as a change.
                        if (object.Equals(_counterPartySummaries, value))
                        {
                            return;
                        }
                        _counterPartySummaries = value;
                        OnPropertyChanged("CounterPartySummaries");
                    }
                }
                #endregion
                #region

                private ObservableCollection<PlaceOfSupplySummary> _posSummaries;
                /// <summary>
                /// Holds PlaceOfSupplySummary rows. The property has no ForeignKey attribute,
                /// though PlaceOfSupplySummary declares a Required SummaryId. It starts null like
                /// every collection here.
                /// </summary>
                public virtual ObservableCollection<PlaceOfSupplySummary> PosSummaries
                {
                    get
                    {
                        return _posSummaries;
                    }

                    set
                    {
                        if (object.Equals(_posSummaries, value))
                        {
                            return;
                        }
                        _posSummaries = value;
                        OnPropertyChanged("PosSummaries");
                    }
                }
                #endregion

                #region
                /// <summary>
                /// A third separate listener list. Events raised by CounterPartySummary or
                /// PlaceOfSupplySummary items are not forwarded through this SectionSummary's
                /// PropertyChanged.
                /// </summary>
                [NonSerialized]
                private PropertyChangedEventHandler _propertyChanged;
                public event PropertyChangedEventHandler PropertyChanged
                {
                    add
                    {
                        PropertyChangedEventHandler p;
                        PropertyChangedEventHandler n = _propertyChanged;
                        do
                        {
                            p = n;
                            PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Combine(p, value);
                            // If two threads subscribe at once, one exchange fails, sees the
                            // other's list in n, and recombines on top of it, so both handlers end
                            // up attached.
                            n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                        }
                        while (n != p);
                    }

                    remove
                    {
                        PropertyChangedEventHandler p;
                        PropertyChangedEventHandler n = _propertyChanged;
                        do
                        {
                            p = n;
                            PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Remove(p, value);
                            // Remove drops only the last matching entry, so a handler subscribed
                            // twice needs two removals before it stops being called.
                            n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                        }
                        while (n != p);
                    }
                }

                #endregion

                #region OnPropertyChanged
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // The snapshot taken here decides who is notified. A handler that subscribes
                    // during this call first hears about the next change.
                    PropertyChangedEventHandler h = _propertyChanged;
                    if (h != null)
                    {
                        // Each call allocates a fresh PropertyChangedEventArgs. Handlers receive
                        // this SectionSummary as sender, which is how a shared handler tells which
                        // section changed.
                        h(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
                #endregion
                #region CounterPartySummary
                #region Summary model with aggregate fields for non - Rate-wise summaries
                /// <summary>
                /// Fourth level under a SectionSummary, stored in
                /// FormGstr4ReturnCounterPartySummary. It repeats the SectionSummary total fields
                /// but has no child collections. Nothing here requires CTIN values to be unique
                /// within a section.
                /// </summary>
                [Table("FormGstr4ReturnCounterPartySummary") ]
                public class CounterPartySummary : INotifyPropertyChanged
                {
                    #region
                    /// <summary>
                    /// The row's key. Nothing in the class assigns it, so a new instance starts at
                    /// 0.
                    /// </summary>
                    private int _counterPartyId;
                    [Key]
                    public int CounterPartyId
                    {
                        get { return _counterPartyId; }
                        set
                        {
                            if (_counterPartyId == value)
                            {
                                return;
                            }
                            _counterPartyId = value;
                            OnPropertyChanged("CounterPartyId");
                        }
                    }
                    #endregion
                    #region
                    private int _summaryId;
                    /// <summary>
                    /// This is the column named by the ForeignKey on
                    /// SectionSummary.CounterPartySummaries. As an int marked Required, it passes
                    /// validation even when left at 0.
                    /// </summary>
                    [Required]
                    public int SummaryId
                    {
                        get { return _summaryId; }
                        set
                        {
                            if (_summaryId == value)
                            {
                                return;
                            }
                            _summaryId = value;
                            OnPropertyChanged("SummaryId");
                        }
                    }
                    #endregion
                    #region

                    /// <summary>
                    /// Kept exactly as given. Ordinal comparison means a change in letter case
                    /// alone is treated as a new value and raises CTIN.
                    /// </summary>
                    private String _ctin;
                    public String CTIN
                    {
                        get { return _ctin; }
                        set
                        {
                            if (String.Equals(_ctin, value, StringComparison.Ordinal))
                            {
                                return;
                            }
                            _ctin = value;
                            OnPropertyChanged("CTIN");
                        }
                    }
                    #endregion
                    #region

                    /// <summary>
                    /// Only stored and compared. It is not computed from the totals below, so
                    /// changing a total leaves it as it was.
                    /// </summary>
                    private String _checkSum;
                    public String CheckSum
                    {
                        get { return _checkSum; }
                        set
                        {
                            if (String.Equals(_checkSum, value, StringComparison.Ordinal))
                            {
                                return;
                            }
                            _checkSum = value;
                            OnPropertyChanged("CheckSum");
                        }
                    }
                    #endregion
                    #region
                    private int _totalRecordCount;
                    /// <summary>
                    /// An int that starts at 0. Unlike the double? totals it cannot represent "not
                    /// set", so 0 and unassigned look the same.
                    /// </summary>
                    [DefaultValue(0)]
                    public int TotalRecordCount
                    {
                        get { return _totalRecordCount; }
                        set
                        {
                            if (_totalRecordCount == value)
                            {
                                return;
                            }
                            _totalRecordCount = value;
                            OnPropertyChanged("TotalRecordCount");
                        }
                    }
                    #endregion
                    #region
                    private double? _totalRecordsValue;
                    /// <summary>
                    /// Starts null; DefaultValue(0) does not change that. A reader summing these
                    /// across rows must decide how to treat null.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalRecordsValue
                    {
                        get { return _totalRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_totalRecordsValue, value))
                            {
                                return;
                            }
                            _totalRecordsValue = value;
                            OnPropertyChanged("TotalRecordsValue");
                        }
                    }
                    #endregion
                    #region
                    private double? _totalIgst;
                    /// <summary>
                    /// These are per-row figures. The owning SectionSummary's TotalIgst is not
                    /// updated when this one changes.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalIgst
                    {
                        get { return _totalIgst; }
                        set
                        {
                            if (Nullable.Equals(_totalIgst, value))
                            {
                                return;
                            }
                            _totalIgst = value;
                            OnPropertyChanged("TotalIgst");
                        }
                    }
                    #endregion
                    #region
                    private double? _totalCgst;
                    /// <summary>
                    /// Null over a value, for example null over 12.0, counts as a change and raises
                    /// TotalCgst.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCgst
                    {
                        get { return _totalCgst; }
                        set
                        {
                            if (Nullable.Equals(_totalCgst, value))
                            {
                                return;
                            }
                            _totalCgst = value;
                            OnPropertyChanged("TotalCgst");
                        }
                    }
                    #endregion
                    #region
                    private double? _totalSgst;
                    /// <summary>
                    /// Setting 10.0 over a stored 10 returns early; the event fires only when the
                    /// stored double actually differs.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalSgst
                    {
                        get { return _totalSgst; }
                        set
                        {
                            if (Nullable.Equals(_totalSgst, value))
                            {
                                return;
                            }
                            _totalSgst = value;
                            OnPropertyChanged("TotalSgst");
                        }
                    }
                    #endregion
                    #region
                    private double? _totalCess;
                    /// <summary>
                    /// Two nulls compare equal, so assigning null to a field that was never set
                    /// raises nothing.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCess
                    {
                        get { return _totalCess; }
                        set
                        {
                            if (Nullable.Equals(_totalCess, value))
                            {
                                return;
                            }
                            _totalCess = value;
                            OnPropertyChanged("TotalCess");
                        }
                    }
                    #endregion
                    #region
                    private double? _totalTaxableValue;
                    /// <summary>
                    /// Independent of the tax totals above; nothing recalculates it when they
                    /// change.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalTaxableValue
                    {
                        get { return _totalTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_totalTaxableValue, value))
                            {
                                return;
                            }
                            _totalTaxableValue = value;
                            OnPropertyChanged("TotalTaxableValue");
                        }
                    }
                    #endregion

                    #region
                    /// <summary>
                    /// Each CounterPartySummary instance has its own listener list, so subscribing
                    /// to one row does not report changes on its siblings.
                    /// </summary>
                    [NonSerialized]
                    private PropertyChangedEventHandler _propertyChanged;
                    public event PropertyChangedEventHandler PropertyChanged
                    {
                        add
                        {
                            PropertyChangedEventHandler p;
                            PropertyChangedEventHandler n = _propertyChanged;
                            do
                            {
                                p = n;
                                PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Combine(p, value);
                                // CompareExchange returns the value it found. Only when that
                                // equals the snapshot p was q stored, and that is what ends the
                                // loop.
                                n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                            }
                            while (n != p);
                        }

                        remove
                        {
                            PropertyChangedEventHandler p;
                            PropertyChangedEventHandler n = _propertyChanged;
                            do
                            {
                                p = n;
                                PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Remove(p, value);
                                // A failed exchange means another thread changed the list; the
                                // removal is retried on that newer list so the other change
                                // survives.
                                n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                            }
                            while (n != p);
                        }
                    }

                    #endregion

                    #region OnPropertyChanged
                    public virtual void OnPropertyChanged(string propertyName)
                    {
                        // Nothing here switches threads, so a handler runs on whatever thread
                        // called the setter.
                        PropertyChangedEventHandler h = _propertyChanged;
                        if (h != null)
                        {
                            h(this, new PropertyChangedEventArgs(propertyName));
                        }
                    }
                    #endregion

                }
                #endregion
                #endregion
                #region PlaceOfSupplySummary
                #region Summary model with aggregate fields for place-of-supply-wise Summaries
                /// <summary>
                /// Fourth-level sibling of CounterPartySummary, stored in
                /// FormGstr4PlaceOfSupplySummary. It carries a StateCode string where
                /// CounterPartySummary carries CTIN; its remaining fields match.
                /// </summary>
                [Table("FormGstr4PlaceOfSupplySummary") ]
                public class PlaceOfSupplySummary : INotifyPropertyChanged
                {
                    #region
                    /// <summary>
                    /// The key property has the same name as in CounterPartySummary. Within this
                    /// class it is simply the row's key and starts at 0.
                    /// </summary>
                    private int _counterPartyId;
                    [Key]
                    public int CounterPartyId
                    {
                        get { return _counterPartyId; }
                        set
                        {
                            if (_counterPartyId == value)
                            {
                                return;
                            }
                            _counterPartyId = value;
                            OnPropertyChanged("CounterPartyId");
                        }
                    }
                    #endregion
                    #region
                    private int _summaryId;
                    /// <summary>
                    /// Required, but as an int it passes that check at 0. Nothing in this class
                    /// sets it from the owning SectionSummary.
                    /// </summary>
                    [Required]
                    public int SummaryId
                    {
                        get { return _summaryId; }
                        set
                        {
                            if (_summaryId == value)
                            {
                                return;
                            }
                            _summaryId = value;
                            OnPropertyChanged("SummaryId");
                        }
                    }
                    #endregion
                    #region

                    /// <summary>
                    /// A free string compared ordinally. "7" and "07" are different values, so
                    /// switching between them raises StateCode each time.
                    /// </summary>
                    private String _stateCode;
                    public String StateCode
                    {
                        get { return _stateCode; }
                        set
                        {
                            if (String.Equals(_stateCode, value, StringComparison.Ordinal))
                            {
                                return;
                            }
                            _stateCode = value;
                            OnPropertyChanged("StateCode");
                        }
                    }
                    #endregion
                    #region

                    private String _checkSum;
                    public String CheckSum
                    {
                        get { return _checkSum; }
                        set
                        {
                            // Ordinal comparison, the same as the other CheckSum properties; no
                            // value is computed here.
                            if (String.Equals(_checkSum, value, StringComparison.Ordinal))
                            {
                                return;
                            }
                            _checkSum = value;
                            OnPropertyChanged("CheckSum");
                        }
                    }
                    #endregion
                    #region
                    private int _totalRecordCount;
                    /// <summary>
                    /// Not counted from anything: the caller supplies it, and it starts at 0.
                    /// </summary>
                    [DefaultValue(0)]
                    public int TotalRecordCount
                    {
                        get { return _totalRecordCount; }
                        set
                        {
                            if (_totalRecordCount == value)
                            {
                                return;
                            }
                            _totalRecordCount = value;
                            OnPropertyChanged("TotalRecordCount");
                        }
                    }
                    #endregion
                    #region
                    private double? _totalRecordsValue;
                    /// <summary>
                    /// Starts null. Assigning 0 afterwards is a change and raises
                    /// TotalRecordsValue.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalRecordsValue
                    {
                        get { return _totalRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_totalRecordsValue, value))
                            {
                                return;
                            }
                            _totalRecordsValue = value;
                            OnPropertyChanged("TotalRecordsValue");
                        }
                    }
                    #endregion
                    #region
                    private double? _totalIgst;
                    [DefaultValue(0)]
                    public double? TotalIgst
                    {
                        get { return _totalIgst; }
                        set
                        {
                            // Same double? rule as above: two nulls are equal, null versus a
                            // number differs, and equal numbers return early.
                            if (Nullable.Equals(_totalIgst, value))
                            {
                                return;
                            }
                            _totalIgst = value;
                            OnPropertyChanged("TotalIgst");
                        }
                    }
                    #endregion
                    #region
                    private double? _totalCgst;
                    /// <summary>
                    /// Stored independently of TotalIgst and TotalSgst. No split between them is
                    /// computed.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCgst
                    {
                        get { return _totalCgst; }
                        set
                        {
                            if (Nullable.Equals(_totalCgst, value))
                            {
                                return;
                            }
                            _totalCgst = value;
                            OnPropertyChanged("TotalCgst");
                        }
                    }
                    #endregion
                    #region
                    private double? _totalSgst;
                    /// <summary>
                    /// Assigning the same double again returns without an event; assigning any
                    /// other value, including null, notifies.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalSgst
                    {
                        get { return _totalSgst; }
                        set
                        {
                            if (Nullable.Equals(_totalSgst, value))
                            {
                                return;
                            }
                            _totalSgst = value;
                            OnPropertyChanged("TotalSgst");
                        }
                    }
                    #endregion
                    #region
                    private double? _totalCess;
                    /// <summary>
                    /// No sign or range check: negative values are stored as given.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCess
                    {
                        get { return _totalCess; }
                        set
                        {
                            if (Nullable.Equals(_totalCess, value))
                            {
                                return;
                            }
                            _totalCess = value;
                            OnPropertyChanged("TotalCess");
                        }
                    }
                    #endregion
                    #region
                    private double? _totalTaxableValue;
                    /// <summary>
                    /// Like the other totals it is assigned, not derived, and starts null.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalTaxableValue
                    {
                        get { return _totalTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_totalTaxableValue, value))
                            {
                                return;
                            }
                            _totalTaxableValue = value;
                            OnPropertyChanged("TotalTaxableValue");
                        }
                    }

                    #endregion
                    #region
                    /// <summary>
                    /// A separate listener list for each PlaceOfSupplySummary. The owning
                    /// SectionSummary does not relay these events.
                    /// </summary>
                    [NonSerialized]
                    private PropertyChangedEventHandler _propertyChanged;
                    public event PropertyChangedEventHandler PropertyChanged
                    {
                        add
                        {
                            PropertyChangedEventHandler p;
                            PropertyChangedEventHandler n = _propertyChanged;
                            do
                            {
                                p = n;
                                PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Combine(p, value);
                                // The same lock-free publish loop: retry until no other thread has
                                // replaced the list between the read and the exchange.
                                n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                            }
                            while (n != p);
                        }

                        remove
                        {
                            PropertyChangedEventHandler p;
                            PropertyChangedEventHandler n = _propertyChanged;
                            do
                            {
                                p = n;
                                // Removing a handler that is absent returns the same list, so the
                                // exchange stores an identical value and the loop stops.
                                PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Remove(p, value);
                                n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                            }
                            while (n != p);
                        }
                    }

                    #endregion
                    #region OnPropertyChanged
                    public virtual void OnPropertyChanged(string propertyName)
                    {
                        // The local snapshot means a handler list emptied by another thread after
                        // this read is not consulted for this event.
                        PropertyChangedEventHandler h = _propertyChanged;
                        if (h != null)
                        {
                            h(this, new PropertyChangedEventArgs(propertyName));
                        }
                    }
                    #endregion
                }
                #endregion
                #endregion
            }
            #endregion

            #region Gstr4 Return Tax payable Summaries
            /// <summary>
            /// Belongs to Gstr4Summary.TaxPayableSummaryDetails and is stored in
            /// FormGstr4ReturnTaxpayableSummary. For each of four heads (IGST, CGST, SGST, Cess) it
            /// holds six amounts: Tax, Intrest, Penalty, Fees, Other and Total, each with a Paid
            /// partner, 48 nullable doubles in all. No setter links a figure to its Paid partner or
            /// to the Total fields.
            /// </summary>
            [Table("FormGstr4ReturnTaxpayableSummary") ]
            public class TaxPayableSummary : INotifyPropertyChanged
            {
                #region
                /// <summary>
                /// The name matches SectionSummary's key, but here it is just this table's own key;
                /// no attribute ties the two together.
                /// </summary>
                private int _summaryId;
                [Key]
                public int SummaryId
                {
                    get
                    {
                        return _summaryId;
                    }

                    set
                    {
                        if (_summaryId == value)
                        {
                            return;
                        }
                        _summaryId = value;
                        OnPropertyChanged("SummaryId");
                    }
                }
                #endregion
                #region
                private int _responseId;
                /// <summary>
                /// Points at the owning Gstr4Summary by name only. As an int it satisfies Required
                /// at 0.
                /// </summary>
                [Required]
                public int ResponseId
                {
                    get
                    {
                        return _responseId;
                    }

                    set
                    {
                        if (_responseId == value)
                        {
                            return;
                        }
                        _responseId = value;
                        OnPropertyChanged("ResponseId");
                    }
                }
                #endregion
                #region

                private string _filingPeriod;
                /// <summary>
                /// NotMapped keeps FilingPeriod out of the table, so its value is neither written
                /// to nor read from it. The setter still raises FilingPeriod events for in-memory
                /// listeners.
                /// </summary>
                [NotMapped()]
                public string FilingPeriod
                {
                    get
                    {
                        return _filingPeriod;
                    }

                    set
                    {
                        if (String.Equals(_filingPeriod, value, StringComparison.Ordinal))
                        {
                            return;
                        }
                        _filingPeriod = value;
                        OnPropertyChanged("FilingPeriod");
                    }
                }
                #endregion
                #region

                private string _transactionDescription;
                /// <summary>
                /// Free text, compared ordinally like the other strings.
                /// </summary>
                public string TransactionDescription
                {
                    get
                    {
                        return _transactionDescription;
                    }

                    set
                    {
                        if (String.Equals(_transactionDescription, value, StringComparison.Ordinal))
                        {
                            return;
                        }
                        _transactionDescription = value;
                        OnPropertyChanged("TransactionDescription");
                    }
                }
                #endregion


                #region

                private int _liabilityId;
                /// <summary>
                /// An int with DefaultValue(0) metadata. The field starts at 0 regardless of the
                /// attribute, and 0 cannot be told apart from an id that was never set.
                /// </summary>
                [DefaultValue(0)]
                public int LiabilityId
                {
                    get
                    {
                        return _liabilityId;
                    }

                    set
                    {
                        if (_liabilityId == value)
                        {
                            return;
                        }
                        _liabilityId = value;
                        OnPropertyChanged("LiabilityId");
                    }
                }
                #endregion
                #region

                private int _transactionCode;
                /// <summary>
                /// Stored as given; the code attaches no meaning to particular values.
                /// </summary>
                [DefaultValue(0)]
                public int TransactionCode
                {
                    get
                    {
                        return _transactionCode;
                    }

                    set
                    {
                        if (_transactionCode == value)
                        {
                            return;
                        }
                        _transactionCode = value;
                        OnPropertyChanged("TransactionCode");
                    }
                }
                #endregion

                #region

                /// <summary>
                /// IGSTTax and IGSTTaxPaid are independent fields, and no difference between them
                /// is computed or stored. A caller that needs one must subtract, for example 1000
                /// and 600 give 400. On double? a null operand makes the result null, so null minus
                /// 600 is null.
                /// </summary>
                private double? _igstTax;
                [DefaultValue(0)]
                public double? IGSTTax
                {
                    get
                    {
                        return _igstTax;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstTax, value))
                        {
                            return;
                        }
                        _igstTax = value;
                        OnPropertyChanged("IGSTTax");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Setting this raises only IGSTTaxPaid. IGSTTax and IGSTTotalPaid are not touched
                /// and send no events.
                /// </summary>
                private double? _igstTaxPaid;
                [DefaultValue(0)]
                public double? IGSTTaxPaid
                {
                    get
                    {
                        return _igstTaxPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstTaxPaid, value))
                        {
                            return;
                        }
                        _igstTaxPaid = value;
                        OnPropertyChanged("IGSTTaxPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Spelled IGSTIntrest, and the same string is passed to OnPropertyChanged, so a
                /// listener filtering by name must use this spelling.
                /// </summary>
                private double? _igstIntrest;
                [DefaultValue(0)]
                public double? IGSTIntrest
                {
                    get
                    {
                        return _igstIntrest;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstIntrest, value))
                        {
                            return;
                        }
                        _igstIntrest = value;
                        OnPropertyChanged("IGSTIntrest");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// The Paid partner of IGSTIntrest. A value larger than IGSTIntrest is accepted;
                /// nothing compares the two.
                /// </summary>
                private double? _igstIntrestPaid;
                [DefaultValue(0)]
                public double? IGSTIntrestPaid
                {
                    get
                    {
                        return _igstIntrestPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstIntrestPaid, value))
                        {
                            return;
                        }
                        _igstIntrestPaid = value;
                        OnPropertyChanged("IGSTIntrestPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Stored as given; nothing adds it into IGSTTotal.
                /// </summary>
                private double? _igstPenalty;
                [DefaultValue(0)]
                public double? IGSTPenalty
                {
                    get
                    {
                        return _igstPenalty;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstPenalty, value))
                        {
                            return;
                        }
                        _igstPenalty = value;
                        OnPropertyChanged("IGSTPenalty");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Independent of IGSTPenalty; equal values assigned again return early.
                /// </summary>
                private double? _igstPenaltyPaid;
                [DefaultValue(0)]
                public double? IGSTPenaltyPaid
                {
                    get
                    {
                        return _igstPenaltyPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstPenaltyPaid, value))
                        {
                            return;
                        }
                        _igstPenaltyPaid = value;
                        OnPropertyChanged("IGSTPenaltyPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// A separate amount with the same nullable rules: two nulls equal, null versus 0
                /// different.
                /// </summary>
                private double? _igstFees;
                [DefaultValue(0)]
                public double? IGSTFees
                {
                    get
                    {
                        return _igstFees;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstFees, value))
                        {
                            return;
                        }
                        _igstFees = value;
                        OnPropertyChanged("IGSTFees");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Only stored and reported; not summed into IGSTTotalPaid.
                /// </summary>
                private double? _igstFeesPaid;
                [DefaultValue(0)]
                public double? IGSTFeesPaid
                {
                    get
                    {
                        return _igstFeesPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstFeesPaid, value))
                        {
                            return;
                        }
                        _igstFeesPaid = value;
                        OnPropertyChanged("IGSTFeesPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// A catch-all amount that no setter includes in any total.
                /// </summary>
                private double? _igstOther;
                [DefaultValue(0)]
                public double? IGSTOther
                {
                    get
                    {
                        return _igstOther;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstOther, value))
                        {
                            return;
                        }
                        _igstOther = value;
                        OnPropertyChanged("IGSTOther");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Its own field with its own event name; changing it leaves IGSTOther unchanged.
                /// </summary>
                private double? _igstOtherPaid;
                [DefaultValue(0)]
                public double? IGSTOtherPaid
                {
                    get
                    {
                        return _igstOtherPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstOtherPaid, value))
                        {
                            return;
                        }
                        _igstOtherPaid = value;
                        OnPropertyChanged("IGSTOtherPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Stored, not computed. With IGSTTax 100, IGSTIntrest 5 and IGSTPenalty 0,
                /// IGSTTotal stays null, or whatever was last assigned, rather than becoming 105.
                /// </summary>
                private double? _igstTotal;
                [DefaultValue(0)]
                public double? IGSTTotal
                {
                    get
                    {
                        return _igstTotal;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstTotal, value))
                        {
                            return;
                        }
                        _igstTotal = value;
                        OnPropertyChanged("IGSTTotal");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Likewise assigned by the caller. It is not the sum of the five Paid fields
                /// above, and it is not checked against IGSTTotal.
                /// </summary>
                private double? _igstTotalPaid;
                [DefaultValue(0)]
                public double? IGSTTotalPaid
                {
                    get
                    {
                        return _igstTotalPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstTotalPaid, value))
                        {
                            return;
                        }
                        _igstTotalPaid = value;
                        OnPropertyChanged("IGSTTotalPaid");
                    }
                }
                #endregion

                #region

                /// <summary>
                /// The CGST block repeats the IGST block field for field, and the same independence
                /// rules apply: no Paid partner, balance or total is derived.
                /// </summary>
                private double? _cgstTax;
                [DefaultValue(0)]
                public double? CGSTTax
                {
                    get
                    {
                        return _cgstTax;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstTax, value))
                        {
                            return;
                        }
                        _cgstTax = value;
                        OnPropertyChanged("CGSTTax");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Changing this leaves CGSTTax and CGSTTotalPaid as they are, and raises only
                /// CGSTTaxPaid.
                /// </summary>
                private double? _cgstTaxPaid;
                [DefaultValue(0)]
                public double? CGSTTaxPaid
                {
                    get
                    {
                        return _cgstTaxPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstTaxPaid, value))
                        {
                            return;
                        }
                        _cgstTaxPaid = value;
                        OnPropertyChanged("CGSTTaxPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Spelled CGSTIntrest; the event carries that exact spelling.
                /// </summary>
                private double? _cgstIntrest;
                [DefaultValue(0)]
                public double? CGSTIntrest
                {
                    get
                    {
                        return _cgstIntrest;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstIntrest, value))
                        {
                            return;
                        }
                        _cgstIntrest = value;
                        OnPropertyChanged("CGSTIntrest");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Stored independently of CGSTIntrest; a caller compares the two if it needs to.
                /// </summary>
                private double? _cgstIntrestPaid;
                [DefaultValue(0)]
                public double? CGSTIntrestPaid
                {
                    get
                    {
                        return _cgstIntrestPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstIntrestPaid, value))
                        {
                            return;
                        }
                        _cgstIntrestPaid = value;
                        OnPropertyChanged("CGSTIntrestPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Starts null. DefaultValue(0) does not make it 0.
                /// </summary>
                private double? _cgstPenalty;
                [DefaultValue(0)]
                public double? CGSTPenalty
                {
                    get
                    {
                        return _cgstPenalty;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstPenalty, value))
                        {
                            return;
                        }
                        _cgstPenalty = value;
                        OnPropertyChanged("CGSTPenalty");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Assigning -0.0 over a stored 0.0 returns early and keeps 0.0, because double
                /// equality treats them as equal.
                /// </summary>
                private double? _cgstPenaltyPaid;
                [DefaultValue(0)]
                public double? CGSTPenaltyPaid
                {
                    get
                    {
                        return _cgstPenaltyPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstPenaltyPaid, value))
                        {
                            return;
                        }
                        _cgstPenaltyPaid = value;
                        OnPropertyChanged("CGSTPenaltyPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// An independent amount; not added into CGSTTotal.
                /// </summary>
                private double? _cgstFees;
                [DefaultValue(0)]
                public double? CGSTFees
                {
                    get
                    {
                        return _cgstFees;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstFees, value))
                        {
                            return;
                        }
                        _cgstFees = value;
                        OnPropertyChanged("CGSTFees");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Its own field and event; no Paid total is recomputed when it changes.
                /// </summary>
                private double? _cgstFeesPaid;
                [DefaultValue(0)]
                public double? CGSTFeesPaid
                {
                    get
                    {
                        return _cgstFeesPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstFeesPaid, value))
                        {
                            return;
                        }
                        _cgstFeesPaid = value;
                        OnPropertyChanged("CGSTFeesPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Assigning null over a value counts as a change and raises CGSTOther.
                /// </summary>
                private double? _cgstOther;
                [DefaultValue(0)]
                public double? CGSTOther
                {
                    get
                    {
                        return _cgstOther;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstOther, value))
                        {
                            return;
                        }
                        _cgstOther = value;
                        OnPropertyChanged("CGSTOther");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Independent of CGSTOther; no difference between them is kept.
                /// </summary>
                private double? _cgstOtherPaid;
                [DefaultValue(0)]
                public double? CGSTOtherPaid
                {
                    get
                    {
                        return _cgstOtherPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstOtherPaid, value))
                        {
                            return;
                        }
                        _cgstOtherPaid = value;
                        OnPropertyChanged("CGSTOtherPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Caller-assigned. It is not the sum of CGSTTax, CGSTIntrest, CGSTPenalty,
                /// CGSTFees and CGSTOther.
                /// </summary>
                private double? _cgstTotal;
                [DefaultValue(0)]
                public double? CGSTTotal
                {
                    get
                    {
                        return _cgstTotal;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstTotal, value))
                        {
                            return;
                        }
                        _cgstTotal = value;
                        OnPropertyChanged("CGSTTotal");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Caller-assigned, and not checked against CGSTTotal or the CGST Paid fields.
                /// </summary>
                private double? _cgstTotalPaid;
                [DefaultValue(0)]
                public double? CGSTTotalPaid
                {
                    get
                    {
                        return _cgstTotalPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstTotalPaid, value))
                        {
                            return;
                        }
                        _cgstTotalPaid = value;
                        OnPropertyChanged("CGSTTotalPaid");
                    }
                }
                #endregion

                #region

                /// <summary>
                /// The SGST block mirrors the IGST and CGST blocks; each of its twelve amounts is
                /// set and reported on its own.
                /// </summary>
                private double? _sgstTax;
                [DefaultValue(0)]
                public double? SGSTTax
                {
                    get
                    {
                        return _sgstTax;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstTax, value))
                        {
                            return;
                        }
                        _sgstTax = value;
                        OnPropertyChanged("SGSTTax");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Raises only SGSTTaxPaid when it changes; no related field is updated.
                /// </summary>
                private double? _sgstTaxPaid;
                [DefaultValue(0)]
                public double? SGSTTaxPaid
                {
                    get
                    {
                        return _sgstTaxPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstTaxPaid, value))
                        {
                            return;
                        }
                        _sgstTaxPaid = value;
                        OnPropertyChanged("SGSTTaxPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// The event name keeps the SGSTIntrest spelling, so bindings must use it.
                /// </summary>
                private double? _sgstIntrest;
                [DefaultValue(0)]
                public double? SGSTIntrest
                {
                    get
                    {
                        return _sgstIntrest;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstIntrest, value))
                        {
                            return;
                        }
                        _sgstIntrest = value;
                        OnPropertyChanged("SGSTIntrest");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Stored independently; a value of 0 and a null are different values and switching
                /// between them notifies.
                /// </summary>
                private double? _sgstIntrestPaid;
                [DefaultValue(0)]
                public double? SGSTIntrestPaid
                {
                    get
                    {
                        return _sgstIntrestPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstIntrestPaid, value))
                        {
                            return;
                        }
                        _sgstIntrestPaid = value;
                        OnPropertyChanged("SGSTIntrestPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Starts null and stays null until assigned.
                /// </summary>
                private double? _sgstPenalty;
                [DefaultValue(0)]
                public double? SGSTPenalty
                {
                    get
                    {
                        return _sgstPenalty;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstPenalty, value))
                        {
                            return;
                        }
                        _sgstPenalty = value;
                        OnPropertyChanged("SGSTPenalty");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// No range check, so a negative Paid amount is accepted.
                /// </summary>
                private double? _sgstPenaltyPaid;
                [DefaultValue(0)]
                public double? SGSTPenaltyPaid
                {
                    get
                    {
                        return _sgstPenaltyPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstPenaltyPaid, value))
                        {
                            return;
                        }
                        _sgstPenaltyPaid = value;
                        OnPropertyChanged("SGSTPenaltyPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Stored as given; not summed into SGSTTotal.
                /// </summary>
                private double? _sgstFees;
                [DefaultValue(0)]
                public double? SGSTFees
                {
                    get
                    {
                        return _sgstFees;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstFees, value))
                        {
                            return;
                        }
                        _sgstFees = value;
                        OnPropertyChanged("SGSTFees");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Not summed into SGSTTotalPaid.
                /// </summary>
                private double? _sgstFeesPaid;
                [DefaultValue(0)]
                public double? SGSTFeesPaid
                {
                    get
                    {
                        return _sgstFeesPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstFeesPaid, value))
                        {
                            return;
                        }
                        _sgstFeesPaid = value;
                        OnPropertyChanged("SGSTFeesPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Double precision is kept as given. A computed 0.30000000000000004 differs from a
                /// literal 0.3 and counts as a change.
                /// </summary>
                private double? _sgstOther;
                [DefaultValue(0)]
                public double? SGSTOther
                {
                    get
                    {
                        return _sgstOther;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstOther, value))
                        {
                            return;
                        }
                        _sgstOther = value;
                        OnPropertyChanged("SGSTOther");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Independent of SGSTOther; its own event only.
                /// </summary>
                private double? _sgstOtherPaid;
                [DefaultValue(0)]
                public double? SGSTOtherPaid
                {
                    get
                    {
                        return _sgstOtherPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstOtherPaid, value))
                        {
                            return;
                        }
                        _sgstOtherPaid = value;
                        OnPropertyChanged("SGSTOtherPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Caller-assigned; it does not follow the other SGST amounts.
                /// </summary>
                private double? _sgstTotal;
                [DefaultValue(0)]
                public double? SGSTTotal
                {
                    get
                    {
                        return _sgstTotal;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstTotal, value))
                        {
                            return;
                        }
                        _sgstTotal = value;
                        OnPropertyChanged("SGSTTotal");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Caller-assigned and not compared with SGSTTotal.
                /// </summary>
                private double? _sgstTotalPaid;
                [DefaultValue(0)]
                public double? SGSTTotalPaid
                {
                    get
                    {
                        return _sgstTotalPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstTotalPaid, value))
                        {
                            return;
                        }
                        _sgstTotalPaid = value;
                        OnPropertyChanged("SGSTTotalPaid");
                    }
                }
                #endregion

                #region

                /// <summary>
                /// The Cess block follows the same pattern as the three blocks above: twelve
                /// independent nullable amounts.
                /// </summary>
                private double? _cessTax;
                [DefaultValue(0)]
                public double? CessTax
                {
                    get
                    {
                        return _cessTax;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessTax, value))
                        {
                            return;
                        }
                        _cessTax = value;
                        OnPropertyChanged("CessTax");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Raises CessTaxPaid alone; CessTax and CessTotalPaid keep their values.
                /// </summary>
                private double? _cessTaxPaid;
                [DefaultValue(0)]
                public double? CessTaxPaid
                {
                    get
                    {
                        return _cessTaxPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessTaxPaid, value))
                        {
                            return;
                        }
                        _cessTaxPaid = value;
                        OnPropertyChanged("CessTaxPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// The CessIntrest spelling is also the event name.
                /// </summary>
                private double? _cessIntrest;
                [DefaultValue(0)]
                public double? CessIntrest
                {
                    get
                    {
                        return _cessIntrest;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessIntrest, value))
                        {
                            return;
                        }
                        _cessIntrest = value;
                        OnPropertyChanged("CessIntrest");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Independent of CessIntrest; no balance is stored.
                /// </summary>
                private double? _cessIntrestPaid;
                [DefaultValue(0)]
                public double? CessIntrestPaid
                {
                    get
                    {
                        return _cessIntrestPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessIntrestPaid, value))
                        {
                            return;
                        }
                        _cessIntrestPaid = value;
                        OnPropertyChanged("CessIntrestPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Starts null regardless of the DefaultValue attribute.
                /// </summary>
                private double? _cessPenalty;
                [DefaultValue(0)]
                public double? CessPenalty
                {
                    get
                    {
                        return _cessPenalty;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessPenalty, value))
                        {
                            return;
                        }
                        _cessPenalty = value;
                        OnPropertyChanged("CessPenalty");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Equal values, including two nulls, return early without an event.
                /// </summary>
                private double? _cessPenaltyPaid;
                [DefaultValue(0)]
                public double? CessPenaltyPaid
                {
                    get
                    {
                        return _cessPenaltyPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessPenaltyPaid, value))
                        {
                            return;
                        }
                        _cessPenaltyPaid = value;
                        OnPropertyChanged("CessPenaltyPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Not included in CessTotal by any code here.
                /// </summary>
                private double? _cessFees;
                [DefaultValue(0)]
                public double? CessFees
                {
                    get
                    {
                        return _cessFees;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessFees, value))
                        {
                            return;
                        }
                        _cessFees = value;
                        OnPropertyChanged("CessFees");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Not included in CessTotalPaid by any code here.
                /// </summary>
                private double? _cessFeesPaid;
                [DefaultValue(0)]
                public double? CessFeesPaid
                {
                    get
                    {
                        return _cessFeesPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessFeesPaid, value))
                        {
                            return;
                        }
                        _cessFeesPaid = value;
                        OnPropertyChanged("CessFeesPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Stored and reported only.
                /// </summary>
                private double? _cessOther;
                [DefaultValue(0)]
                public double? CessOther
                {
                    get
                    {
                        return _cessOther;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessOther, value))
                        {
                            return;
                        }
                        _cessOther = value;
                        OnPropertyChanged("CessOther");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Independent of CessOther and of CessTotalPaid.
                /// </summary>
                private double? _cessOtherPaid;
                [DefaultValue(0)]
                public double? CessOtherPaid
                {
                    get
                    {
                        return _cessOtherPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessOtherPaid, value))
                        {
                            return;
                        }
                        _cessOtherPaid = value;
                        OnPropertyChanged("CessOtherPaid");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Caller-assigned, like every Total field in this class; it is not the sum of the
                /// Cess amounts.
                /// </summary>
                private double? _cessTotal;
                [DefaultValue(0)]
                public double? CessTotal
                {
                    get
                    {
                        return _cessTotal;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessTotal, value))
                        {
                            return;
                        }
                        _cessTotal = value;
                        OnPropertyChanged("CessTotal");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Caller-assigned; nothing checks it against CessTotal.
                /// </summary>
                private double? _cessTotalPaid;
                [DefaultValue(0)]
                public double? CessTotalPaid
                {
                    get
                    {
                        return _cessTotalPaid;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessTotalPaid, value))
                        {
                            return;
                        }
                        _cessTotalPaid = value;
                        OnPropertyChanged("CessTotalPaid");
                    }
                }
                #endregion
                #region
                /// <summary>
                /// Each TaxPayableSummary keeps its own listener list, separate from its owning
                /// Gstr4Summary.
                /// </summary>
                [NonSerialized]
                private PropertyChangedEventHandler _propertyChanged;
                public event PropertyChangedEventHandler PropertyChanged
                {
                    add
                    {
                        PropertyChangedEventHandler p;
                        PropertyChangedEventHandler n = _propertyChanged;
                        do
                        {
                            p = n;
                            PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Combine(p, value);
                            // Lock-free publish of the combined list. A lost race retries against
                            // the list another thread stored.
                            n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                        }
                        while (n != p);
                    }

                    remove
                    {
                        PropertyChangedEventHandler p;
                        PropertyChangedEventHandler n = _propertyChanged;
                        do
                        {
                            p = n;
                            PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Remove(p, value);
                            // The removal is retried until it applies to the current list, so a
                            // concurrent subscribe is not undone.
                            n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                        }
                        while (n != p);
                    }
                }

                #endregion
                #region OnPropertyChanged
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // Snapshot first, so the null check and the call both see the same list.
                    PropertyChangedEventHandler h = _propertyChanged;
                    if (h != null)
                    {
                        h(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
                #endregion
            }
            #endregion

            #region Gstr4 Return Tax Payment Entries Summaries
            /// <summary>
            /// Belongs to Gstr4Summary.TaxPaidSummaryDetails and is stored in
            /// FormGstr4ReturnTaxPaidSummary. Per head it has six amounts (Tax, Intrest, Penalty,
            /// Fees, Other, Total) with no Paid partners, 24 nullable doubles in all, plus a
            /// debit_id string and a non-nullable TransactionDate.
            /// </summary>
            [Table("FormGstr4ReturnTaxPaidSummary") ]
            public class TaxPaidEntrieSummary : INotifyPropertyChanged
            {


                #region
                private int _summaryId;
                /// <summary>
                /// This table's own key, sharing its name with TaxPayableSummary's key but tied to
                /// it by no attribute.
                /// </summary>
                [Key]
                public int SummaryId
                {
                    get
                    {
                        return _summaryId;
                    }

                    set
                    {
                        if (_summaryId == value)
                        {
                            return;
                        }
                        _summaryId = value;
                        OnPropertyChanged("SummaryId");
                    }
                }
                #endregion
                #region
                private int _responseId;
                /// <summary>
                /// Links to the owning Gstr4Summary by name; an int at 0 still satisfies Required.
                /// </summary>
                [Required]
                public int ResponseId
                {
                    get
                    {
                        return _responseId;
                    }

                    set
                    {
                        if (_responseId == value)
                        {
                            return;
                        }
                        _responseId = value;
                        OnPropertyChanged("ResponseId");
                    }
                }
                #endregion

                #region

                private string _debitId;
                /// <summary>
                /// The property name debit_id is also the literal passed to OnPropertyChanged, so
                /// listeners and bindings must use that exact lowercase form.
                /// </summary>
                public string debit_id
                {
                    get
                    {
                        return _debitId;
                    }

                    set
                    {
                        if (String.Equals(_debitId, value, StringComparison.Ordinal))
                        {
                            return;
                        }
                        _debitId = value;
                        OnPropertyChanged("debit_id");
                    }
                }
                #endregion
                #region

                private int _liabilityId;
                /// <summary>
                /// Same field name as in TaxPayableSummary, but nothing here matches a paid entry
                /// to a payable row with the same value.
                /// </summary>
                [DefaultValue(0)]
                public int LiabilityId
                {
                    get
                    {
                        return _liabilityId;
                    }

                    set
                    {
                        if (_liabilityId == value)
                        {
                            return;
                        }
                        _liabilityId = value;
                        OnPropertyChanged("LiabilityId");
                    }
                }
                #endregion
                #region

                private int _transactionCode;
                /// <summary>
                /// Stored as given, with no meaning attached by this code.
                /// </summary>
                [DefaultValue(0)]
                public int TransactionCode
                {
                    get
                    {
                        return _transactionCode;
                    }

                    set
                    {
                        if (_transactionCode == value)
                        {
                            return;
                        }
                        _transactionCode = value;
                        OnPropertyChanged("TransactionCode");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Non-nullable, so a new row holds DateTime.MinValue until it is set.
                /// </summary>
                private DateTime _transactionDate;
                public DateTime TransactionDate
                {
                    get
                    {
                        return _transactionDate;
                    }

                    set
                    {
                        // EqualityComparer<DateTime>.Default compares ticks only. Assigning the
                        // same instant with a different Kind returns early, and the old Kind is
                        // kept rather than the new one.
                        if (EqualityComparer<DateTime>.Default.Equals(_transactionDate, value))
                        {
                            return;
                        }
                        _transactionDate = value;
                        OnPropertyChanged("TransactionDate");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// One amount per entry; this class has no Paid partner for it.
                /// </summary>
                private double? _igstTax;
                [DefaultValue(0)]
                public double? IGSTTax
                {
                    get
                    {
                        return _igstTax;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstTax, value))
                        {
                            return;
                        }
                        _igstTax = value;
                        OnPropertyChanged("IGSTTax");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Keeps the IGSTIntrest spelling in both the property and the event name.
                /// </summary>
                private double? _igstIntrest;
                [DefaultValue(0)]
                public double? IGSTIntrest
                {
                    get
                    {
                        return _igstIntrest;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstIntrest, value))
                        {
                            return;
                        }
                        _igstIntrest = value;
                        OnPropertyChanged("IGSTIntrest");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Starts null; DefaultValue(0) only adds metadata.
                /// </summary>
                private double? _igstPenalty;
                [DefaultValue(0)]
                public double? IGSTPenalty
                {
                    get
                    {
                        return _igstPenalty;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstPenalty, value))
                        {
                            return;
                        }
                        _igstPenalty = value;
                        OnPropertyChanged("IGSTPenalty");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Independent amount; not added into IGSTTotal.
                /// </summary>
                private double? _igstFees;
                [DefaultValue(0)]
                public double? IGSTFees
                {
                    get
                    {
                        return _igstFees;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstFees, value))
                        {
                            return;
                        }
                        _igstFees = value;
                        OnPropertyChanged("IGSTFees");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Assigning null over a stored value raises IGSTOther.
                /// </summary>
                private double? _igstOther;
                [DefaultValue(0)]
                public double? IGSTOther
                {
                    get
                    {
                        return _igstOther;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstOther, value))
                        {
                            return;
                        }
                        _igstOther = value;
                        OnPropertyChanged("IGSTOther");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Caller-assigned. With IGSTTax 40 and IGSTIntrest 2, it still holds whatever was
                /// last set, not 42.
                /// </summary>
                private double? _igstTotal;
                [DefaultValue(0)]
                public double? IGSTTotal
                {
                    get
                    {
                        return _igstTotal;
                    }

                    set
                    {
                        if (Nullable.Equals(_igstTotal, value))
                        {
                            return;
                        }
                        _igstTotal = value;
                        OnPropertyChanged("IGSTTotal");
                    }
                }
                #endregion

                #region

                /// <summary>
                /// The CGST block of a paid entry; each amount is set and reported separately.
                /// </summary>
                private double? _cgstTax;
                [DefaultValue(0)]
                public double? CGSTTax
                {
                    get
                    {
                        return _cgstTax;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstTax, value))
                        {
                            return;
                        }
                        _cgstTax = value;
                        OnPropertyChanged("CGSTTax");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Event name uses the CGSTIntrest spelling.
                /// </summary>
                private double? _cgstIntrest;
                [DefaultValue(0)]
                public double? CGSTIntrest
                {
                    get
                    {
                        return _cgstIntrest;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstIntrest, value))
                        {
                            return;
                        }
                        _cgstIntrest = value;
                        OnPropertyChanged("CGSTIntrest");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Equal doubles return early, and -0.0 over 0.0 is treated as equal.
                /// </summary>
                private double? _cgstPenalty;
                [DefaultValue(0)]
                public double? CGSTPenalty
                {
                    get
                    {
                        return _cgstPenalty;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstPenalty, value))
                        {
                            return;
                        }
                        _cgstPenalty = value;
                        OnPropertyChanged("CGSTPenalty");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Not summed into CGSTTotal.
                /// </summary>
                private double? _cgstFees;
                [DefaultValue(0)]
                public double? CGSTFees
                {
                    get
                    {
                        return _cgstFees;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstFees, value))
                        {
                            return;
                        }
                        _cgstFees = value;
                        OnPropertyChanged("CGSTFees");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// An independent catch-all amount.
                /// </summary>
                private double? _cgstOther;
                [DefaultValue(0)]
                public double? CGSTOther
                {
                    get
                    {
                        return _cgstOther;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstOther, value))
                        {
                            return;
                        }
                        _cgstOther = value;
                        OnPropertyChanged("CGSTOther");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Caller-assigned, not derived from the CGST amounts above.
                /// </summary>
                private double? _cgstTotal;
                [DefaultValue(0)]
                public double? CGSTTotal
                {
                    get
                    {
                        return _cgstTotal;
                    }

                    set
                    {
                        if (Nullable.Equals(_cgstTotal, value))
                        {
                            return;
                        }
                        _cgstTotal = value;
                        OnPropertyChanged("CGSTTotal");
                    }
                }
                #endregion

                #region

                /// <summary>
                /// The SGST block mirrors the CGST block of this class.
                /// </summary>
                private double? _sgstTax;
                [DefaultValue(0)]
                public double? SGSTTax
                {
                    get
                    {
                        return _sgstTax;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstTax, value))
                        {
                            return;
                        }
                        _sgstTax = value;
                        OnPropertyChanged("SGSTTax");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Spelled SGSTIntrest in the event as well.
                /// </summary>
                private double? _sgstIntrest;
                [DefaultValue(0)]
                public double? SGSTIntrest
                {
                    get
                    {
                        return _sgstIntrest;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstIntrest, value))
                        {
                            return;
                        }
                        _sgstIntrest = value;
                        OnPropertyChanged("SGSTIntrest");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Starts null until assigned.
                /// </summary>
                private double? _sgstPenalty;
                [DefaultValue(0)]
                public double? SGSTPenalty
                {
                    get
                    {
                        return _sgstPenalty;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstPenalty, value))
                        {
                            return;
                        }
                        _sgstPenalty = value;
                        OnPropertyChanged("SGSTPenalty");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Not summed into SGSTTotal.
                /// </summary>
                private double? _sgstFees;
                [DefaultValue(0)]
                public double? SGSTFees
                {
                    get
                    {
                        return _sgstFees;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstFees, value))
                        {
                            return;
                        }
                        _sgstFees = value;
                        OnPropertyChanged("SGSTFees");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Changing it raises only SGSTOther.
                /// </summary>
                private double? _sgstOther;
                [DefaultValue(0)]
                public double? SGSTOther
                {
                    get
                    {
                        return _sgstOther;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstOther, value))
                        {
                            return;
                        }
                        _sgstOther = value;
                        OnPropertyChanged("SGSTOther");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Caller-assigned; it need not equal the sum of the SGST amounts.
                /// </summary>
                private double? _sgstTotal;
                [DefaultValue(0)]
                public double? SGSTTotal
                {
                    get
                    {
                        return _sgstTotal;
                    }

                    set
                    {
                        if (Nullable.Equals(_sgstTotal, value))
                        {
                            return;
                        }
                        _sgstTotal = value;
                        OnPropertyChanged("SGSTTotal");
                    }
                }
                #endregion

                #region

                /// <summary>
                /// The Cess block, with the same rules as the other heads.
                /// </summary>
                private double? _cessTax;
                [DefaultValue(0)]
                public double? CessTax
                {
                    get
                    {
                        return _cessTax;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessTax, value))
                        {
                            return;
                        }
                        _cessTax = value;
                        OnPropertyChanged("CessTax");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// The CessIntrest spelling carries into the event name.
                /// </summary>
                private double? _cessIntrest;
                [DefaultValue(0)]
                public double? CessIntrest
                {
                    get
                    {
                        return _cessIntrest;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessIntrest, value))
                        {
                            return;
                        }
                        _cessIntrest = value;
                        OnPropertyChanged("CessIntrest");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Two nulls are equal, so setting null on a fresh row raises nothing.
                /// </summary>
                private double? _cessPenalty;
                [DefaultValue(0)]
                public double? CessPenalty
                {
                    get
                    {
                        return _cessPenalty;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessPenalty, value))
                        {
                            return;
                        }
                        _cessPenalty = value;
                        OnPropertyChanged("CessPenalty");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Not added into CessTotal.
                /// </summary>
                private double? _cessFees;
                [DefaultValue(0)]
                public double? CessFees
                {
                    get
                    {
                        return _cessFees;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessFees, value))
                        {
                            return;
                        }
                        _cessFees = value;
                        OnPropertyChanged("CessFees");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Reports only its own change.
                /// </summary>
                private double? _cessOther;
                [DefaultValue(0)]
                public double? CessOther
                {
                    get
                    {
                        return _cessOther;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessOther, value))
                        {
                            return;
                        }
                        _cessOther = value;
                        OnPropertyChanged("CessOther");
                    }
                }
                #endregion
                #region

                /// <summary>
                /// Caller-assigned and not recalculated from the Cess amounts.
                /// </summary>
                private double? _cessTotal;
                [DefaultValue(0)]
                public double? CessTotal
                {
                    get
                    {
                        return _cessTotal;
                    }

                    set
                    {
                        if (Nullable.Equals(_cessTotal, value))
                        {
                            return;
                        }
                        _cessTotal = value;
                        OnPropertyChanged("CessTotal");
                    }
                }
                #endregion
                #region
                /// <summary>
                /// Each TaxPaidEntrieSummary instance has its own listeners; the owning
                /// Gstr4Summary does not relay them.
                /// </summary>
                [NonSerialized]
                private PropertyChangedEventHandler _propertyChanged;
                public event PropertyChangedEventHandler PropertyChanged
                {
                    add
                    {
                        PropertyChangedEventHandler p;
                        PropertyChangedEventHandler n = _propertyChanged;
                        do
                        {
                            p = n;
                            PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Combine(p, value);
                            // The list is stored only if unchanged since it was read; otherwise
                            // the combine is redone.
                            n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                        }
                        while (n != p);
                    }

                    remove
                    {
                        PropertyChangedEventHandler p;
                        PropertyChangedEventHandler n = _propertyChanged;
                        do
                        {
                            p = n;
                            PropertyChangedEventHandler q = (PropertyChangedEventHandler)Delegate.Remove(p, value);
                            // Removing an absent handler leaves the list unchanged and ends the
                            // loop after one pass.
                            n = System.Threading.Interlocked.CompareExchange(ref _propertyChanged, q, p);
                        }
                        while (n != p);
                    }
                }

                #endregion
                #region OnPropertyChanged
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // The local copy prevents a null call when the last handler is removed on
                    // another thread between the check and the invocation.
                    PropertyChangedEventHandler h = _propertyChanged;
                    if (h != null)
                    {
                        // Handlers run synchronously. An exception from one stops the later
                        // handlers and reaches the setter's caller, after the field has already
                        // been updated.
                        h(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
                #endregion
            }
            #endregion
        }
        #endregion
    }
    #endregion
}
