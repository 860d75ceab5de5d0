/*
 * Defines a three-level data model under a return, mapped to four tables through data-annotation
 * attributes. A return owns Gstr1ASummary rows, each Gstr1ASummary owns SectionSummary rows, and
 * each SectionSummary owns CounterPartySummary rows. Each child points at its parent through an
 * int property, and the parent names that property in the ForeignKey attribute on its collection,
 * so the key chain runs Gstr1ARetId, then ResponseId, then SummaryId. The three nested summary
 * types raise PropertyChanged from every setter, but only when the new value differs from the
 * stored one; the top-level return raises no notifications. No type here computes anything, so
 * totals and checksums are kept exactly as assigned.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    /// <summary>
    /// Root entity with its own table. It has no change notification, so a bound view won't refresh
    /// when ClientId, FilingPeriod or SummaryAsOnDate changes.
    /// </summary>
    [Table("FormGstr1AReturn")]
    public class Gstr1AReturn
    {
        /// <summary>
        /// Primary key of the return. Each Gstr1ASummary stores this value in its own Gstr1ARetId
        /// to link back.
        /// </summary>
        [Key]
        public int Gstr1ARetId { get; set; }

        #region Member Variables

        /// <summary>
        /// The properties below read and write these fields with no checks, so a null or empty
        /// FilingPeriod is stored as given.
        /// </summary>
        int _clientId;
        string _filingPeriod;
        Nullable<System.DateTime> _summaryAsOnDate;
        
        /// <summary>
        /// On a collection, ForeignKey names a property of the dependent type. This relationship is
        /// therefore keyed by Gstr1ASummary.Gstr1ARetId, not by a column on this table. As an
        /// auto-property it starts as null until it is assigned or loaded.
        /// </summary>
        [ForeignKey("Gstr1ARetId")]
        public virtual ObservableCollection<Gstr1ASummary> Gstr1ASummaries { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Stored with no range check, so zero or a negative id is accepted.
        /// </summary>
        public int ClientId
        {
            get
            {
                return _clientId;
            }
            set
            {
                _clientId = value;
            }
        }

        public string FilingPeriod
        {
            get
            {
                return _filingPeriod;
            }
            set
            {
                _filingPeriod = value;
            }
        }

        /// <summary>
        /// Null means no as-on date has been set, and the property passes null through unchanged.
        /// </summary>
        public Nullable<System.DateTime> SummaryAsOnDate
        {
            get
            {
                return _summaryAsOnDate;
            }
            set
            {
                _summaryAsOnDate = value;
            }
        }

        #endregion
        
        /// <summary>
        /// Nested inside Gstr1AReturn only for scoping. It has its own table and is linked to the
        /// return only through Gstr1ARetId. Every setter follows one pattern: compare, return early
        /// when equal, assign, then raise PropertyChanged with the property's name.
        /// </summary>
        [Table("FormGstr1ARetSummary")]
        public class Gstr1ASummary : INotifyPropertyChanged
        {
            #region Member Variables

            /// <summary>
            /// Backs the ResponseId key, not a property named SummaryId.
            /// </summary>
            int _summaryId;
            int _gstr1ARetId;
            string _gstin;
            string _returnPeriod;
            string _summaryType;
            string _checkSum;
            /// <summary>
            /// Backs SectionSummaries and stays null until a collection is assigned.
            /// </summary>
            ObservableCollection<SectionSummary> _sectionSummaries;

            #endregion

            #region Properties

            /// <summary>
            /// Primary key of this row. Each SectionSummary stores it in its own ResponseId, as
            /// named by the ForeignKey on SectionSummaries.
            /// </summary>
            [Key]
            public int ResponseId
            {
                get
                {
                    return _summaryId;
                }
                set
                {
                    // Returning early on an equal value means listeners only see real changes. For
                    // example, setting 5 over 5 raises nothing.
                    if (_summaryId == value)
                        return;

                    _summaryId = value;

                    // The string passed must match the property name exactly, or listeners that
                    // filter by name will miss the change.
                    OnPropertyChanged("ResponseId");
                }
            }

            /// <summary>
            /// Links to the parent return's key. An int can't be null, so Required never rejects it
            /// and 0 passes validation.
            /// </summary>
            [Required]
            public int Gstr1ARetId
            {
                get
                {
                    return _gstr1ARetId;
                }
                set
                {
                    if (_gstr1ARetId == value)
                        return;

                    _gstr1ARetId = value;

                    OnPropertyChanged("Gstr1ARetId");
                }
            }

            /// <summary>
            /// MaxLength only sets column-size and validation metadata. The setter itself stores a
            /// longer string without complaint.
            /// </summary>
            [MaxLength(15)]
            public string GSTIN
            {
                get
                {
                    return _gstin;
                }
                set
                {
                    // Ordinal comparison is case-sensitive, so changing "ab" to "AB" raises an
                    // event. Two null values count as equal and raise nothing.
                    if (string.Equals(_gstin, value, System.StringComparison.Ordinal))
                        return;

                    _gstin = value;

                    OnPropertyChanged("GSTIN");
                }
            }

            public string ReturnPeriod
            {
                get
                {
                    return _returnPeriod;
                }
                set
                {
                    if (string.Equals(_returnPeriod, value, System.StringComparison.Ordinal))
                        return;

                    _returnPeriod = value;

                    OnPropertyChanged("ReturnPeriod");
                }
            }

            public string SummaryType
            {
                get
                {
                    return _summaryType;
                }
                set
                {
                    if (string.Equals(_summaryType, value, System.StringComparison.Ordinal))
                        return;

                    _summaryType = value;

                    OnPropertyChanged("SummaryType");
                }
            }

            /// <summary>
            /// Stored as given. Nothing here computes the checksum or checks it against the section
            /// data.
            /// </summary>
            public string CheckSum
            {
                get
                {
                    return _checkSum;
                }
                set
                {
                    if (string.Equals(_checkSum, value, System.StringComparison.Ordinal))
                        return;

                    _checkSum = value;

                    OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// Keyed by SectionSummary.ResponseId, which holds this row's ResponseId.
            /// </summary>
            [ForeignKey("ResponseId")]
            public virtual ObservableCollection<SectionSummary> SectionSummaries
            {
                get
                {
                    return _sectionSummaries;
                }
                set
                {
                    // object.Equals on a collection compares references. Assigning the same
                    // instance raises nothing, but a new collection with identical items still
                    // raises. Adding or removing items raises the collection's own
                    // CollectionChanged, not this PropertyChanged.
                    if (object.Equals(_sectionSummaries, value))
                        return;

                    _sectionSummaries = value;

                    OnPropertyChanged("SectionSummaries");
                }
            }

            #endregion

            #region INotifyPropertyChanged Implementation
/// <summary>
/// NonSerialized on the event's backing field keeps subscribers out of binary serialization of the
/// entity.
/// </summary>
[field: System.NonSerialized]
public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Public and virtual, so outside code can raise a notification and derived types can
            /// intercept it. With no subscribers the call does nothing.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion

            /// <summary>
            /// Nested inside Gstr1ASummary and reached from outside as
            /// Gstr1AReturn.Gstr1ASummary.SectionSummary. It declares its own event and helper, so
            /// its notifications reach only its own subscribers.
            /// </summary>
            [Table("FormGstr1ARetSecSummary")]
            public class SectionSummary : INotifyPropertyChanged
            {
                #region Member Variables

                /// <summary>
                /// _summaryId backs the SummaryId key. _summaryRetId backs ResponseId, the link to
                /// the parent Gstr1ASummary.
                /// </summary>
                int _summaryId;
                int _summaryRetId;
                string _sectionName;
                string _checkSum;
                int _totalRecordCount;
                /// <summary>
                /// The nullable totals start as null. The DefaultValue(0) attribute on their
                /// properties is metadata only and doesn't set them to 0.
                /// </summary>
                Nullable<double> _totalRecordsValue;
                Nullable<double> _totalIgst;
                Nullable<double> _totalCgst;
                Nullable<double> _totalSgst;
                Nullable<double> _totalCess;
                Nullable<double> _totalTaxableValue;
                ObservableCollection<CounterPartySummary> _counterPartySummaries;

                #endregion

                #region Properties

                /// <summary>
                /// Primary key of the section. CounterPartySummary rows store it in their own
                /// SummaryId.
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
                            return;

                        _summaryId = value;

                        OnPropertyChanged("SummaryId");
                    }
                }

                /// <summary>
                /// Holds the parent's ResponseId key. Both types have a property of this name with
                /// different roles: the key on Gstr1ASummary, the link here.
                /// </summary>
                [Required]
                public int ResponseId
                {
                    get
                    {
                        return _summaryRetId;
                    }
                    set
                    {
                        if (_summaryRetId == value)
                            return;

                        _summaryRetId = value;

                        OnPropertyChanged("ResponseId");
                    }
                }

                /// <summary>
                /// Metadata length limit only; the setter stores any length.
                /// </summary>
                [MaxLength(15)]
                public string SectionName
                {
                    get
                    {
                        return _sectionName;
                    }
                    set
                    {
                        if (string.Equals(_sectionName, value, System.StringComparison.Ordinal))
                            return;

                        _sectionName = value;

                        OnPropertyChanged("SectionName");
                    }
                }

                public string CheckSum
                {
                    get
                    {
                        return _checkSum;
                    }
                    set
                    {
                        if (string.Equals(_checkSum, value, System.StringComparison.Ordinal))
                            return;

                        _checkSum = value;

                        OnPropertyChanged("CheckSum");
                    }
                }

                /// <summary>
                /// DefaultValue describes a default to designers and serializers but assigns
                /// nothing. An int field already starts at 0.
                /// </summary>
                [DefaultValue(0)]
                public int TotalRecordCount
                {
                    get
                    {
                        return _totalRecordCount;
                    }
                    set
                    {
                        if (_totalRecordCount == value)
                            return;

                        _totalRecordCount = value;

                        OnPropertyChanged("TotalRecordCount");
                    }
                }

                [DefaultValue(0)]
                public Nullable<double> TotalRecordsValue
                {
                    get
                    {
                        return _totalRecordsValue;
                    }
                    set
                    {
                        // Nullable Equals treats two nulls as equal and null as unequal to any
                        // number. Moving from null to 0 raises an event, while setting 0 again
                        // doesn't. NaN equals NaN under double.Equals, so assigning NaN twice
                        // raises once.
                        if (_totalRecordsValue.Equals(value))
                            return;

                        _totalRecordsValue = value;

                        OnPropertyChanged("TotalRecordsValue");
                    }
                }

                /// <summary>
                /// No check ties this total to the other tax totals or to the counterparty rows;
                /// each total is stored on its own.
                /// </summary>
                [DefaultValue(0)]
                public Nullable<double> TotalIgst
                {
                    get
                    {
                        return _totalIgst;
                    }
                    set
                    {
                        if (_totalIgst.Equals(value))
                            return;

                        _totalIgst = value;

                        OnPropertyChanged("TotalIgst");
                    }
                }

                [DefaultValue(0)]
                public Nullable<double> TotalCgst
                {
                    get
                    {
                        return _totalCgst;
                    }
                    set
                    {
                        if (_totalCgst.Equals(value))
                            return;

                        _totalCgst = value;

                        OnPropertyChanged("TotalCgst");
                    }
                }

                [DefaultValue(0)]
                public Nullable<double> TotalSgst
                {
                    get
                    {
                        return _totalSgst;
                    }
                    set
                    {
                        if (_totalSgst.Equals(value))
                            return;

                        _totalSgst = value;

                        OnPropertyChanged("TotalSgst");
                    }
                }

                [DefaultValue(0)]
                public Nullable<double> TotalCess
                {
                    get
                    {
                        return _totalCess;
                    }
                    set
                    {
                        if (_totalCess.Equals(value))
                            return;

                        _totalCess = value;

                        OnPropertyChanged("TotalCess");
                    }
                }

                [DefaultValue(0)]
                public Nullable<double> TotalTaxableValue
                {
                    get
                    {
                        return _totalTaxableValue;
                    }
                    set
                    {
                        if (_totalTaxableValue.Equals(value))
                            return;

                        _totalTaxableValue = value;

                        OnPropertyChanged("TotalTaxableValue");
                    }
                }

                /// <summary>
                /// Keyed by CounterPartySummary.SummaryId, which holds this section's SummaryId.
                /// </summary>
                [ForeignKey("SummaryId")]
                public virtual ObservableCollection<CounterPartySummary> CounterPartySummaries
                {
                    get
                    {
                        return _counterPartySummaries;
                    }
                    set
                    {
                        // Reference comparison, as for SectionSummaries: only a different
                        // collection instance raises an event.
                        if (object.Equals(_counterPartySummaries, value))
                            return;

                        _counterPartySummaries = value;

                        OnPropertyChanged("CounterPartySummaries");
                    }
                }

                #endregion
                
                /// <summary>
                /// Innermost level, one row per counterparty within a section. Its setters use the
                /// same compare-assign-raise pattern as the outer types, with the assignment and
                /// raise written on one line.
                /// </summary>
                [Table("FormGstr1AReturnCounterPartySummary")]
                public class CounterPartySummary : INotifyPropertyChanged
                {
                    #region Member Variables

                    /// <summary>
                    /// _cPartyId backs CounterPartyId, and _sumRetId backs SummaryId, the link to
                    /// the parent section.
                    /// </summary>
                    int _cPartyId;
                    int _sumRetId;
                    string _ctin;
                    string _sumChkSum;
                    int _totRecCount;
                    Nullable<double> _totRecValue;
                    Nullable<double> _totIgst;
                    Nullable<double> _totCgst;
                    Nullable<double> _totSgst;
                    Nullable<double> _totCess;
                    Nullable<double> _totTaxableValue;

                    #endregion

                    #region Properties

                    [Key]
                    public int CounterPartyId
                    {
                        get
                        {
                            return _cPartyId;
                        }
                        set
                        {
                            if (_cPartyId == value)
                                return;

                            // The event is raised after the assignment, so a handler that reads
                            // CounterPartyId sees the new value.
                            _cPartyId = value;  OnPropertyChanged("CounterPartyId");
                        }
                    }

                    /// <summary>
                    /// Link to the parent SectionSummary's key. Required can't reject an int, so 0
                    /// is accepted.
                    /// </summary>
                    [Required]
                    public int SummaryId
                    {
                        get
                        {
                            return _sumRetId;
                        }
                        set
                        {
                            if (_sumRetId == value)
                                return;

                            _sumRetId = value;  OnPropertyChanged("SummaryId");
                        }
                    }

                    /// <summary>
                    /// MaxLength(15) is metadata only; the setter stores any length.
                    /// </summary>
                    [MaxLength(15)]
                    public string CTIN
                    {
                        get
                        {
                            return _ctin;
                        }
                        set
                        {
                            // Ordinal and case-sensitive, so a CTIN that differs only in case
                            // counts as a change.
                            if (string.Equals(_ctin, value, System.StringComparison.Ordinal))
                                return;

                            _ctin = value;  OnPropertyChanged("CTIN");
                        }
                    }

                    public string CheckSum
                    {
                        get
                        {
                            return _sumChkSum;
                        }
                        set
                        {
                            if (string.Equals(_sumChkSum, value, System.StringComparison.Ordinal))
                                return;

                            // Stored as given, with no link to the parent section's CheckSum.
                            _sumChkSum = value; OnPropertyChanged("CheckSum");
                        }
                    }

                    [DefaultValue(0)]
                    public int TotalRecordCount
                    {
                        get
                        {
                            return _totRecCount;
                        }
                        set
                        {
                            if (_totRecCount == value)
                                return;

                            // Any int is accepted, including negatives.
                            _totRecCount = value;   OnPropertyChanged("TotalRecordCount");
                        }
                    }

                    [DefaultValue(0)]
                    public Nullable<double> TotalRecordsValue
                    {
                        get
                        {
                            return _totRecValue;
                        }
                        set
                        {
                            // Same nullable comparison as in SectionSummary: null to 0 raises an
                            // event, and 0 to 0 doesn't.
                            if (_totRecValue.Equals(value))
                                return;

                            _totRecValue = value;   OnPropertyChanged("TotalRecordsValue");
                        }
                    }

                    [DefaultValue(0)]
                    public Nullable<double> TotalIgst
                    {
                        get
                        {
                            return _totIgst;
                        }
                        set
                        {
                            if (_totIgst.Equals(value))
                                return;

                            _totIgst = value;   OnPropertyChanged("TotalIgst");
                        }
                    }

                    [DefaultValue(0)]
                    public Nullable<double> TotalCgst
                    {
                        get
                        {
                            return _totCgst;
                        }
                        set
                        {
                            if (_totCgst.Equals(value))
                                return;

                            _totCgst = value;   OnPropertyChanged("TotalCgst");
                        }
                    }

                    [DefaultValue(0)]
                    public Nullable<double> TotalSgst
                    {
                        get
                        {
                            return _totSgst;
                        }
                        set
                        {
                            if (_totSgst.Equals(value))
                                return;

                            _totSgst = value;   OnPropertyChanged("TotalSgst");
                        }
                    }

                    [DefaultValue(0)]
                    public Nullable<double> TotalCess
                    {
                        get
                        {
                            return _totCess;
                        }
                        set
                        {
                            if (_totCess.Equals(value))
                                return;

                            _totCess = value;   OnPropertyChanged("TotalCess");
                        }
                    }

                    [DefaultValue(0)]
                    public Nullable<double> TotalTaxableValue
                    {
                        get
                        {
                            return _totTaxableValue;
                        }
                        set
                        {
                            if (_totTaxableValue.Equals(value))
                                return;

                            _totTaxableValue = value;   OnPropertyChanged("TotalTaxableValue");
                        }
                    }

                    #endregion

                    #region INotifyPropertyChanged Implementation
                    /// <summary>
                    /// Each nested type declares its own event, so a subscriber to a section sees
                    /// none of its counterparties' changes.
                    /// </summary>
                    [field: System.NonSerialized]
                    public event PropertyChangedEventHandler PropertyChanged;
                    /// <summary>
                    /// Invoked synchronously, so every handler runs before the calling setter
                    /// returns.
                    /// </summary>
                    public virtual void OnPropertyChanged(string propertyName)
                    {
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                        }
                    }
                    #endregion
                }

                #region INotifyPropertyChanged Implementation
                /// <summary>
                /// This event and helper belong to SectionSummary. They come after the nested
                /// CounterPartySummary class in the source but are not shared with it.
                /// </summary>
                [field: System.NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;
                /// <summary>
                /// Runs handlers on the calling thread before the setter returns; with no
                /// subscribers it does nothing.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
                #endregion
            }
        }
    }
}
