/*
 * Defines the row types nested in Gstr2B that the Table attributes map to FormGSTR2BCpIsdaSummary,
 * FormGSTR2BCpImpgSezSummary, FormGSTR2BCpEcomSummary and FormGSTR2BCpEcomaSummary, along with the
 * change-notification part of CpIsdSummy. Each mapped class keeps private backing fields behind
 * public properties. A setter compares the incoming value with the stored one, stores it only when
 * they differ, and then calls OnPropertyChanged with the property's name. OnPropertyChanged reads
 * the class's delegate field once and invokes it, while the PropertyChanged accessors update that
 * same field with a compare-and-swap loop instead of a lock. All of this state is per instance,
 * with no static fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class Gstr2B : INotifyPropertyChanged
    {
        public partial class CpIsdSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// Holds the combined subscriber delegate for this instance, or null while nobody is
            /// subscribed. NonSerialized keeps formatters that honour the attribute from writing
            /// subscribers out along with the object's data.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChangedHandlers;
            /// <summary>
            /// Notification wiring for this part of CpIsdSummy. The backing field _propertyChangedHandlers is declared
            /// where the rest of this partial class is, and it must keep being the field that
            /// OnPropertyChanged reads.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // The field is read once here. On each retry the loop works from the value
                    // CompareExchange handed back instead of rereading the field, so every pass
                    // compares against exactly the delegate it combined from.
                    PropertyChangedEventHandler handler, current = _propertyChangedHandlers;
                    do
                    {
                        handler = current;
                        // Delegate.Combine builds a new delegate and leaves the old one untouched,
                        // so code already holding the old snapshot keeps invoking the old list.
                        // Combining with a null current just returns value. Adding the same
                        // handler twice gives two entries, so that handler runs twice per
                        // notification.
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)
                                                Delegate.Combine(handler, value);
                        // Lock-free subscribe: the combined delegate is stored only if _propertyChangedHandlers still
                        // holds the snapshot taken in this pass. If another thread changed _propertyChangedHandlers in
                        // between, CompareExchange returns that newer value and the loop retries
                        // against it, so concurrent subscriptions are never lost.
                        current = System.Threading.Interlocked.CompareExchange(
                                  ref _propertyChangedHandlers, newHandler, handler);
                    } while (current != handler);
                }
                remove
                {
                    PropertyChangedEventHandler handler, current = _propertyChangedHandlers;
                    do
                    {
                        handler = current;
                        // Delegate.Remove drops the last occurrence of value from the invocation
                        // list. If value was never subscribed, it returns the list unchanged, the
                        // swap succeeds on the first pass, and the remove does nothing.
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)
                                                Delegate.Remove(handler, value);
                        // Same compare-and-swap retry as in add. Delegate.Remove returns null once
                        // the last handler is gone, which leaves _propertyChangedHandlers null and makes
                        // OnPropertyChanged skip raising.
                        current = System.Threading.Interlocked.CompareExchange(
                                  ref _propertyChangedHandlers, newHandler, handler);
                    } while (current != handler);
                }
            }
            /// <summary>
            /// Raises PropertyChanged with the given name. Handlers run synchronously on the
            /// calling thread in subscription order, and an exception from one handler stops the
            /// rest and propagates to the caller. Because the method is public and virtual, anyone
            /// can call it with any name, and an override that skips the base call silences the
            /// event.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the field to a local first means a concurrent remove that sets the field
                // to null between the check and the call cannot lead to invoking null.
                PropertyChangedEventHandler handler = _propertyChangedHandlers;
                // With no subscribers nothing is allocated; the PropertyChangedEventArgs is only
                // built when there is someone to receive it.
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Row type mapped to FormGSTR2BCpIsdaSummary. It carries Ctin, TradeName, the supplier
        /// filing period and date, DocumentType, a document count and four nullable totals. Every
        /// setter follows the same compare, store, notify sequence, so assigning an equal value
        /// raises nothing.
        /// </summary>
        [Table("FormGSTR2BCpIsdaSummary")]
        public class CpIsdaSummy : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for Id; it stays 0 until a value is assigned or loaded.
            /// </summary>
            private int _id;
            /// <summary>
            /// Key marks Id as the primary key under Entity Framework's data annotations.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return _id;
                }
                set
                {
                    // Reassigning the current key returns here without notifying. For example,
                    // setting 5 when Id is already 5 raises no event.
                    if (_id == value)
                        return;
                    _id = value;

                    // The field is stored before notifying so that handlers reading Id back see
                    // the new value. The literal must match the property name; if the property is
                    // renamed without it, listeners keep waiting for a name that never arrives.
                    OnPropertyChanged("Id");
                }
            }
            /// <summary>
            /// A plain int, so a new instance holds 0 here until it is set.
            /// </summary>
            private int _Gstr2BId;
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
                    // The ordinal comparison looks at character codes only. Changing "ab" to "AB"
                    // raises a notification, and so does going from null to an empty string,
                    // because string.Equals treats those as different.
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
            private string _SupplierFilingPeriod;
            public string SupplierFilingPeriod
            {
                get
                {
                    return _SupplierFilingPeriod;
                }
                set
                {
                    // The period is kept as free text; the setter checks no format, only whether
                    // the text differs ordinally.
                    if (string.Equals(_SupplierFilingPeriod, value, StringComparison.Ordinal))
                        return;
                    _SupplierFilingPeriod = value;

                    OnPropertyChanged("SupplierFilingPeriod");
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
                    // The lifted == treats two nulls as equal, and a null and a date as different.
                    // For two dates it compares ticks only, so assigning the same instant with a
                    // different DateTimeKind raises no notification.
                    if (_SupplierFilingDate == value)
                        return;
                    _SupplierFilingDate = value;

                    OnPropertyChanged("SupplierFilingDate");
                }
            }
            private string _DocumentType;
            public string DocumentType
            {
                get
                {
                    return _DocumentType;
                }
                set
                {
                    // Among the four mapped classes in this file, only this one has DocumentType.
                    // Like the other strings, it is compared ordinally.
                    if (string.Equals(_DocumentType, value, StringComparison.Ordinal))
                        return;
                    _DocumentType = value;

                    OnPropertyChanged("DocumentType");
                }
            }
            private int _TotalDocuments;
            public int TotalDocuments
            {
                get
                {
                    return _TotalDocuments;
                }
                set
                {
                    // A non-nullable count compared with ==. A new row reports 0 documents until
                    // the count is assigned.
                    if (_TotalDocuments == value)
                        return;
                    _TotalDocuments = value;

                    OnPropertyChanged("TotalDocuments");
                }
            }
            private double? _TotalIgst;
            /// <summary>
            /// DefaultValue(0) is descriptive metadata and does not initialise the field, so a new
            /// instance reports null here. The first assignment of 0 therefore counts as a change
            /// and raises TotalIgst.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get
                {
                    return _TotalIgst;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal and compares two values with
                    // double.Equals. So NaN over NaN, and -0.0 over 0.0, both count as equal and
                    // raise nothing, whereas 0 over null does raise.
                    if (Nullable.Equals(_TotalIgst, value))
                        return;
                    _TotalIgst = value;

                    OnPropertyChanged("TotalIgst");
                }
            }
            private double? _TotalCgst;
            [DefaultValue(0)]
            public double? TotalCgst
            {
                get
                {
                    return _TotalCgst;
                }
                set
                {
                    if (Nullable.Equals(_TotalCgst, value))
                        return;
                    _TotalCgst = value;

                    // Each total raises under its own name, so a listener filtering on TotalCgst
                    // is not woken by changes to TotalIgst, TotalSgst or TotalCess.
                    OnPropertyChanged("TotalCgst");
                }
            }
            private double? _TotalSgst;
            [DefaultValue(0)]
            public double? TotalSgst
            {
                get
                {
                    return _TotalSgst;
                }
                set
                {
                    if (Nullable.Equals(_TotalSgst, value))
                        return;
                    _TotalSgst = value;

                    OnPropertyChanged("TotalSgst");
                }
            }
            private double? _TotalCess;
            [DefaultValue(0)]
            public double? TotalCess
            {
                get
                {
                    return _TotalCess;
                }
                set
                {
                    // TotalCess follows the same null-aware comparison; setting null over a stored
                    // 12.5 raises once, and setting null again raises nothing.
                    if (Nullable.Equals(_TotalCess, value))
                        return;
                    _TotalCess = value;

                    OnPropertyChanged("TotalCess");
                }
            }
            /// <summary>
            /// Per-instance subscriber list for this class, kept apart from every other class's
            /// field. It is null until the first add.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _PropertyChanged;
            /// <summary>
            /// The same lock-free add and remove as CpIsdSummy.PropertyChanged, working on
            /// _PropertyChanged. Each loop exits once CompareExchange returns the snapshot that
            /// pass started from.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    PropertyChangedEventHandler handler, current = _PropertyChanged;
                    do
                    {
                        handler = current;
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)
                                                Delegate.Combine(handler, value);
                        // Example: two threads subscribe A and B at once, starting from null. One
                        // swap wins and stores A. The other gets A back, sees it differs from its
                        // null snapshot, and retries, storing the combination of A and B.
                        current = System.Threading.Interlocked.CompareExchange(
                                  ref _PropertyChanged, newHandler, handler);
                    } while (current != handler);
                }
                remove
                {
                    PropertyChangedEventHandler handler, current = _PropertyChanged;
                    do
                    {
                        handler = current;
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)
                                                Delegate.Remove(handler, value);
                        // Removing a handler that was subscribed twice takes out one copy per
                        // call, so it keeps running until it has been removed as many times as it
                        // was added.
                        current = System.Threading.Interlocked.CompareExchange(
                                  ref _PropertyChanged, newHandler, handler);
                    } while (current != handler);
                }
            }
            /// <summary>
            /// Called from this class's setters only after the backing field has been written, so
            /// if a handler throws, the new value stays stored even though the setter does not
            /// complete normally.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = _PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Row type mapped to FormGSTR2BCpImpgSezSummary. Unlike the other three mapped classes, it
        /// has PortCode and no supplier filing period, filing date, TotalCgst or TotalSgst. Its
        /// nullable totals are TotalTaxableValue, TotalIgst and TotalCess.
        /// </summary>
        [Table("FormGSTR2BCpImpgSezSummary")]
        public class CpImpgSezSummy : INotifyPropertyChanged
        {
            private int _id;
            [Key]
            public int Id
            {
                get
                {
                    return _id;
                }
                set
                {
                    // Id and Gstr2BId compare with plain == on int, so any differing value raises
                    // a notification, including a change back to 0.
                    if (_id == value)
                        return;
                    _id = value;

                    OnPropertyChanged("Id");
                }
            }
            private int _Gstr2BId;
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
                    // Ctin is stored exactly as passed; nothing trims or normalises it, so a value
                    // differing only by a trailing space counts as a change.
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
            private string _PortCode;
            public string PortCode
            {
                get
                {
                    return _PortCode;
                }
                set
                {
                    // PortCode gets the same ordinal test; "abc" replaced by "ABC" raises, while
                    // the identical text assigned again does not.
                    if (string.Equals(_PortCode, value, StringComparison.Ordinal))
                        return;
                    _PortCode = value;

                    OnPropertyChanged("PortCode");
                }
            }
            private int _TotalDocuments;
            public int TotalDocuments
            {
                get
                {
                    return _TotalDocuments;
                }
                set
                {
                    if (_TotalDocuments == value)
                        return;
                    _TotalDocuments = value;

                    OnPropertyChanged("TotalDocuments");
                }
            }
            /// <summary>
            /// TotalTaxableValue starts null like the other totals here; its DefaultValue(0)
            /// annotation does not change that.
            /// </summary>
            private double? _TotalTaxableValue;
            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get
                {
                    return _TotalTaxableValue;
                }
                set
                {
                    // Example: going from null to 1500.0 raises, assigning 1500.0 again does not,
                    // and assigning null afterwards raises once more.
                    if (Nullable.Equals(_TotalTaxableValue, value))
                        return;
                    _TotalTaxableValue = value;

                    OnPropertyChanged("TotalTaxableValue");
                }
            }
            private double? _TotalIgst;
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get
                {
                    return _TotalIgst;
                }
                set
                {
                    if (Nullable.Equals(_TotalIgst, value))
                        return;
                    _TotalIgst = value;

                    OnPropertyChanged("TotalIgst");
                }
            }
            private double? _TotalCess;
            [DefaultValue(0)]
            public double? TotalCess
            {
                get
                {
                    return _TotalCess;
                }
                set
                {
                    if (Nullable.Equals(_TotalCess, value))
                        return;
                    _TotalCess = value;

                    OnPropertyChanged("TotalCess");
                }
            }
            /// <summary>
            /// Own subscriber field for CpImpgSezSummy. Handlers attached to one instance never see
            /// changes made on another.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _PropertyChanged;
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    PropertyChangedEventHandler handler, current = _PropertyChanged;
                    do
                    {
                        handler = current;
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)
                                                Delegate.Combine(handler, value);
                        // Without contention the first CompareExchange finds the snapshot still in
                        // place, so the loop runs exactly once.
                        current = System.Threading.Interlocked.CompareExchange(
                                  ref _PropertyChanged, newHandler, handler);
                    } while (current != handler);
                }
                remove
                {
                    PropertyChangedEventHandler handler, current = _PropertyChanged;
                    do
                    {
                        handler = current;
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)
                                                Delegate.Remove(handler, value);
                        current = System.Threading.Interlocked.CompareExchange(
                                  ref _PropertyChanged, newHandler, handler);
                    } while (current != handler);
                }
            }
            /// <summary>
            /// The name is forwarded unchanged to every handler. An override can inspect it before
            /// deciding whether to call this base method.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = _PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Row type mapped to FormGSTR2BCpEcomSummary. It has the same supplier filing fields and
        /// four nullable tax totals as CpIsdaSummy, has no DocumentType, and adds
        /// TotalTaxableValue.
        /// </summary>
        [Table("FormGSTR2BCpEcomSummary")]
        public class CpEcomSummy : INotifyPropertyChanged
        {
            private int _id;
            [Key]
            public int Id
            {
                get
                {
                    return _id;
                }
                set
                {
                    if (_id == value)
                        return;
                    _id = value;

                    OnPropertyChanged("Id");
                }
            }
            private int _Gstr2BId;
            [Required]
            public int Gstr2BId
            {
                get
                {
                    return _Gstr2BId;
                }
                set
                {
                    // Changing Gstr2BId raises its own notification name, separate from Id, so
                    // listeners can tell which of the two ints moved.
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
            private string _SupplierFilingPeriod;
            public string SupplierFilingPeriod
            {
                get
                {
                    return _SupplierFilingPeriod;
                }
                set
                {
                    // SupplierFilingPeriod and SupplierFilingDate are set independently, and
                    // nothing ties them together; setting one never raises the other's name.
                    if (string.Equals(_SupplierFilingPeriod, value, StringComparison.Ordinal))
                        return;
                    _SupplierFilingPeriod = value;

                    OnPropertyChanged("SupplierFilingPeriod");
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
                    // Null replaced by null returns early. A date replaced by null raises, and so
                    // does null replaced by a date.
                    if (_SupplierFilingDate == value)
                        return;
                    _SupplierFilingDate = value;

                    OnPropertyChanged("SupplierFilingDate");
                }
            }
            private int _TotalDocuments;
            public int TotalDocuments
            {
                get
                {
                    return _TotalDocuments;
                }
                set
                {
                    // Setting 3 over 3 returns early; setting 0 over 3 raises, even though 0 is
                    // also the starting value.
                    if (_TotalDocuments == value)
                        return;
                    _TotalDocuments = value;

                    OnPropertyChanged("TotalDocuments");
                }
            }
            private double? _TotalTaxableValue;
            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get
                {
                    return _TotalTaxableValue;
                }
                set
                {
                    // TotalTaxableValue uses Nullable.Equals like every total here, so null and 0
                    // stay distinct and switching between them always notifies.
                    if (Nullable.Equals(_TotalTaxableValue, value))
                        return;
                    _TotalTaxableValue = value;

                    OnPropertyChanged("TotalTaxableValue");
                }
            }
            private double? _TotalIgst;
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get
                {
                    return _TotalIgst;
                }
                set
                {
                    if (Nullable.Equals(_TotalIgst, value))
                        return;
                    _TotalIgst = value;

                    OnPropertyChanged("TotalIgst");
                }
            }
            private double? _TotalCgst;
            [DefaultValue(0)]
            public double? TotalCgst
            {
                get
                {
                    return _TotalCgst;
                }
                set
                {
                    if (Nullable.Equals(_TotalCgst, value))
                        return;
                    _TotalCgst = value;

                    OnPropertyChanged("TotalCgst");
                }
            }
            private double? _TotalSgst;
            [DefaultValue(0)]
            public double? TotalSgst
            {
                get
                {
                    return _TotalSgst;
                }
                set
                {
                    if (Nullable.Equals(_TotalSgst, value))
                        return;
                    _TotalSgst = value;

                    OnPropertyChanged("TotalSgst");
                }
            }
            private double? _TotalCess;
            [DefaultValue(0)]
            public double? TotalCess
            {
                get
                {
                    return _TotalCess;
                }
                set
                {
                    if (Nullable.Equals(_TotalCess, value))
                        return;
                    _TotalCess = value;

                    OnPropertyChanged("TotalCess");
                }
            }
            /// <summary>
            /// Separate subscriber field for CpEcomSummy, read by its OnPropertyChanged and written
            /// only through the accessors below.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _PropertyChanged;
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    PropertyChangedEventHandler handler, current = _PropertyChanged;
                    do
                    {
                        handler = current;
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)
                                                Delegate.Combine(handler, value);
                        // If another thread swapped the field in between, the returned delegate
                        // differs from handler, and the loop recombines value with that newer
                        // delegate.
                        current = System.Threading.Interlocked.CompareExchange(
                                  ref _PropertyChanged, newHandler, handler);
                    } while (current != handler);
                }
                remove
                {
                    PropertyChangedEventHandler handler, current = _PropertyChanged;
                    do
                    {
                        handler = current;
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)
                                                Delegate.Remove(handler, value);
                        current = System.Threading.Interlocked.CompareExchange(
                                  ref _PropertyChanged, newHandler, handler);
                    } while (current != handler);
                }
            }
            /// <summary>
            /// Handlers receive this instance as the sender, so one handler attached to several
            /// rows can tell which row changed.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = _PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Row type mapped to FormGSTR2BCpEcomaSummary. Its properties and notification logic match
        /// CpEcomSummy name for name, but it maps to its own table, so rows of the two classes are
        /// stored separately.
        /// </summary>
        [Table("FormGSTR2BCpEcomaSummary")]
        public class CpEcomaSummy : INotifyPropertyChanged
        {
            private int _id;
            [Key]
            public int Id
            {
                get
                {
                    return _id;
                }
                set
                {
                    // Id follows the same early-return rule; the event fires only when the key
                    // actually changes.
                    if (_id == value)
                        return;
                    _id = value;

                    OnPropertyChanged("Id");
                }
            }
            private int _Gstr2BId;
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
            private string _SupplierFilingPeriod;
            public string SupplierFilingPeriod
            {
                get
                {
                    return _SupplierFilingPeriod;
                }
                set
                {
                    // An empty string replaces null as a real change here, so SupplierFilingPeriod
                    // raises even though neither value holds any text.
                    if (string.Equals(_SupplierFilingPeriod, value, StringComparison.Ordinal))
                        return;
                    _SupplierFilingPeriod = value;

                    OnPropertyChanged("SupplierFilingPeriod");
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
                    // Two non-null dates with equal ticks compare equal, so reloading the same
                    // date leaves listeners undisturbed.
                    if (_SupplierFilingDate == value)
                        return;
                    _SupplierFilingDate = value;

                    OnPropertyChanged("SupplierFilingDate");
                }
            }
            private int _TotalDocuments;
            public int TotalDocuments
            {
                get
                {
                    return _TotalDocuments;
                }
                set
                {
                    if (_TotalDocuments == value)
                        return;
                    _TotalDocuments = value;

                    OnPropertyChanged("TotalDocuments");
                }
            }
            private double? _TotalTaxableValue;
            [DefaultValue(0)]
            public double? TotalTaxableValue
            {
                get
                {
                    return _TotalTaxableValue;
                }
                set
                {
                    // Example: replacing 250.0 with 250.0 returns early, while replacing it with
                    // 250.01 stores the new value and raises TotalTaxableValue.
                    if (Nullable.Equals(_TotalTaxableValue, value))
                        return;
                    _TotalTaxableValue = value;

                    OnPropertyChanged("TotalTaxableValue");
                }
            }
            private double? _TotalIgst;
            [DefaultValue(0)]
            public double? TotalIgst
            {
                get
                {
                    return _TotalIgst;
                }
                set
                {
                    if (Nullable.Equals(_TotalIgst, value))
                        return;
                    _TotalIgst = value;

                    OnPropertyChanged("TotalIgst");
                }
            }
            private double? _TotalCgst;
            [DefaultValue(0)]
            public double? TotalCgst
            {
                get
                {
                    return _TotalCgst;
                }
                set
                {
                    if (Nullable.Equals(_TotalCgst, value))
                        return;
                    _TotalCgst = value;

                    OnPropertyChanged("TotalCgst");
                }
            }
            private double? _TotalSgst;
            [DefaultValue(0)]
            public double? TotalSgst
            {
                get
                {
                    return _TotalSgst;
                }
                set
                {
                    if (Nullable.Equals(_TotalSgst, value))
                        return;
                    _TotalSgst = value;

                    OnPropertyChanged("TotalSgst");
                }
            }
            private double? _TotalCess;
            [DefaultValue(0)]
            public double? TotalCess
            {
                get
                {
                    return _TotalCess;
                }
                set
                {
                    if (Nullable.Equals(_TotalCess, value))
                        return;
                    _TotalCess = value;

                    OnPropertyChanged("TotalCess");
                }
            }
            /// <summary>
            /// Subscriber list for CpEcomaSummy alone; it starts null, and the remove accessor sets
            /// it back to null once the last handler is removed.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _PropertyChanged;
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    PropertyChangedEventHandler handler, current = _PropertyChanged;
                    do
                    {
                        handler = current;
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)
                                                Delegate.Combine(handler, value);
                        current = System.Threading.Interlocked.CompareExchange(
                                  ref _PropertyChanged, newHandler, handler);
                    } while (current != handler);
                }
                remove
                {
                    // The remove loop mirrors add, but works with Delegate.Remove; a handler that
                    // is not subscribed leaves the field as it was.
                    PropertyChangedEventHandler handler, current = _PropertyChanged;
                    do
                    {
                        handler = current;
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)
                                                Delegate.Remove(handler, value);
                        current = System.Threading.Interlocked.CompareExchange(
                                  ref _PropertyChanged, newHandler, handler);
                    } while (current != handler);
                }
            }
            /// <summary>
            /// With no handlers attached, setters still store their values and call this method,
            /// which then returns without raising anything.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = _PropertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
