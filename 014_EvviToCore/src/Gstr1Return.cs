/*
 * Models one GSTR-1 return summary as a tree of nested classes. A mapper that reads data
 * annotations can store the tree across linked tables, and bound views can watch it through
 * INotifyPropertyChanged. A Gstr1Return holds Gstr1Summary rows. Each summary holds section,
 * nil-section and document-issue rows, each section holds counterparty, state-code, type and
 * sub-section rows, and each sub-section holds its own counterparty and state-code rows. Every
 * child points at its parent through an integer property named like the parent's key, and every
 * setter stores and announces a value only when it differs from the one already held. No type
 * computes, sums or checks any figure; each one keeps exactly what it is given.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    /// <summary>
    /// This class is used to store the GSTR-1 retrun summary of all the sections
    /// </summary>
    [Table("FormGstr1Return")]
    public class Gstr1Return : INotifyPropertyChanged
    {
        #region Summary properties

        /// <summary>
        /// Backing fields for the properties below. Writing one of these directly from inside the
        /// class skips both the equality guard and the notification, so a bound view would keep
        /// showing the old value.
        /// </summary>
        private int _Gstr1RetId;
        private int _ClientId;
        /// <summary>
        /// String fields start as null, so FormName and FilingPeriod read null on a new return
        /// until something assigns them.
        /// </summary>
        private string _FormName;
        private string _FilingPeriod;
        /// <summary>
        /// Nullable, so a return whose summary date was never set holds no value at all rather than
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _SummaryAsOnDate;
        /// <summary>
        /// Starts null and is never created anywhere in this class. Calling Add through
        /// Gstr1Summaries before a collection has been assigned, by code or by the mapper, throws
        /// NullReferenceException.
        /// </summary>
        private ObservableCollection<Gstr1Summary> _Gstr1Summaries;


        /// <summary>
        /// Primary key of the FormGstr1Return row. Each Gstr1Summary stores this number in its own
        /// Gstr1RetId, so changing it on a return that already has summaries leaves those rows
        /// holding the old number.
        /// </summary>
        [Key]
        public int Gstr1RetId
        {
            get { return _Gstr1RetId; }
            set
            {
                // Equal values return early. On a fresh object, assigning 0 does nothing, while
                // assigning 42 stores it and raises Gstr1RetId once.
                if (_Gstr1RetId == value)
                {
                    return;
                }
                else
                {
                    // The field is written before the event, so any handler that reads Gstr1RetId
                    // sees the new value rather than the old one.
                    _Gstr1RetId = value;
                    // The property name is passed as a literal. Renaming the property without
                    // editing this string leaves listeners waiting on a name that is never raised.
                    OnPropertyChanged("Gstr1RetId");
                }
            }
        }

        /// <summary>
        /// Plain int with no annotation. Under mapping conventions it becomes an ordinary
        /// non-nullable column, and nothing here ties it to a client entity or checks that one
        /// exists.
        /// </summary>
        public int ClientId
        {
            get { return _ClientId; }
            set
            {
                // Setting ClientId from 7 to 7 is ignored; setting it from 7 to 8 stores 8 and
                // raises ClientId.
                if (_ClientId == value)
                {
                    return;
                }
                else
                {
                    _ClientId = value;
                    OnPropertyChanged("ClientId");
                }
            }
        }

        public string FormName
        {
            get
            {
                return _FormName;
            }

            set
            {
                // Ordinal comparison is case-sensitive and culture-free, so changing FormName from
                // abc to ABC counts as a change and raises the event. Two nulls compare equal and
                // raise nothing.
                if (String.Equals(_FormName, value, StringComparison.Ordinal))
                {
                    return;
                }

                // Stored exactly as given, with no trimming, length check or validation.
                _FormName = value;
                OnPropertyChanged("FormName");
            }
        }

        public string FilingPeriod
        {
            get
            {
                return _FilingPeriod;
            }

            set
            {
                // Compared like FormName. The period is kept as opaque text and never parsed, so
                // no format is enforced, and values that differ in a single character are treated
                // as different.
                if (String.Equals(_FilingPeriod, value, StringComparison.Ordinal))
                {
                    return;
                }

                _FilingPeriod = value;
                OnPropertyChanged("FilingPeriod");
            }
        }
        public DateTime? SummaryAsOnDate
        {
            get
            {
                return _SummaryAsOnDate;
            }

            set
            {
                // Nullable.Equals treats two nulls as equal and a null against a date as unequal.
                // For two dates it uses DateTime equality, which compares ticks and ignores Kind.
                // So assigning a UTC value with the same ticks as a stored local value raises
                // nothing, and the stored Kind stays local.
                if (Nullable.Equals(_SummaryAsOnDate, value))
                {
                    return;
                }

                // Clearing the date means assigning null, which replaces any stored date and
                // raises SummaryAsOnDate once.
                _SummaryAsOnDate = value;
                OnPropertyChanged("SummaryAsOnDate");
            }
        }

        /// <summary>
        /// On a collection navigation, this attribute names the foreign-key property on the child
        /// type, here Gstr1Summary.Gstr1RetId. The mapper then joins each summary row to this
        /// return by that column instead of inventing one. The property is virtual so that a mapper
        /// which builds proxy subclasses can override it.
        /// </summary>
        [ForeignKey("Gstr1RetId")]
        public virtual ObservableCollection<Gstr1Summary> Gstr1Summaries
        {
            get
            {
                return _Gstr1Summaries;
            }
            set
            {
                // The static Equals falls back to reference equality for ObservableCollection, so
                // only handing over a different instance raises Gstr1Summaries. Add, Remove or
                // Clear on the current collection raise that collection's CollectionChanged and
                // nothing here.
                if (Equals(_Gstr1Summaries, value))
                {
                    return;
                }
                else
                {
                    // Handlers that a caller attached to the old collection's CollectionChanged
                    // stay on that old instance. They must be attached again to the new one to
                    // keep hearing about items.
                    _Gstr1Summaries = value;
                    OnPropertyChanged("Gstr1Summaries");
                }
            }
        }

        #endregion

        #region Child Table Properties
        /// <summary>
        /// Nested in Gstr1Return only for naming: it holds no reference to an enclosing instance,
        /// and outside code writes Gstr1Return.Gstr1Summary. Each instance is one
        /// FormGstr1ReturnSummary row, tied upward by Gstr1RetId and downward by its own
        /// ResponseId.
        /// </summary>
        [Table("FormGstr1ReturnSummary")]
        public class Gstr1Summary : INotifyPropertyChanged
        {
            #region Properties
            /// <summary>
            /// This row's key. Section, nil-section and document-issue rows copy it into their own
            /// ResponseId.
            /// </summary>
            private int _ResponseId;
            /// <summary>
            /// The upward link. It shares a name with the outer class's key field but is a separate
            /// field on a separate object, and the setter below never looks at any Gstr1Return.
            /// </summary>
            private int _Gstr1RetId;
            private string _GSTIN;
            private string _ReturnPeriod;
            private string _SummaryType;
            /// <summary>
            /// A byte rather than a bool, so any value from 0 to 255 can be held; this class gives
            /// no meaning to any particular value.
            /// </summary>
            private byte _IsNil;
            /// <summary>
            /// Also a byte. The setter accepts 2 or 200 as readily as 0 or 1.
            /// </summary>
            private byte _NewSummaryFlag;
            private string _CheckSum;
            /// <summary>
            /// All three child collections start null and stay null until assigned.
            /// </summary>
            private ObservableCollection<SectionSummary> _SectionSummaries;
            private ObservableCollection<NilSecSummary> _NilSectionSummaries;
            private ObservableCollection<DocIssueSecSummary> _DocIssueSectionSummaries;

            /// <summary>
            /// ResponseId, not Gstr1RetId, identifies this row, so several summaries may share one
            /// Gstr1RetId and still be distinct rows.
            /// </summary>
            [Key]
            public int ResponseId
            {
                get { return _ResponseId; }
                set
                {
                    if (_ResponseId == value)
                    {
                        return;
                    }
                    else
                    {
                        // Changing the key of a summary that already has children does not touch
                        // their ResponseId values; they keep the old number.
                        _ResponseId = value;
                        OnPropertyChanged("ResponseId");
                    }
                }
            }

            /// <summary>
            /// Required rejects only null for a non-string value, so on an int it never fails. A
            /// new summary still holding 0 passes annotation validation.
            /// </summary>
            [Required]
            public int Gstr1RetId
            {
                get { return _Gstr1RetId; }
                set
                {
                    // Moving a summary from return 3 to return 4 stores 4 and raises Gstr1RetId
                    // once. Neither return's Gstr1Summaries collection is changed by this setter,
                    // so in-memory collections must be updated separately.
                    if (_Gstr1RetId == value)
                    {
                        return;
                    }
                    else
                    {
                        _Gstr1RetId = value;
                        OnPropertyChanged("Gstr1RetId");
                    }
                }
            }

            /// <summary>
            /// GSTIN is held as plain text with no length or character check. Because comparison is
            /// ordinal, the same letters in lower case are a different value and raise GSTIN.
            /// </summary>
            public string GSTIN
            {
                get
                {
                    return _GSTIN;
                }

                set
                {
                    if (String.Equals(_GSTIN, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _GSTIN = value;
                    OnPropertyChanged("GSTIN");
                }
            }

            /// <summary>
            /// Held apart from Gstr1Return.FilingPeriod. Nothing copies one into the other or
            /// checks that the two agree.
            /// </summary>
            public string ReturnPeriod
            {
                get
                {
                    return _ReturnPeriod;
                }

                set
                {
                    if (String.Equals(_ReturnPeriod, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _ReturnPeriod = value;
                    OnPropertyChanged("ReturnPeriod");
                }
            }

            /// <summary>
            /// Free text. The setter does not limit SummaryType to any list of values.
            /// </summary>
            public string SummaryType
            {
                get
                {
                    return _SummaryType;
                }

                set
                {
                    if (String.Equals(_SummaryType, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _SummaryType = value;
                    OnPropertyChanged("SummaryType");
                }
            }

            public byte IsNil
            {
                get { return _IsNil; }
                set
                {
                    // Byte comparison is exact: setting IsNil from 1 to 1 is ignored, and setting
                    // it from 0 to 1 raises IsNil.
                    if (_IsNil == value)
                    {
                        return;
                    }
                    else
                    {
                        _IsNil = value;
                        OnPropertyChanged("IsNil");
                    }
                }
            }

            public byte NewSummaryFlag
            {
                get { return _NewSummaryFlag; }
                set
                {
                    // NewSummaryFlag follows the same rule, so writing the value already held
                    // leaves listeners undisturbed.
                    if (_NewSummaryFlag == value)
                    {
                        return;
                    }
                    else
                    {
                        _NewSummaryFlag = value;
                        OnPropertyChanged("NewSummaryFlag");
                    }
                }
            }

            /// <summary>
            /// Stored only. This class never computes a checksum from its own fields or compares
            /// this value with anything, so editing any figure leaves CheckSum unchanged.
            /// </summary>
            public string CheckSum
            {
                get
                {
                    return _CheckSum;
                }

                set
                {
                    if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _CheckSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// Names SectionSummary.ResponseId as the column that joins each section row back to
            /// this summary's key.
            /// </summary>
            [ForeignKey("ResponseId")]
            public virtual ObservableCollection<SectionSummary> SectionSummaries
            {
                get
                {
                    return _SectionSummaries;
                }
                set
                {
                    // Reference comparison again: replacing SectionSummaries with a new collection
                    // that holds the very same items still raises the event.
                    if (Equals(_SectionSummaries, value))
                    {
                        return;
                    }
                    else
                    {
                        _SectionSummaries = value;
                        OnPropertyChanged("SectionSummaries");
                    }
                }
            }

            /// <summary>
            /// No ForeignKey attribute here, so the link rests on the mapper's naming conventions.
            /// NilSecSummary has a ResponseId property named like this class's key.
            /// </summary>
            public virtual ObservableCollection<NilSecSummary> NilSectionSummaries
            {
                get
                {
                    return _NilSectionSummaries;
                }
                set
                {
                    if (Equals(_NilSectionSummaries, value))
                    {
                        return;
                    }
                    else
                    {
                        _NilSectionSummaries = value;
                        OnPropertyChanged("NilSectionSummaries");
                    }
                }
            }

            /// <summary>
            /// Also left to convention, through DocIssueSecSummary.ResponseId, which is named like
            /// this class's key.
            /// </summary>
            public virtual ObservableCollection<DocIssueSecSummary> DocIssueSectionSummaries
            {
                get
                {
                    return _DocIssueSectionSummaries;
                }
                set
                {
                    if (Equals(_DocIssueSectionSummaries, value))
                    {
                        return;
                    }
                    else
                    {
                        _DocIssueSectionSummaries = value;
                        OnPropertyChanged("DocIssueSectionSummaries");
                    }
                }
            }



            #endregion

            #region INotifyPropertyChanged Members

            /// <summary>
            /// The field: target puts NonSerialized on the delegate field that the compiler
            /// generates for this event. A formatter that honors the attribute then skips the
            /// subscriber list rather than trying to serialize the listening objects.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Virtual, so a subclass can extend notification. The setters call it only after their
            /// equality guard passes.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The delegate is copied to a local first, so a subscriber removed on another
                // thread between the null test and the call cannot leave a null to invoke.
                var handler = PropertyChanged;
                // With no subscribers nothing happens, so setters behave the same whether or not
                // anything is bound. Handlers run synchronously on the setter's thread; if one
                // throws, the exception reaches the setter's caller after the new value has
                // already been stored.
                if (handler != null)
                  handler(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion

            /// <summary>
            /// Nested in Gstr1Summary and stored in FormGstr1ReturnSectionSummary. It is the parent
            /// of four child collections, each linked back by SummaryId. Its PropertyChanged is its
            /// own, so a change here is not reported on the owning summary.
            /// </summary>
            [Table("FormGstr1ReturnSectionSummary")]
            public class SectionSummary : INotifyPropertyChanged
            {
                #region Section Summary Properties
                /// <summary>
                /// This row's key, which counterparty, state-code, type and sub-section rows copy
                /// into their SummaryId.
                /// </summary>
                private int _SummaryId;
                /// <summary>
                /// Upward link to the owning Gstr1Summary's ResponseId.
                /// </summary>
                private int _ResponseId;
                private string _SectionName;
                private string _CheckSum;
                /// <summary>
                /// An int, so unlike the money fields it cannot be null, and a new section reads 0.
                /// </summary>
                private int _TotalRecordCount;
                /// <summary>
                /// Money fields are double?, so a new section reads null in each of them, not 0,
                /// despite the DefaultValue(0) markers on the properties.
                /// </summary>
                private double? _TotalRecordsValue;
                private double? _TotalIgst;
                private double? _TotalCgst;
                private double? _TotalSgst;
                private double? _TotalCess;
                private double? _TotalTaxableValue;
                /// <summary>
                /// The Actual fields mirror the Total fields one for one. The class keeps the two
                /// sets independent, so setting a Total figure never changes the matching Actual
                /// figure, and the reverse holds too.
                /// </summary>
                private double? _ActualTaxableValue;
                private double? _ActualRecordsValue;
                private double? _ActualIgst;
                private double? _ActualCgst;
                private double? _ActualSgst;
                private double? _ActualCess;
                /// <summary>
                /// Child collections start null, like those of Gstr1Summary.
                /// </summary>
                private ObservableCollection<CounterPartySummary> _CounterPartySummaries;
                private ObservableCollection<StateCodeSummary> _StateCodeSummaries;
                private ObservableCollection<SubSectionSummary> _SubSectionSummaries;
                private ObservableCollection<TypeSummary> _TypeSummaries;

                /// <summary>
                /// Key of this section. NilSecSummary and DocIssueSecSummary also have a key named
                /// SummaryId, but that is their own key and not a link to this class. Only the four
                /// nested child types point here through SummaryId.
                /// </summary>
                [Key]
                public int SummaryId
                {
                    get { return _SummaryId; }
                    set
                    {
                        // Same int guard as elsewhere: assigning 0 over 0 on a new object raises
                        // nothing.
                        if (_SummaryId == value)
                        {
                            return;
                        }
                        else
                        {
                            _SummaryId = value;
                            OnPropertyChanged("SummaryId");
                        }
                    }
                }

                /// <summary>
                /// Must hold the owning summary's ResponseId. Required adds no check beyond the int
                /// type, since 0 satisfies it.
                /// </summary>
                [Required]
                public int ResponseId
                {
                    get { return _ResponseId; }
                    set
                    {
                        // Re-parenting a section from summary 10 to summary 11 stores 11 and
                        // raises ResponseId. Neither summary's SectionSummaries collection is
                        // adjusted.
                        if (_ResponseId == value)
                        {
                            return;
                        }
                        else
                        {
                            _ResponseId = value;
                            OnPropertyChanged("ResponseId");
                        }
                    }
                }

                /// <summary>
                /// Free text naming the section. No allowed list exists here, and the ordinal guard
                /// treats a case-only change such as abc to ABC as a real change.
                /// </summary>
                public string SectionName
                {
                    get
                    {
                        return _SectionName;
                    }

                    set
                    {
                        if (String.Equals(_SectionName, value, StringComparison.Ordinal))
                        {
                            return;
                        }

                        _SectionName = value;
                        OnPropertyChanged("SectionName");
                    }
                }

                /// <summary>
                /// Held and announced only. Nothing recomputes it when the figures below change.
                /// </summary>
                public string CheckSum
                {
                    get
                    {
                        return _CheckSum;
                    }

                    set
                    {
                        if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                        {
                            return;
                        }

                        _CheckSum = value;
                        OnPropertyChanged("CheckSum");
                    }
                }

                /// <summary>
                /// DefaultValue is descriptive metadata for designers and serializers and runs no
                /// code. The 0 a new section reads here comes from the int field's own default.
                /// </summary>
                [DefaultValue(0)]
                public int TotalRecordCount
                {
                    get { return _TotalRecordCount; }
                    set
                    {
                        // Counts are stored as given. A caller doing TotalRecordCount++ at
                        // int.MaxValue wraps to int.MinValue in the default unchecked context, and
                        // the setter stores and announces that result.
                        if (_TotalRecordCount == value)
                        {
                            return;
                        }
                        else
                        {
                            _TotalRecordCount = value;
                            OnPropertyChanged("TotalRecordCount");
                        }
                    }
                }

                /// <summary>
                /// TotalRecordsValue reads null until it is assigned, whatever the attribute says.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalRecordsValue
                {
                    get { return _TotalRecordsValue; }
                    set
                    {
                        // For two values, Nullable.Equals uses double equality. Assigning 0.0 over
                        // -0.0 raises nothing, and assigning NaN over NaN also raises nothing,
                        // because double.Equals counts NaN equal to itself even though NaN == NaN
                        // is false.
                        if (Nullable.Equals(_TotalRecordsValue, value))
                        {
                            return;
                        }
                        else
                        {
                            _TotalRecordsValue = value;
                            OnPropertyChanged("TotalRecordsValue");
                        }
                    }
                }
                /// <summary>
                /// Holds whatever figure is assigned. It is not summed from the counterparty,
                /// state-code, sub-section or type rows under this section, so those rows and this
                /// total can disagree.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalIgst
                {
                    get { return _TotalIgst; }
                    set
                    {
                        // Going from null to 0.0 raises TotalIgst, since a value and an absence
                        // are unequal; going from 0.0 to 0.0 does not.
                        if (Nullable.Equals(_TotalIgst, value))
                        {
                            return;
                        }
                        else
                        {
                            _TotalIgst = value;
                            OnPropertyChanged("TotalIgst");
                        }
                    }
                }
                /// <summary>
                /// double keeps binary fractions. 0.1 + 0.2 is stored as 0.30000000000000004, which
                /// is unequal to 0.3, so assigning a rounded 0.3 over it raises TotalCgst.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalCgst
                {
                    get { return _TotalCgst; }
                    set
                    {
                        if (Nullable.Equals(_TotalCgst, value))
                        {
                            return;
                        }
                        else
                        {
                            _TotalCgst = value;
                            OnPropertyChanged("TotalCgst");
                        }
                    }
                }
                /// <summary>
                /// No sign or range check: -150.5 is stored and announced like any other figure.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalSgst
                {
                    get { return _TotalSgst; }
                    set
                    {
                        if (Nullable.Equals(_TotalSgst, value))
                        {
                            return;
                        }
                        else
                        {
                            _TotalSgst = value;
                            OnPropertyChanged("TotalSgst");
                        }
                    }
                }
                /// <summary>
                /// Code that adds these nullable figures must decide how to treat null, because in
                /// C# adding a null double? to 500.0 gives null, not 500.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalCess
                {
                    get { return _TotalCess; }
                    set
                    {
                        if (Nullable.Equals(_TotalCess, value))
                        {
                            return;
                        }
                        else
                        {
                            _TotalCess = value;
                            OnPropertyChanged("TotalCess");
                        }
                    }
                }
                /// <summary>
                /// Independent of the tax figures. None of TotalIgst, TotalCgst, TotalSgst or
                /// TotalCess is derived from this value, nor is this value derived from them.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalTaxableValue
                {
                    get { return _TotalTaxableValue; }
                    set
                    {
                        if (Nullable.Equals(_TotalTaxableValue, value))
                        {
                            return;
                        }
                        else
                        {
                            _TotalTaxableValue = value;
                            OnPropertyChanged("TotalTaxableValue");
                        }
                    }
                }

                /// <summary>
                /// Pairs with TotalTaxableValue by name only. Nothing compares the two, so 1000
                /// against 999.5 is not flagged here.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualTaxableValue
                {
                    get { return _ActualTaxableValue; }
                    set
                    {
                        if (Nullable.Equals(_ActualTaxableValue, value))
                        {
                            return;
                        }
                        else
                        {
                            _ActualTaxableValue = value;
                            OnPropertyChanged("ActualTaxableValue");
                        }
                    }
                }

                /// <summary>
                /// Like ActualTaxableValue, kept beside its Total counterpart with no link between
                /// them.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualRecordsValue
                {
                    get { return _ActualRecordsValue; }
                    set
                    {
                        if (Nullable.Equals(_ActualRecordsValue, value))
                        {
                            return;
                        }
                        else
                        {
                            _ActualRecordsValue = value;
                            OnPropertyChanged("ActualRecordsValue");
                        }
                    }
                }

                /// <summary>
                /// double.PositiveInfinity is accepted. A second assignment of it is ignored, as
                /// infinity equals itself.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualIgst
                {
                    get { return _ActualIgst; }
                    set
                    {
                        if (Nullable.Equals(_ActualIgst, value))
                        {
                            return;
                        }
                        else
                        {
                            _ActualIgst = value;
                            OnPropertyChanged("ActualIgst");
                        }
                    }
                }
                /// <summary>
                /// No rounding is applied: 12.345 is stored as the nearest double, not cut to two
                /// places.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualCgst
                {
                    get { return _ActualCgst; }
                    set
                    {
                        if (Nullable.Equals(_ActualCgst, value))
                        {
                            return;
                        }
                        else
                        {
                            _ActualCgst = value;
                            OnPropertyChanged("ActualCgst");
                        }
                    }
                }
                /// <summary>
                /// Precision limit: 10000000000000001.0 rounds to the same double as
                /// 10000000000000000.0, so assigning one over the other raises nothing.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualSgst
                {
                    get { return _ActualSgst; }
                    set
                    {
                        if (Nullable.Equals(_ActualSgst, value))
                        {
                            return;
                        }
                        else
                        {
                            _ActualSgst = value;
                            OnPropertyChanged("ActualSgst");
                        }
                    }
                }
                /// <summary>
                /// ActualCess reads null on a new section, not 0.
                /// </summary>
                [DefaultValue(0)]
                public double? ActualCess
                {
                    get { return _ActualCess; }
                    set
                    {
                        if (Nullable.Equals(_ActualCess, value))
                        {
                            return;
                        }
                        else
                        {
                            _ActualCess = value;
                            OnPropertyChanged("ActualCess");
                        }
                    }
                }

                /// <summary>
                /// Names CounterPartySummary.SummaryId as the column that links each counterparty
                /// row to this section's key.
                /// </summary>
                [ForeignKey("SummaryId")]
                public virtual ObservableCollection<CounterPartySummary> CounterPartySummaries
                {
                    get
                    {
                        return _CounterPartySummaries;
                    }
                    set
                    {
                        // Reference comparison: assigning the collection already held is ignored,
                        // while assigning a fresh copy raises CounterPartySummaries.
                        if (Equals(_CounterPartySummaries, value))
                        {
                            return;
                        }
                        else
                        {
                            _CounterPartySummaries = value;
                            OnPropertyChanged("CounterPartySummaries");
                        }
                    }
                }

                /// <summary>
                /// No ForeignKey attribute. StateCodeSummary.SummaryId is named like this class's
                /// key, so the link is left to convention.
                /// </summary>
                public virtual ObservableCollection<StateCodeSummary> StateCodeSummaries
                {
                    get
                    {
                        return _StateCodeSummaries;
                    }
                    set
                    {
                        if (Equals(_StateCodeSummaries, value))
                        {
                            return;
                        }
                        else
                        {
                            _StateCodeSummaries = value;
                            OnPropertyChanged("StateCodeSummaries");
                        }
                    }
                }

                /// <summary>
                /// Also left to convention, through SubSectionSummary.SummaryId. Each sub-section
                /// carries its own child collections further down.
                /// </summary>
                public virtual ObservableCollection<SubSectionSummary> SubSectionSummaries
                {
                    get
                    {
                        return _SubSectionSummaries;
                    }
                    set
                    {
                        if (Equals(_SubSectionSummaries, value))
                        {
                            return;
                        }
                        else
                        {
                            _SubSectionSummaries = value;
                            OnPropertyChanged("SubSectionSummaries");
                        }
                    }
                }

                /// <summary>
                /// Convention again, through TypeSummary.SummaryId; TypeSummary's own key is named
                /// Id.
                /// </summary>
                public virtual ObservableCollection<TypeSummary> TypeSummaries
                {
                    get
                    {
                        return _TypeSummaries;
                    }
                    set
                    {
                        if (Equals(_TypeSummaries, value))
                        {
                            return;
                        }
                        else
                        {
                            _TypeSummaries = value;
                            OnPropertyChanged("TypeSummaries");
                        }
                    }
                }
                #endregion

                #region INotifyPropertyChanged Members

                /// <summary>
                /// Each class in the tree declares its own event and helper, and none inherits from
                /// another. A change to how notification works therefore has to be made in every
                /// one of them.
                /// </summary>
                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// Inside this nested class, the unqualified name OnPropertyChanged resolves to
                /// this method, not to Gstr1Summary's. Setters here therefore raise on the
                /// SectionSummary object only.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    var handler = PropertyChanged;
                    // Passing this as the sender lets one handler attached to many sections tell
                    // which one changed.
                    if (handler != null)
                      handler(this, new PropertyChangedEventArgs(propertyName));
                }

                #endregion

                /// <summary>
                /// Child of a SectionSummary through SummaryId, with the same set of figures as its
                /// parent. It is in turn the parent of counterparty and state-code rows linked by
                /// SubSectionId, and has no type or further sub-section children.
                /// </summary>
                [Table("FormGstr1ReturnSubSectionSummary")]
                public class SubSectionSummary : INotifyPropertyChanged
                {

                    #region Properties
                    /// <summary>
                    /// This row's key, copied into SubSectionId by its counterparty and state-code
                    /// children.
                    /// </summary>
                    private int _SubSectionId;
                    /// <summary>
                    /// Here SummaryId is the upward link to a section, not this row's key.
                    /// </summary>
                    private int _SummaryId;
                    private string _SectionName;
                    private string _CheckSum;
                    private int _TotalRecordCount;
                    private double? _TotalRecordsValue;
                    private double? _TotalIgst;
                    private double? _TotalCgst;
                    private double? _TotalSgst;
                    private double? _TotalCess;
                    private double? _TotalTaxableValue;
                    private double? _ActualTaxableValue;
                    private double? _ActualRecordsValue;
                    private double? _ActualIgst;
                    private double? _ActualCgst;
                    private double? _ActualSgst;
                    private double? _ActualCess;
                    private ObservableCollection<SubSectionCounterPartySummary> _CounterPartySummaries;
                    private ObservableCollection<SubSectionStateCodeSummary> _StateCodeSummaries;

                    /// <summary>
                    /// SubSectionId, not SummaryId, identifies the row, so many sub-sections can
                    /// share one SummaryId.
                    /// </summary>
                    [Key]
                    public int SubSectionId
                    {
                        get { return _SubSectionId; }
                        set
                        {
                            if (_SubSectionId == value)
                            {
                                return;
                            }
                            else
                            {
                                _SubSectionId = value;
                                OnPropertyChanged("SubSectionId");
                            }
                        }
                    }

                    /// <summary>
                    /// Must hold the owning section's SummaryId; an int 0 still satisfies Required.
                    /// </summary>
                    [Required]
                    public int SummaryId
                    {
                        get { return _SummaryId; }
                        set
                        {
                            // Moving a sub-section from section 5 to section 6 stores 6 and raises
                            // SummaryId. The sections' SubSectionSummaries collections are left as
                            // they were.
                            if (_SummaryId == value)
                            {
                                return;
                            }
                            else
                            {
                                _SummaryId = value;
                                OnPropertyChanged("SummaryId");
                            }
                        }
                    }

                    /// <summary>
                    /// Separate from the parent section's SectionName. Setting one never updates
                    /// the other, and both use ordinal comparison.
                    /// </summary>
                    public string SectionName
                    {
                        get
                        {
                            return _SectionName;
                        }

                        set
                        {
                            if (String.Equals(_SectionName, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _SectionName = value;
                            OnPropertyChanged("SectionName");
                        }
                    }

                    /// <summary>
                    /// Stored as given; not derived from the sub-section's figures.
                    /// </summary>
                    public string CheckSum
                    {
                        get
                        {
                            return _CheckSum;
                        }

                        set
                        {
                            if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _CheckSum = value;
                            OnPropertyChanged("CheckSum");
                        }
                    }

                    /// <summary>
                    /// Assigning 12 twice raises TotalRecordCount only on the first assignment.
                    /// </summary>
                    [DefaultValue(0)]
                    public int TotalRecordCount
                    {
                        get { return _TotalRecordCount; }
                        set
                        {
                            if (_TotalRecordCount == value)
                            {
                                return;
                            }
                            else
                            {
                                _TotalRecordCount = value;
                                OnPropertyChanged("TotalRecordCount");
                            }
                        }
                    }

                    /// <summary>
                    /// Not summed from the sub-section's own counterparty or state-code rows.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalRecordsValue
                    {
                        get { return _TotalRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_TotalRecordsValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalRecordsValue = value;
                                OnPropertyChanged("TotalRecordsValue");
                            }
                        }
                    }
                    /// <summary>
                    /// Independent of the parent section's TotalIgst. The section's figure is not
                    /// adjusted when this one changes.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalIgst
                    {
                        get { return _TotalIgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalIgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalIgst = value;
                                OnPropertyChanged("TotalIgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Starts null, like the other money fields of this class.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCgst
                    {
                        get { return _TotalCgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalCgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalCgst = value;
                                OnPropertyChanged("TotalCgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Changing TotalSgst from 18.0 to 18.00 raises nothing, since both literals
                    /// are the same double.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalSgst
                    {
                        get { return _TotalSgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalSgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalSgst = value;
                                OnPropertyChanged("TotalSgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Assigning null over null is ignored; assigning 3.5 over null raises
                    /// TotalCess.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCess
                    {
                        get { return _TotalCess; }
                        set
                        {
                            if (Nullable.Equals(_TotalCess, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalCess = value;
                                OnPropertyChanged("TotalCess");
                            }
                        }
                    }
                    /// <summary>
                    /// Independent of the tax figures in this sub-section.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalTaxableValue
                    {
                        get { return _TotalTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_TotalTaxableValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalTaxableValue = value;
                                OnPropertyChanged("TotalTaxableValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Kept beside TotalTaxableValue with no link; neither is copied to the other.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualTaxableValue
                    {
                        get { return _ActualTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_ActualTaxableValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualTaxableValue = value;
                                OnPropertyChanged("ActualTaxableValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Stored as given, with no check against TotalRecordsValue.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualRecordsValue
                    {
                        get { return _ActualRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_ActualRecordsValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualRecordsValue = value;
                                OnPropertyChanged("ActualRecordsValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Negative values such as -75 are accepted.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualIgst
                    {
                        get { return _ActualIgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualIgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualIgst = value;
                                OnPropertyChanged("ActualIgst");
                            }
                        }
                    }
                    /// <summary>
                    /// NaN is accepted, and a repeated NaN is ignored, because double equality
                    /// counts NaN equal to itself.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualCgst
                    {
                        get { return _ActualCgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualCgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualCgst = value;
                                OnPropertyChanged("ActualCgst");
                            }
                        }
                    }
                    /// <summary>
                    /// ActualSgst reads null until it is assigned.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualSgst
                    {
                        get { return _ActualSgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualSgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualSgst = value;
                                OnPropertyChanged("ActualSgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Last of the sub-section figures; like the rest, it only stores and
                    /// announces.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualCess
                    {
                        get { return _ActualCess; }
                        set
                        {
                            if (Nullable.Equals(_ActualCess, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualCess = value;
                                OnPropertyChanged("ActualCess");
                            }
                        }
                    }

                    /// <summary>
                    /// Names SubSectionCounterPartySummary.SubSectionId as the link column. These
                    /// rows therefore hang off the sub-section rather than the section, even though
                    /// the property name matches SectionSummary.CounterPartySummaries.
                    /// </summary>
                    [ForeignKey("SubSectionId")]
                    public virtual ObservableCollection<SubSectionCounterPartySummary> CounterPartySummaries
                    {
                        get
                        {
                            return _CounterPartySummaries;
                        }
                        set
                        {
                            // Reference comparison, as for the section's collections.
                            if (Equals(_CounterPartySummaries, value))
                            {
                                return;
                            }
                            else
                            {
                                _CounterPartySummaries = value;
                                OnPropertyChanged("CounterPartySummaries");
                            }
                        }
                    }

                    /// <summary>
                    /// No ForeignKey attribute. SubSectionStateCodeSummary.SubSectionId is named
                    /// like this class's key, leaving the link to convention.
                    /// </summary>
                    public virtual ObservableCollection<SubSectionStateCodeSummary> StateCodeSummaries
                    {
                        get
                        {
                            return _StateCodeSummaries;
                        }
                        set
                        {
                            if (Equals(_StateCodeSummaries, value))
                            {
                                return;
                            }
                            else
                            {
                                _StateCodeSummaries = value;
                                OnPropertyChanged("StateCodeSummaries");
                            }
                        }
                    }

                    #endregion

                    #region INotifyPropertyChanged Members

                    [field: NonSerialized]
                    public event PropertyChangedEventHandler PropertyChanged;

                    /// <summary>
                    /// Raises on the SubSectionSummary object only; listeners on the parent section
                    /// hear nothing of it.
                    /// </summary>
                    public virtual void OnPropertyChanged(string propertyName)
                    {
                        var handler = PropertyChanged;
                        if (handler != null)
                          handler(this, new PropertyChangedEventArgs(propertyName));
                    }

                    #endregion
                }

                /// <summary>
                /// One counterparty's figures under a section. It is keyed by CounterPartyId,
                /// linked upward by SummaryId and identified by its Ctin text, with the same Total
                /// and Actual figure set as the section.
                /// </summary>
                [Table("FormGstr1ReturnCounterPartySummary")]
                public class CounterPartySummary : INotifyPropertyChanged
                {
                    #region Propeties
                    /// <summary>
                    /// Key field for the row, independent of Ctin.
                    /// </summary>
                    private int _CounterPartyId;
                    private int _SummaryId;
                    /// <summary>
                    /// Stored in the table, unlike the trade name beside it.
                    /// </summary>
                    private string _Ctin;
                    /// <summary>
                    /// Held only in memory, since its property is excluded from mapping.
                    /// </summary>
                    private string _CtinTradeName;
                    private string _CheckSum;
                    private int _TotalRecordCount;
                    private double? _TotalRecordsValue;
                    private double? _TotalIgst;
                    private double? _TotalCgst;
                    private double? _TotalSgst;
                    private double? _TotalCess;
                    private double? _TotalTaxableValue;
                    private double? _ActualTaxableValue;
                    private double? _ActualRecordsValue;
                    private double? _ActualIgst;
                    private double? _ActualCgst;
                    private double? _ActualSgst;
                    private double? _ActualCess;

                    /// <summary>
                    /// CounterPartyId is the key and Ctin is not, so two rows under one section may
                    /// hold the same Ctin.
                    /// </summary>
                    [Key]
                    public int CounterPartyId
                    {
                        get { return _CounterPartyId; }
                        set
                        {
                            if (_CounterPartyId == value)
                            {
                                return;
                            }
                            else
                            {
                                _CounterPartyId = value;
                                OnPropertyChanged("CounterPartyId");
                            }
                        }
                    }

                    /// <summary>
                    /// Upward link to SectionSummary.SummaryId; 0 satisfies Required.
                    /// </summary>
                    [Required]
                    public int SummaryId
                    {
                        get { return _SummaryId; }
                        set
                        {
                            if (_SummaryId == value)
                            {
                                return;
                            }
                            else
                            {
                                _SummaryId = value;
                                OnPropertyChanged("SummaryId");
                            }
                        }
                    }

                    /// <summary>
                    /// Ordinal comparison reports a change in letter case alone.
                    /// </summary>
                    public string Ctin
                    {
                        get
                        {
                            return _Ctin;
                        }

                        set
                        {
                            if (String.Equals(_Ctin, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _Ctin = value;
                            OnPropertyChanged("Ctin");
                        }
                    }

                    /// <summary>
                    /// Excluded from the table: the mapper neither writes nor reads it, so on a
                    /// freshly loaded row it is null until set in memory. It still raises
                    /// PropertyChanged like the stored properties.
                    /// </summary>
                    [NotMapped]
                    public string CtinTradeName
                    {
                        get
                        {
                            return _CtinTradeName;
                        }

                        set
                        {
                            if (String.Equals(_CtinTradeName, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _CtinTradeName = value;
                            OnPropertyChanged("CtinTradeName");
                        }
                    }

                    /// <summary>
                    /// Stored only; not recomputed from this row's figures.
                    /// </summary>
                    public string CheckSum
                    {
                        get
                        {
                            return _CheckSum;
                        }

                        set
                        {
                            if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _CheckSum = value;
                            OnPropertyChanged("CheckSum");
                        }
                    }

                    /// <summary>
                    /// An int figure, so it starts at 0 and cannot be null.
                    /// </summary>
                    [DefaultValue(0)]
                    public int TotalRecordCount
                    {
                        get { return _TotalRecordCount; }
                        set
                        {
                            if (_TotalRecordCount == value)
                            {
                                return;
                            }
                            else
                            {
                                _TotalRecordCount = value;
                                OnPropertyChanged("TotalRecordCount");
                            }
                        }
                    }

                    /// <summary>
                    /// Not summed from anything, and the section's TotalRecordsValue does not
                    /// change when this one does.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalRecordsValue
                    {
                        get { return _TotalRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_TotalRecordsValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalRecordsValue = value;
                                OnPropertyChanged("TotalRecordsValue");
                            }
                        }
                    }
                    /// <summary>
                    /// Assigning 0 over null raises TotalIgst, and assigning null over 0 raises it
                    /// again.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalIgst
                    {
                        get { return _TotalIgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalIgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalIgst = value;
                                OnPropertyChanged("TotalIgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Stored as the nearest double, so 2.675 is held slightly below 2.675, and
                    /// rounding it to two places later gives 2.67.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCgst
                    {
                        get { return _TotalCgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalCgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalCgst = value;
                                OnPropertyChanged("TotalCgst");
                            }
                        }
                    }
                    /// <summary>
                    /// No range check on TotalSgst; any double, including a negative one, is
                    /// stored.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalSgst
                    {
                        get { return _TotalSgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalSgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalSgst = value;
                                OnPropertyChanged("TotalSgst");
                            }
                        }
                    }
                    /// <summary>
                    /// A cess left unset stays null.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCess
                    {
                        get { return _TotalCess; }
                        set
                        {
                            if (Nullable.Equals(_TotalCess, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalCess = value;
                                OnPropertyChanged("TotalCess");
                            }
                        }
                    }
                    /// <summary>
                    /// Not compared with the tax figures beside it.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalTaxableValue
                    {
                        get { return _TotalTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_TotalTaxableValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalTaxableValue = value;
                                OnPropertyChanged("TotalTaxableValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Independent of TotalTaxableValue.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualTaxableValue
                    {
                        get { return _ActualTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_ActualTaxableValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualTaxableValue = value;
                                OnPropertyChanged("ActualTaxableValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Kept separate from TotalRecordsValue; a mismatch between them is not
                    /// reported.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualRecordsValue
                    {
                        get { return _ActualRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_ActualRecordsValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualRecordsValue = value;
                                OnPropertyChanged("ActualRecordsValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Infinity is accepted, and a repeat of it is ignored.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualIgst
                    {
                        get { return _ActualIgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualIgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualIgst = value;
                                OnPropertyChanged("ActualIgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Assigning -0.0 over 0.0 raises nothing, since double equality treats the two
                    /// zeros as equal.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualCgst
                    {
                        get { return _ActualCgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualCgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualCgst = value;
                                OnPropertyChanged("ActualCgst");
                            }
                        }
                    }
                    /// <summary>
                    /// ActualSgst starts null.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualSgst
                    {
                        get { return _ActualSgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualSgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualSgst = value;
                                OnPropertyChanged("ActualSgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Like the others in this class, ActualCess is not tied to any parent figure.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualCess
                    {
                        get { return _ActualCess; }
                        set
                        {
                            if (Nullable.Equals(_ActualCess, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualCess = value;
                                OnPropertyChanged("ActualCess");
                            }
                        }
                    }

                    #endregion

                    #region INotifyPropertyChanged Members

                    /// <summary>
                    /// Each counterparty object carries its own subscriber list, which this
                    /// attribute excludes from formatter serialization.
                    /// </summary>
                    [field: NonSerialized]
                    public event PropertyChangedEventHandler PropertyChanged;

                    /// <summary>
                    /// Raises on this counterparty object; the owning section's listeners hear
                    /// nothing.
                    /// </summary>
                    public virtual void OnPropertyChanged(string propertyName)
                    {
                        var handler = PropertyChanged;
                        if (handler != null)
                          handler(this, new PropertyChangedEventArgs(propertyName));
                    }

                    #endregion
                }

                /// <summary>
                /// Same shape as CounterPartySummary, but linked by SubSectionId and stored in its
                /// own table. A counterparty under a sub-section is therefore a distinct row from
                /// one under the section, even with an equal Ctin.
                /// </summary>
                [Table("FormGstr1SubSectionCounterPartySummary")]
                public class SubSectionCounterPartySummary : INotifyPropertyChanged
                {
                    #region Propeties
                    /// <summary>
                    /// Key field; its name matches CounterPartySummary's key field, but the rows
                    /// live in a different table.
                    /// </summary>
                    private int _CounterPartyId;
                    /// <summary>
                    /// Upward link to SubSectionSummary.SubSectionId.
                    /// </summary>
                    private int _SubSectionId;
                    private string _Ctin;
                    private string _CtinTradeName;
                    private string _CheckSum;
                    private int _TotalRecordCount;
                    private double? _TotalRecordsValue;
                    private double? _TotalIgst;
                    private double? _TotalCgst;
                    private double? _TotalSgst;
                    private double? _TotalCess;
                    private double? _TotalTaxableValue;
                    private double? _ActualTaxableValue;
                    private double? _ActualRecordsValue;
                    private double? _ActualIgst;
                    private double? _ActualCgst;
                    private double? _ActualSgst;
                    private double? _ActualCess;

                    /// <summary>
                    /// CounterPartyId alone identifies the row; Ctin is not unique here either.
                    /// </summary>
                    [Key]
                    public int CounterPartyId
                    {
                        get { return _CounterPartyId; }
                        set
                        {
                            if (_CounterPartyId == value)
                            {
                                return;
                            }
                            else
                            {
                                _CounterPartyId = value;
                                OnPropertyChanged("CounterPartyId");
                            }
                        }
                    }

                    /// <summary>
                    /// Must hold the owning sub-section's key; 0 passes Required.
                    /// </summary>
                    [Required]
                    public int SubSectionId
                    {
                        get { return _SubSectionId; }
                        set
                        {
                            // Moving from sub-section 2 to sub-section 3 stores 3 and raises
                            // SubSectionId; no collection is adjusted.
                            if (_SubSectionId == value)
                            {
                                return;
                            }
                            else
                            {
                                _SubSectionId = value;
                                OnPropertyChanged("SubSectionId");
                            }
                        }
                    }

                    /// <summary>
                    /// Stored as given, so an id with trailing spaces is a different value from the
                    /// trimmed one.
                    /// </summary>
                    public string Ctin
                    {
                        get
                        {
                            return _Ctin;
                        }

                        set
                        {
                            if (String.Equals(_Ctin, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _Ctin = value;
                            OnPropertyChanged("Ctin");
                        }
                    }

                    /// <summary>
                    /// Not mapped, so it is lost whenever the row is reloaded and must be set again
                    /// in memory if it is needed.
                    /// </summary>
                    [NotMapped]
                    public string CtinTradeName
                    {
                        get
                        {
                            return _CtinTradeName;
                        }

                        set
                        {
                            if (String.Equals(_CtinTradeName, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _CtinTradeName = value;
                            OnPropertyChanged("CtinTradeName");
                        }
                    }

                    /// <summary>
                    /// Stored and announced only; nothing checks it against the figures.
                    /// </summary>
                    public string CheckSum
                    {
                        get
                        {
                            return _CheckSum;
                        }

                        set
                        {
                            if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _CheckSum = value;
                            OnPropertyChanged("CheckSum");
                        }
                    }

                    /// <summary>
                    /// A count of -1 is accepted as it stands, since the setter applies no range
                    /// check.
                    /// </summary>
                    [DefaultValue(0)]
                    public int TotalRecordCount
                    {
                        get { return _TotalRecordCount; }
                        set
                        {
                            if (_TotalRecordCount == value)
                            {
                                return;
                            }
                            else
                            {
                                _TotalRecordCount = value;
                                OnPropertyChanged("TotalRecordCount");
                            }
                        }
                    }

                    /// <summary>
                    /// Not summed from anything above or below it.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalRecordsValue
                    {
                        get { return _TotalRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_TotalRecordsValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalRecordsValue = value;
                                OnPropertyChanged("TotalRecordsValue");
                            }
                        }
                    }
                    /// <summary>
                    /// Assigning 0.0 over null raises TotalIgst.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalIgst
                    {
                        get { return _TotalIgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalIgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalIgst = value;
                                OnPropertyChanged("TotalIgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Double precision applies here as elsewhere: 0.1 * 3 gives
                    /// 0.30000000000000004, not 0.3.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCgst
                    {
                        get { return _TotalCgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalCgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalCgst = value;
                                OnPropertyChanged("TotalCgst");
                            }
                        }
                    }
                    /// <summary>
                    /// TotalSgst starts null and is stored without any rounding.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalSgst
                    {
                        get { return _TotalSgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalSgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalSgst = value;
                                OnPropertyChanged("TotalSgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Going from 4.0 to null raises TotalCess, since a value and an absence are
                    /// unequal.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCess
                    {
                        get { return _TotalCess; }
                        set
                        {
                            if (Nullable.Equals(_TotalCess, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalCess = value;
                                OnPropertyChanged("TotalCess");
                            }
                        }
                    }
                    /// <summary>
                    /// Not related to the tax figures by any code here.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalTaxableValue
                    {
                        get { return _TotalTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_TotalTaxableValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalTaxableValue = value;
                                OnPropertyChanged("TotalTaxableValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Kept apart from TotalTaxableValue; no difference between them is reported.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualTaxableValue
                    {
                        get { return _ActualTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_ActualTaxableValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualTaxableValue = value;
                                OnPropertyChanged("ActualTaxableValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Independent of TotalRecordsValue.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualRecordsValue
                    {
                        get { return _ActualRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_ActualRecordsValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualRecordsValue = value;
                                OnPropertyChanged("ActualRecordsValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Assigning 1.0 / 3 stores 0.3333333333333333, and assigning the same
                    /// expression again raises nothing.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualIgst
                    {
                        get { return _ActualIgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualIgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualIgst = value;
                                OnPropertyChanged("ActualIgst");
                            }
                        }
                    }
                    /// <summary>
                    /// A value converted from float, such as (double)0.1f, is 0.10000000149011612
                    /// and differs from 0.1, so assigning it over 0.1 raises ActualCgst.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualCgst
                    {
                        get { return _ActualCgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualCgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualCgst = value;
                                OnPropertyChanged("ActualCgst");
                            }
                        }
                    }
                    /// <summary>
                    /// ActualSgst reads null until it is assigned.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualSgst
                    {
                        get { return _ActualSgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualSgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualSgst = value;
                                OnPropertyChanged("ActualSgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Last figure of this class; it only stores and announces.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualCess
                    {
                        get { return _ActualCess; }
                        set
                        {
                            if (Nullable.Equals(_ActualCess, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualCess = value;
                                OnPropertyChanged("ActualCess");
                            }
                        }
                    }

                    #endregion

                    #region INotifyPropertyChanged Members

                    /// <summary>
                    /// The subscriber list of each sub-section counterparty is excluded from
                    /// formatter serialization.
                    /// </summary>
                    [field: NonSerialized]
                    public event PropertyChangedEventHandler PropertyChanged;

                    /// <summary>
                    /// Raises on this object only; the owning sub-section hears nothing.
                    /// </summary>
                    public virtual void OnPropertyChanged(string propertyName)
                    {
                        var handler = PropertyChanged;
                        if (handler != null)
                          handler(this, new PropertyChangedEventArgs(propertyName));
                    }

                    #endregion
                }

                /// <summary>
                /// Per-type figures under a section, with Type as free text. Its key is simply
                /// named Id.
                /// </summary>
                [Table("FormGstr1ReturnTypeSummary")]
                public class TypeSummary : INotifyPropertyChanged
                {
                    #region Propeties
                    /// <summary>
                    /// Key field; unlike its sibling types, its name carries no prefix.
                    /// </summary>
                    private int _Id;
                    private int _SummaryId;
                    /// <summary>
                    /// Free-text type label; no list of values is kept here.
                    /// </summary>
                    private string _Type;
                    private string _CheckSum;
                    private int _TotalRecordCount;
                    private double? _TotalRecordsValue;
                    private double? _TotalIgst;
                    private double? _TotalCgst;
                    private double? _TotalSgst;
                    private double? _TotalCess;
                    private double? _TotalTaxableValue;
                    private double? _ActualTaxableValue;
                    private double? _ActualRecordsValue;
                    private double? _ActualIgst;
                    private double? _ActualCgst;
                    private double? _ActualSgst;
                    private double? _ActualCess;

                    /// <summary>
                    /// Id identifies the row, so two rows under one section may share a Type.
                    /// </summary>
                    [Key]
                    public int Id
                    {
                        get { return _Id; }
                        set
                        {
                            if (_Id == value)
                            {
                                return;
                            }
                            else
                            {
                                _Id = value;
                                OnPropertyChanged("Id");
                            }
                        }
                    }

                    /// <summary>
                    /// Upward link to SectionSummary.SummaryId; 0 still satisfies Required.
                    /// </summary>
                    [Required]
                    public int SummaryId
                    {
                        get { return _SummaryId; }
                        set
                        {
                            if (_SummaryId == value)
                            {
                                return;
                            }
                            else
                            {
                                _SummaryId = value;
                                OnPropertyChanged("SummaryId");
                            }
                        }
                    }

                    /// <summary>
                    /// Compared ordinally, so abc and ABC are distinct values and a switch between
                    /// them raises Type.
                    /// </summary>
                    public string Type
                    {
                        get
                        {
                            return _Type;
                        }

                        set
                        {
                            if (String.Equals(_Type, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _Type = value;
                            OnPropertyChanged("Type");
                        }
                    }

                    /// <summary>
                    /// Stored only; it is never recomputed from this row's figures.
                    /// </summary>
                    public string CheckSum
                    {
                        get
                        {
                            return _CheckSum;
                        }

                        set
                        {
                            if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _CheckSum = value;
                            OnPropertyChanged("CheckSum");
                        }
                    }

                    /// <summary>
                    /// An int count that starts at 0; assigning 5 over 5 raises nothing.
                    /// </summary>
                    [DefaultValue(0)]
                    public int TotalRecordCount
                    {
                        get { return _TotalRecordCount; }
                        set
                        {
                            if (_TotalRecordCount == value)
                            {
                                return;
                            }
                            else
                            {
                                _TotalRecordCount = value;
                                OnPropertyChanged("TotalRecordCount");
                            }
                        }
                    }

                    /// <summary>
                    /// Not summed from any other row.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalRecordsValue
                    {
                        get { return _TotalRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_TotalRecordsValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalRecordsValue = value;
                                OnPropertyChanged("TotalRecordsValue");
                            }
                        }
                    }
                    /// <summary>
                    /// Starts null; assigning 0 raises TotalIgst because null and 0 are unequal.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalIgst
                    {
                        get { return _TotalIgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalIgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalIgst = value;
                                OnPropertyChanged("TotalIgst");
                            }
                        }
                    }
                    /// <summary>
                    /// No rounding: 9.999 is stored as the nearest double and announced as is.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCgst
                    {
                        get { return _TotalCgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalCgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalCgst = value;
                                OnPropertyChanged("TotalCgst");
                            }
                        }
                    }
                    /// <summary>
                    /// A negative TotalSgst is accepted.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalSgst
                    {
                        get { return _TotalSgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalSgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalSgst = value;
                                OnPropertyChanged("TotalSgst");
                            }
                        }
                    }
                    /// <summary>
                    /// A cess never assigned stays null.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCess
                    {
                        get { return _TotalCess; }
                        set
                        {
                            if (Nullable.Equals(_TotalCess, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalCess = value;
                                OnPropertyChanged("TotalCess");
                            }
                        }
                    }
                    /// <summary>
                    /// Independent of the tax figures beside it.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalTaxableValue
                    {
                        get { return _TotalTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_TotalTaxableValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalTaxableValue = value;
                                OnPropertyChanged("TotalTaxableValue");
                            }
                        }
                    }

                    /// <summary>
                    /// No link to TotalTaxableValue; changing one leaves the other alone.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualTaxableValue
                    {
                        get { return _ActualTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_ActualTaxableValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualTaxableValue = value;
                                OnPropertyChanged("ActualTaxableValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Stored as given, without comparison to TotalRecordsValue.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualRecordsValue
                    {
                        get { return _ActualRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_ActualRecordsValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualRecordsValue = value;
                                OnPropertyChanged("ActualRecordsValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Assigning NaN twice raises ActualIgst only the first time.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualIgst
                    {
                        get { return _ActualIgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualIgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualIgst = value;
                                OnPropertyChanged("ActualIgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Assigning 0.0 over -0.0 raises nothing.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualCgst
                    {
                        get { return _ActualCgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualCgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualCgst = value;
                                OnPropertyChanged("ActualCgst");
                            }
                        }
                    }
                    /// <summary>
                    /// ActualSgst starts null.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualSgst
                    {
                        get { return _ActualSgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualSgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualSgst = value;
                                OnPropertyChanged("ActualSgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Last figure of this class; not tied to any parent figure.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualCess
                    {
                        get { return _ActualCess; }
                        set
                        {
                            if (Nullable.Equals(_ActualCess, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualCess = value;
                                OnPropertyChanged("ActualCess");
                            }
                        }
                    }

                    #endregion

                    #region INotifyPropertyChanged Members

                    /// <summary>
                    /// Each type row has its own subscriber list, skipped by formatters that honor
                    /// NonSerialized.
                    /// </summary>
                    [field: NonSerialized]
                    public event PropertyChangedEventHandler PropertyChanged;

                    /// <summary>
                    /// Raises on this TypeSummary object only.
                    /// </summary>
                    public virtual void OnPropertyChanged(string propertyName)
                    {
                        var handler = PropertyChanged;
                        if (handler != null)
                          handler(this, new PropertyChangedEventArgs(propertyName));
                    }

                    #endregion
                }

                /// <summary>
                /// Per-state figures under a section, keyed by StateCodeId and linked upward by
                /// SummaryId, with StateCode as free text.
                /// </summary>
                [Table("FormGstr1ReturnStateCodeSummary")]
                public class StateCodeSummary : INotifyPropertyChanged
                {
                    #region Propeties
                    /// <summary>
                    /// Key field, independent of the StateCode text.
                    /// </summary>
                    private int _StateCodeId;
                    private int _SummaryId;
                    /// <summary>
                    /// Kept as a string, so leading zeros survive: 07 and 7 are different values
                    /// here.
                    /// </summary>
                    private string _StateCode;
                    private string _CheckSum;
                    private int _TotalRecordCount;
                    private double? _TotalRecordsValue;
                    private double? _TotalIgst;
                    private double? _TotalCgst;
                    private double? _TotalSgst;
                    private double? _TotalCess;
                    private double? _TotalTaxableValue;
                    private double? _ActualTaxableValue;
                    private double? _ActualRecordsValue;
                    private double? _ActualIgst;
                    private double? _ActualCgst;
                    private double? _ActualSgst;
                    private double? _ActualCess;

                    /// <summary>
                    /// StateCodeId identifies the row, so nothing prevents two rows under one
                    /// section from sharing a StateCode.
                    /// </summary>
                    [Key]
                    public int StateCodeId
                    {
                        get { return _StateCodeId; }
                        set
                        {
                            if (_StateCodeId == value)
                            {
                                return;
                            }
                            else
                            {
                                _StateCodeId = value;
                                OnPropertyChanged("StateCodeId");
                            }
                        }
                    }

                    /// <summary>
                    /// Upward link to SectionSummary.SummaryId; 0 satisfies Required.
                    /// </summary>
                    [Required]
                    public int SummaryId
                    {
                        get { return _SummaryId; }
                        set
                        {
                            if (_SummaryId == value)
                            {
                                return;
                            }
                            else
                            {
                                _SummaryId = value;
                                OnPropertyChanged("SummaryId");
                            }
                        }
                    }

                    /// <summary>
                    /// Compared ordinally, so a code with a trailing space counts as a change from
                    /// the same code without one.
                    /// </summary>
                    public string StateCode
                    {
                        get
                        {
                            return _StateCode;
                        }

                        set
                        {
                            if (String.Equals(_StateCode, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _StateCode = value;
                            OnPropertyChanged("StateCode");
                        }
                    }

                    /// <summary>
                    /// Stored and announced only.
                    /// </summary>
                    public string CheckSum
                    {
                        get
                        {
                            return _CheckSum;
                        }

                        set
                        {
                            if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _CheckSum = value;
                            OnPropertyChanged("CheckSum");
                        }
                    }

                    /// <summary>
                    /// Starts at 0 and cannot be null.
                    /// </summary>
                    [DefaultValue(0)]
                    public int TotalRecordCount
                    {
                        get { return _TotalRecordCount; }
                        set
                        {
                            if (_TotalRecordCount == value)
                            {
                                return;
                            }
                            else
                            {
                                _TotalRecordCount = value;
                                OnPropertyChanged("TotalRecordCount");
                            }
                        }
                    }

                    /// <summary>
                    /// Not summed from anything; the section total is unaffected by changes here.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalRecordsValue
                    {
                        get { return _TotalRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_TotalRecordsValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalRecordsValue = value;
                                OnPropertyChanged("TotalRecordsValue");
                            }
                        }
                    }
                    /// <summary>
                    /// Assigning null over 12.5 raises TotalIgst.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalIgst
                    {
                        get { return _TotalIgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalIgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalIgst = value;
                                OnPropertyChanged("TotalIgst");
                            }
                        }
                    }
                    /// <summary>
                    /// 0.1 + 0.7 is stored as 0.7999999999999999, which differs from 0.8, so
                    /// assigning 0.8 over it raises TotalCgst.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCgst
                    {
                        get { return _TotalCgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalCgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalCgst = value;
                                OnPropertyChanged("TotalCgst");
                            }
                        }
                    }
                    /// <summary>
                    /// A negative value is stored as it stands.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalSgst
                    {
                        get { return _TotalSgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalSgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalSgst = value;
                                OnPropertyChanged("TotalSgst");
                            }
                        }
                    }
                    /// <summary>
                    /// TotalCess stays null until it is assigned.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCess
                    {
                        get { return _TotalCess; }
                        set
                        {
                            if (Nullable.Equals(_TotalCess, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalCess = value;
                                OnPropertyChanged("TotalCess");
                            }
                        }
                    }
                    /// <summary>
                    /// Not related by code to the tax figures.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalTaxableValue
                    {
                        get { return _TotalTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_TotalTaxableValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalTaxableValue = value;
                                OnPropertyChanged("TotalTaxableValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Independent of TotalTaxableValue.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualTaxableValue
                    {
                        get { return _ActualTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_ActualTaxableValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualTaxableValue = value;
                                OnPropertyChanged("ActualTaxableValue");
                            }
                        }
                    }

                    /// <summary>
                    /// No check against TotalRecordsValue.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualRecordsValue
                    {
                        get { return _ActualRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_ActualRecordsValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualRecordsValue = value;
                                OnPropertyChanged("ActualRecordsValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Infinity is accepted, and a repeated infinity is ignored.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualIgst
                    {
                        get { return _ActualIgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualIgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualIgst = value;
                                OnPropertyChanged("ActualIgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Assigning -0.0 over 0.0 raises nothing.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualCgst
                    {
                        get { return _ActualCgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualCgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualCgst = value;
                                OnPropertyChanged("ActualCgst");
                            }
                        }
                    }
                    /// <summary>
                    /// ActualSgst reads null on a new row.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualSgst
                    {
                        get { return _ActualSgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualSgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualSgst = value;
                                OnPropertyChanged("ActualSgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Last figure of this class; it only stores and announces.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualCess
                    {
                        get { return _ActualCess; }
                        set
                        {
                            if (Nullable.Equals(_ActualCess, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualCess = value;
                                OnPropertyChanged("ActualCess");
                            }
                        }
                    }

                    #endregion

                    #region INotifyPropertyChanged Members

                    /// <summary>
                    /// Each state-code row has its own subscriber list, skipped by formatters that
                    /// honor NonSerialized.
                    /// </summary>
                    [field: NonSerialized]
                    public event PropertyChangedEventHandler PropertyChanged;

                    /// <summary>
                    /// Raises on this StateCodeSummary only; the owning section is not told.
                    /// </summary>
                    public virtual void OnPropertyChanged(string propertyName)
                    {
                        var handler = PropertyChanged;
                        if (handler != null)
                          handler(this, new PropertyChangedEventArgs(propertyName));
                    }

                    #endregion
                }

                /// <summary>
                /// Same shape as StateCodeSummary, but linked to a sub-section by SubSectionId and
                /// stored in its own table.
                /// </summary>
                [Table("FormGstr1ReturnSubSectionStateCodeSummary")]
                public class SubSectionStateCodeSummary : INotifyPropertyChanged
                {
                    #region Propeties
                    private int _StateCodeId;
                    /// <summary>
                    /// Upward link to SubSectionSummary.SubSectionId.
                    /// </summary>
                    private int _SubSectionId;
                    /// <summary>
                    /// Text code with no format check; ordinal comparison applies.
                    /// </summary>
                    private string _StateCode;
                    private string _CheckSum;
                    private int _TotalRecordCount;
                    private double? _TotalRecordsValue;
                    private double? _TotalIgst;
                    private double? _TotalCgst;
                    private double? _TotalSgst;
                    private double? _TotalCess;
                    private double? _TotalTaxableValue;
                    private double? _ActualTaxableValue;
                    private double? _ActualRecordsValue;
                    private double? _ActualIgst;
                    private double? _ActualCgst;
                    private double? _ActualSgst;
                    private double? _ActualCess;

                    /// <summary>
                    /// StateCodeId is the key; StateCode need not be unique under a sub-section.
                    /// </summary>
                    [Key]
                    public int StateCodeId
                    {
                        get { return _StateCodeId; }
                        set
                        {
                            if (_StateCodeId == value)
                            {
                                return;
                            }
                            else
                            {
                                _StateCodeId = value;
                                OnPropertyChanged("StateCodeId");
                            }
                        }
                    }

                    /// <summary>
                    /// Must hold the owning sub-section's key; 0 passes Required.
                    /// </summary>
                    [Required]
                    public int SubSectionId
                    {
                        get { return _SubSectionId; }
                        set
                        {
                            // Moving a row from sub-section 8 to sub-section 9 stores 9 and raises
                            // SubSectionId; no collection is adjusted.
                            if (_SubSectionId == value)
                            {
                                return;
                            }
                            else
                            {
                                _SubSectionId = value;
                                OnPropertyChanged("SubSectionId");
                            }
                        }
                    }

                    /// <summary>
                    /// Leading zeros are kept, since the value stays a string.
                    /// </summary>
                    public string StateCode
                    {
                        get
                        {
                            return _StateCode;
                        }

                        set
                        {
                            if (String.Equals(_StateCode, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _StateCode = value;
                            OnPropertyChanged("StateCode");
                        }
                    }

                    /// <summary>
                    /// Stored only, never derived from the figures.
                    /// </summary>
                    public string CheckSum
                    {
                        get
                        {
                            return _CheckSum;
                        }

                        set
                        {
                            if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                            {
                                return;
                            }

                            _CheckSum = value;
                            OnPropertyChanged("CheckSum");
                        }
                    }

                    /// <summary>
                    /// int.MaxValue is accepted; a caller's later ++ wraps in the default unchecked
                    /// context.
                    /// </summary>
                    [DefaultValue(0)]
                    public int TotalRecordCount
                    {
                        get { return _TotalRecordCount; }
                        set
                        {
                            if (_TotalRecordCount == value)
                            {
                                return;
                            }
                            else
                            {
                                _TotalRecordCount = value;
                                OnPropertyChanged("TotalRecordCount");
                            }
                        }
                    }

                    /// <summary>
                    /// Not summed from anything.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalRecordsValue
                    {
                        get { return _TotalRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_TotalRecordsValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalRecordsValue = value;
                                OnPropertyChanged("TotalRecordsValue");
                            }
                        }
                    }
                    /// <summary>
                    /// Assigning 0.0 over null raises TotalIgst.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalIgst
                    {
                        get { return _TotalIgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalIgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalIgst = value;
                                OnPropertyChanged("TotalIgst");
                            }
                        }
                    }
                    /// <summary>
                    /// 1.1 * 3 is stored as 3.3000000000000003, so assigning 3.3 over it raises
                    /// TotalCgst.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCgst
                    {
                        get { return _TotalCgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalCgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalCgst = value;
                                OnPropertyChanged("TotalCgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Any sign is accepted.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalSgst
                    {
                        get { return _TotalSgst; }
                        set
                        {
                            if (Nullable.Equals(_TotalSgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalSgst = value;
                                OnPropertyChanged("TotalSgst");
                            }
                        }
                    }
                    /// <summary>
                    /// TotalCess starts null.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalCess
                    {
                        get { return _TotalCess; }
                        set
                        {
                            if (Nullable.Equals(_TotalCess, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalCess = value;
                                OnPropertyChanged("TotalCess");
                            }
                        }
                    }
                    /// <summary>
                    /// Not linked to the tax figures.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? TotalTaxableValue
                    {
                        get { return _TotalTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_TotalTaxableValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _TotalTaxableValue = value;
                                OnPropertyChanged("TotalTaxableValue");
                            }
                        }
                    }

                    /// <summary>
                    /// No link to TotalTaxableValue.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualTaxableValue
                    {
                        get { return _ActualTaxableValue; }
                        set
                        {
                            if (Nullable.Equals(_ActualTaxableValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualTaxableValue = value;
                                OnPropertyChanged("ActualTaxableValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Independent of TotalRecordsValue.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualRecordsValue
                    {
                        get { return _ActualRecordsValue; }
                        set
                        {
                            if (Nullable.Equals(_ActualRecordsValue, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualRecordsValue = value;
                                OnPropertyChanged("ActualRecordsValue");
                            }
                        }
                    }

                    /// <summary>
                    /// Assigning NaN over NaN raises nothing.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualIgst
                    {
                        get { return _ActualIgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualIgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualIgst = value;
                                OnPropertyChanged("ActualIgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Assigning 250.0 over 250 raises nothing, as both convert to the same double.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualCgst
                    {
                        get { return _ActualCgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualCgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualCgst = value;
                                OnPropertyChanged("ActualCgst");
                            }
                        }
                    }
                    /// <summary>
                    /// ActualSgst reads null until it is assigned.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualSgst
                    {
                        get { return _ActualSgst; }
                        set
                        {
                            if (Nullable.Equals(_ActualSgst, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualSgst = value;
                                OnPropertyChanged("ActualSgst");
                            }
                        }
                    }
                    /// <summary>
                    /// Last figure of this class; not tied to the sub-section's figures.
                    /// </summary>
                    [DefaultValue(0)]
                    public double? ActualCess
                    {
                        get { return _ActualCess; }
                        set
                        {
                            if (Nullable.Equals(_ActualCess, value))
                            {
                                return;
                            }
                            else
                            {
                                _ActualCess = value;
                                OnPropertyChanged("ActualCess");
                            }
                        }
                    }

                    #endregion

                    #region INotifyPropertyChanged Members

                    /// <summary>
                    /// Each of these rows keeps its own subscriber list, skipped by formatters that
                    /// honor NonSerialized.
                    /// </summary>
                    [field: NonSerialized]
                    public event PropertyChangedEventHandler PropertyChanged;

                    /// <summary>
                    /// Raises on this row only; the owning sub-section hears nothing.
                    /// </summary>
                    public virtual void OnPropertyChanged(string propertyName)
                    {
                        var handler = PropertyChanged;
                        if (handler != null)
                          handler(this, new PropertyChangedEventArgs(propertyName));
                    }

                    #endregion
                }
            }

            /// <summary>
            /// Nil-section figures under a Gstr1Summary, with only three money fields and no record
            /// count, tax or Actual figures. It is linked upward by ResponseId and uses SummaryId
            /// as its own key.
            /// </summary>
            [Table("FormGstr1ReturnNilSecSummary")]
            public class NilSecSummary : INotifyPropertyChanged
            {
                #region Section Summary Properties
                /// <summary>
                /// Its own key, despite sharing a name with SectionSummary's key and with the link
                /// field of the section's children.
                /// </summary>
                private int _SummaryId;
                /// <summary>
                /// Upward link to Gstr1Summary.ResponseId. It is not marked as a foreign key, so
                /// the link rests on convention.
                /// </summary>
                private int _ResponseId;
                private string _SectionName;
                private string _CheckSum;
                /// <summary>
                /// All three totals start null.
                /// </summary>
                private double? _TotalNilOutwardSupply;
                private double? _TotalExemptedOutwardSupply;
                private double? _TotalNonGstOutwardSupply;

                /// <summary>
                /// Keys of this table are independent of SectionSummary keys, so the same number
                /// can appear in both.
                /// </summary>
                [Key]
                public int SummaryId
                {
                    get { return _SummaryId; }
                    set
                    {
                        if (_SummaryId == value)
                        {
                            return;
                        }
                        else
                        {
                            _SummaryId = value;
                            OnPropertyChanged("SummaryId");
                        }
                    }
                }

                /// <summary>
                /// Must hold the owning summary's ResponseId; 0 satisfies Required.
                /// </summary>
                [Required]
                public int ResponseId
                {
                    get { return _ResponseId; }
                    set
                    {
                        if (_ResponseId == value)
                        {
                            return;
                        }
                        else
                        {
                            _ResponseId = value;
                            OnPropertyChanged("ResponseId");
                        }
                    }
                }

                /// <summary>
                /// Free text, compared ordinally.
                /// </summary>
                public string SectionName
                {
                    get
                    {
                        return _SectionName;
                    }

                    set
                    {
                        if (String.Equals(_SectionName, value, StringComparison.Ordinal))
                        {
                            return;
                        }

                        _SectionName = value;
                        OnPropertyChanged("SectionName");
                    }
                }

                /// <summary>
                /// Stored only; it is never recomputed from the three totals.
                /// </summary>
                public string CheckSum
                {
                    get
                    {
                        return _CheckSum;
                    }

                    set
                    {
                        if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                        {
                            return;
                        }

                        _CheckSum = value;
                        OnPropertyChanged("CheckSum");
                    }
                }

                /// <summary>
                /// The three totals are independent: none is summed from the others or from any
                /// section.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalNilOutwardSupply
                {
                    get { return _TotalNilOutwardSupply; }
                    set
                    {
                        // Going from null to 0.0 raises TotalNilOutwardSupply; going from 0.0 to
                        // 0.0 does not.
                        if (Nullable.Equals(_TotalNilOutwardSupply, value))
                        {
                            return;
                        }
                        else
                        {
                            _TotalNilOutwardSupply = value;
                            OnPropertyChanged("TotalNilOutwardSupply");
                        }
                    }
                }
                /// <summary>
                /// Any double, including a negative one, is accepted.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalExemptedOutwardSupply
                {
                    get { return _TotalExemptedOutwardSupply; }
                    set
                    {
                        if (Nullable.Equals(_TotalExemptedOutwardSupply, value))
                        {
                            return;
                        }
                        else
                        {
                            _TotalExemptedOutwardSupply = value;
                            OnPropertyChanged("TotalExemptedOutwardSupply");
                        }
                    }
                }
                /// <summary>
                /// Starts null, and adding it to a number in C# gives null while it stays unset.
                /// </summary>
                [DefaultValue(0)]
                public double? TotalNonGstOutwardSupply
                {
                    get { return _TotalNonGstOutwardSupply; }
                    set
                    {
                        if (Nullable.Equals(_TotalNonGstOutwardSupply, value))
                        {
                            return;
                        }
                        else
                        {
                            _TotalNonGstOutwardSupply = value;
                            OnPropertyChanged("TotalNonGstOutwardSupply");
                        }
                    }
                }

                #endregion

                #region INotifyPropertyChanged Members

                /// <summary>
                /// This class's subscriber list is skipped by formatters that honor NonSerialized.
                /// </summary>
                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// Raises on this nil-section object only; the owning summary hears nothing.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    var handler = PropertyChanged;
                    if (handler != null)
                      handler(this, new PropertyChangedEventArgs(propertyName));
                }

                #endregion
            }

            /// <summary>
            /// Document counts under a Gstr1Summary. The counts are ints, so they start at 0 and
            /// cannot be null, unlike the double? figures elsewhere.
            /// </summary>
            [Table("FormGstr1ReturnDocIssueSecSummary")]
            public class DocIssueSecSummary : INotifyPropertyChanged
            {
                #region Section Summary Properties
                /// <summary>
                /// Own key of this table, separate from SectionSummary's key of the same name.
                /// </summary>
                private int _SummaryId;
                private int _ResponseId;
                private string _SectionName;
                private string _CheckSum;
                /// <summary>
                /// int counts, with no upper or lower check.
                /// </summary>
                private int _TotalDocumentIssued;
                private int _TotalDocumentCancelled;
                /// <summary>
                /// Stored like the two counts above it, not worked out from them.
                /// </summary>
                private int _NetDocumentIssued;

                /// <summary>
                /// Key of this document-issue row.
                /// </summary>
                [Key]
                public int SummaryId
                {
                    get { return _SummaryId; }
                    set
                    {
                        if (_SummaryId == value)
                        {
                            return;
                        }
                        else
                        {
                            _SummaryId = value;
                            OnPropertyChanged("SummaryId");
                        }
                    }
                }

                /// <summary>
                /// Must hold the owning summary's ResponseId; 0 satisfies Required.
                /// </summary>
                [Required]
                public int ResponseId
                {
                    get { return _ResponseId; }
                    set
                    {
                        if (_ResponseId == value)
                        {
                            return;
                        }
                        else
                        {
                            _ResponseId = value;
                            OnPropertyChanged("ResponseId");
                        }
                    }
                }

                /// <summary>
                /// Free text, compared ordinally.
                /// </summary>
                public string SectionName
                {
                    get
                    {
                        return _SectionName;
                    }

                    set
                    {
                        if (String.Equals(_SectionName, value, StringComparison.Ordinal))
                        {
                            return;
                        }

                        _SectionName = value;
                        OnPropertyChanged("SectionName");
                    }
                }

                /// <summary>
                /// Stored only; it is never derived from the counts.
                /// </summary>
                public string CheckSum
                {
                    get
                    {
                        return _CheckSum;
                    }

                    set
                    {
                        if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                        {
                            return;
                        }

                        _CheckSum = value;
                        OnPropertyChanged("CheckSum");
                    }
                }

                /// <summary>
                /// A negative count is accepted as it stands.
                /// </summary>
                [DefaultValue(0)]
                public int TotalDocumentIssued
                {
                    get { return _TotalDocumentIssued; }
                    set
                    {
                        // Assigning 10 when 10 is already held is ignored.
                        if (_TotalDocumentIssued == value)
                        {
                            return;
                        }
                        else
                        {
                            _TotalDocumentIssued = value;
                            OnPropertyChanged("TotalDocumentIssued");
                        }
                    }
                }

                /// <summary>
                /// Not checked against TotalDocumentIssued, so it may exceed it.
                /// </summary>
                [DefaultValue(0)]
                public int TotalDocumentCancelled
                {
                    get { return _TotalDocumentCancelled; }
                    set
                    {
                        if (_TotalDocumentCancelled == value)
                        {
                            return;
                        }
                        else
                        {
                            _TotalDocumentCancelled = value;
                            OnPropertyChanged("TotalDocumentCancelled");
                        }
                    }
                }

                /// <summary>
                /// Stored on its own, not worked out from the two counts above. Setting
                /// TotalDocumentIssued to 10 and TotalDocumentCancelled to 2 leaves
                /// NetDocumentIssued at 0 until 8 is assigned.
                /// </summary>
                [DefaultValue(0)]
                public int NetDocumentIssued
                {
                    get { return _NetDocumentIssued; }
                    set
                    {
                        if (_NetDocumentIssued == value)
                        {
                            return;
                        }
                        else
                        {
                            _NetDocumentIssued = value;
                            OnPropertyChanged("NetDocumentIssued");
                        }
                    }
                }

                #endregion

                #region INotifyPropertyChanged Members

                /// <summary>
                /// The return's subscriber list is skipped by formatters that honor NonSerialized.
                /// </summary>
                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// Raises on this document-issue object only.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    var handler = PropertyChanged;
                    if (handler != null)
                      handler(this, new PropertyChangedEventArgs(propertyName));
                }

                #endregion
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Subscribers to this event hear only about Gstr1Return's own six properties.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A change inside any summary raises on that summary instead. A listener here therefore
        /// hears about Gstr1Summaries only when the whole collection is replaced.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps the null test and the call on the same delegate, even if
            // subscribers change on another thread.
            var handler = PropertyChanged;
            if (handler != null)
              handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }

}
