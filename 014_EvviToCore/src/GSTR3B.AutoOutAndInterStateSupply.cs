/*
 * Defines the auto-populated GSTR3B record and the row types for its outward supply (3.1) and
 * inter-state supply (3.2) tables. Each type is a change-notifying entity, mapped to a database
 * table by DataAnnotations attributes. A Gstr3BAutoPopulationDtls instance holds the parent
 * identity, three nullable dates and a set of ObservableCollection properties. The ForeignKey
 * attribute on each collection names Gstr3BAutoPopulationId as the property that links a row back
 * to it. Every property setter shown compares the new value with the stored one and, only when
 * they differ, stores it and then calls OnPropertyChanged with the property's name. Listeners
 * therefore always read the new value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class GSTR3B : INotifyPropertyChanged
    {
        #region 3.1 and 3.2 GSTR TABLE
        public partial class Gstr3BAutoPopulationDtls : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for the three date properties. They start as null, and their setters
            /// compare with Nullable.Equals, so assigning null to a field that is still null raises
            /// no event.
            /// </summary>
            private Nullable<DateTime> _gstr1FilingDate;
            private Nullable<DateTime> _gstr2BGenerationDate;
            private Nullable<DateTime> _gstr3BGenerationDate;
            #region Raw auto populated tang from Gstr1
            //////////////////// outward supply liable to reverse charge (3.1a,3.1b, 3.1c and 3.1d)
            [Table("FormGstr3bAutoOutSupplyAndInSupplyLiableToRevCharge")]
            public class Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge : INotifyPropertyChanged
            {
                #region Fields
                /// <summary>
                /// A new row starts with zero in both ints and null in the string and in every
                /// amount. The DefaultValue(0) attributes further down do not change this.
                /// </summary>
                private int id;
                private int gstr3BAutoPopulationId;
                private string natureOfSupply;
                private Nullable<double> taxableValue;
                private Nullable<double> igst;
                private Nullable<double> cgst;
                private Nullable<double> sgst;
                private Nullable<double> cess;
                /// <summary>
                /// The field: target puts NonSerialized on the compiler-generated storage of the
                /// delegate. Binary serialization then skips the subscriber list, so serializing a
                /// row does not drag along the objects that listen to it.
                /// </summary>
                [field: NonSerialized]
                private PropertyChangedEventHandler propertyChanged;
                #endregion

                #region Properties
                /// <summary>
                /// Key marks Id as the primary key of the mapped table. The setter still notifies
                /// like any other property, so a listener sees a change when a key is assigned
                /// after the row is stored.
                /// </summary>
                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        // Assigning the value already held raises nothing. For example, setting Id
                        // to 7 twice in a row stores 7 and notifies once.
                        if (id != value)
                        {
                            id = value;
                            // The store comes before the notification, so a handler that reads Id
                            // inside the event gets the new value. The literal "Id" must match the
                            // property name exactly, or name-based listeners will ignore the
                            // event.
                            OnPropertyChanged("Id");
                        }
                    }
                }

                /// <summary>
                /// An int can never be null, so Required is met by any value, including 0. The
                /// parent's collection properties use this number, through their ForeignKey
                /// attributes, to group rows under one auto-population record.
                /// </summary>
                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get { return gstr3BAutoPopulationId; }
                    set
                    {
                        // A plain value comparison on int. A repeated assignment of the same
                        // parent number is silent.
                        if (gstr3BAutoPopulationId != value)
                        {
                            gstr3BAutoPopulationId = value;
                            OnPropertyChanged("Gstr3BAutoPopulationId");
                        }
                    }
                }

                /// <summary>
                /// Free text describing the supply row. Nothing in this type restricts which values
                /// it may take.
                /// </summary>
                public string NatureOfSupply
                {
                    get { return natureOfSupply; }
                    set
                    {
                        // The ordinal comparison is case-sensitive and culture-free, so changing
                        // "Igst" to "IGST" raises an event. Null and the empty string also count
                        // as different, so replacing null with "" notifies, while null over null
                        // does not.
                        if (!string.Equals(natureOfSupply, value, StringComparison.Ordinal))
                        {
                            natureOfSupply = value;
                            OnPropertyChanged("NatureOfSupply");
                        }
                    }
                }
                
                /// <summary>
                /// DefaultValue is only metadata for designers and serializers that read it. It
                /// does not assign the field, so TaxableValue reads null on a new row until
                /// something sets it.
                /// </summary>
                [System.ComponentModel.DefaultValue(0)]
                public Nullable<double> TaxableValue
                {
                    get { return taxableValue; }
                    set
                    {
                        // Nullable.Equals treats two nulls as equal and null versus 0 as
                        // different. Setting 0 on a fresh row therefore raises an event. For
                        // double it uses double.Equals, so NaN over NaN is silent, and so is -0.0
                        // over 0.0.
                        if (!Nullable.Equals(taxableValue, value))
                        {
                            taxableValue = value;
                            OnPropertyChanged("TaxableValue");
                        }
                    }
                }

                /// <summary>
                /// Integrated tax amount for the row. It uses the same nullable compare-then-notify
                /// rule as TaxableValue.
                /// </summary>
                [System.ComponentModel.DefaultValue(0)]
                public Nullable<double> Igst
                {
                    get { return igst; }
                    set
                    {
                        if (!Nullable.Equals(igst, value))
                        {
                            igst = value;
                            OnPropertyChanged("Igst");
                        }
                    }
                }

                /// <summary>
                /// Central tax amount. Null and 0 stay distinct here too, so a consumer summing
                /// amounts has to decide how to treat null.
                /// </summary>
                [System.ComponentModel.DefaultValue(0)]
                public Nullable<double> Cgst
                {
                    get { return cgst; }
                    set
                    {
                        if (!Nullable.Equals(cgst, value))
                        {
                            cgst = value;
                            OnPropertyChanged("Cgst");
                        }
                    }
                }

                /// <summary>
                /// State tax amount. It is compared and notified exactly as Cgst is.
                /// </summary>
                [System.ComponentModel.DefaultValue(0)]
                public Nullable<double> Sgst
                {
                    get { return sgst; }
                    set
                    {
                        if (!Nullable.Equals(sgst, value))
                        {
                            sgst = value;
                            OnPropertyChanged("Sgst");
                        }
                    }
                }

                /// <summary>
                /// Cess amount. It is the last of the five nullable amounts on this row type.
                /// </summary>
                [System.ComponentModel.DefaultValue(0)]
                public Nullable<double> Cess
                {
                    get { return cess; }
                    set
                    {
                        if (!Nullable.Equals(cess, value))
                        {
                            cess = value;
                            OnPropertyChanged("Cess");
                        }
                    }
                }
                #endregion

                #region NotifyProperty
                /// <summary>
                /// Raises the <see cref="PropertyChanged"/> event directly.
                /// </summary>
                /// <param name="propertyName">
                /// Property name to use when notifying listeners. This
                /// should be specified and should not be derived from
                /// other information, for the sake of performance.
                /// </param>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // The delegate is copied to a local before the null test. If another thread
                    // removes the last handler between the test and the call, the field becomes
                    // null, but the local copy still holds the old list and is invoked without a
                    // NullReferenceException.
                    PropertyChangedEventHandler handler = propertyChanged;
                    bool hasHandler = handler != null;
                    if (hasHandler)
                    {
                        // Handlers run synchronously on the thread that called the setter. If a
                        // handler throws, the exception reaches the setter's caller after the
                        // field has already been updated.
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
                /// <summary>
                /// Custom accessors replace the compiler's default event storage, so subscribe and
                /// unsubscribe work on the private propertyChanged field through a lock-free retry
                /// loop.
                /// </summary>
                public event PropertyChangedEventHandler PropertyChanged
                {
                    add
                    {
                        // Snapshot of the current handler list. It is the starting guess for the
                        // compare-and-swap below.
                        PropertyChangedEventHandler original = propertyChanged;
                        PropertyChangedEventHandler comparand;
                        do
                        {
                            comparand = original;
                            // Delegate.Combine builds a new delegate and leaves the old one
                            // unchanged. Combining null with a handler yields that handler. Adding
                            // the same handler twice puts it in the list twice, so it is then
                            // called twice per change.
                            PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                            // CompareExchange writes combined only if the field still holds
                            // comparand, and returns whatever it found. Suppose thread A read null
                            // while thread B stored h2 first. A then gets h2 back, sees it differ
                            // from null, and retries, producing h2 followed by its own handler.
                            original = System.Threading.Interlocked.CompareExchange(ref propertyChanged, combined, comparand);
                        } while (original != comparand);
                    }
                    remove
                    {
                        PropertyChangedEventHandler original = propertyChanged;
                        PropertyChangedEventHandler comparand;
                        do
                        {
                            comparand = original;
                            // Delegate.Remove drops the last occurrence of the handler. If the
                            // handler is not in the list, the list comes back unchanged. Removing
                            // the only handler yields null, which OnPropertyChanged then treats as
                            // no subscribers.
                            PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                            // The same retry rule as in add. A concurrent subscribe or unsubscribe
                            // makes the swap fail, and the removal is recomputed from the newer
                            // list.
                            original = System.Threading.Interlocked.CompareExchange(ref propertyChanged, combined, comparand);
                        } while (original != comparand);
                    }
                }
                #endregion

                /// <summary>
                /// The parameterless constructor assigns nothing, so a row built this way holds
                /// only the field defaults described above.
                /// </summary>
                public Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge()
                {

                }
            }

            //////////////// inter state supply (3.2 a)
            [Table("FormGstr3bAutoInterStateSupplyUnReg")]
            public class Gstr3BAutoInterStateSupplyUnReg : INotifyPropertyChanged
            {
                #region Fields
                /// <summary>
                /// The 3.2 a row keeps only a taxable value and an integrated tax amount, next to
                /// the nature and place of supply. It has no central tax, state tax or cess fields.
                /// </summary>
                private int id;
                private int gstr3BAutoPopulationId;
                private string natureOfSupply;
                private string placeOfSupply;
                private Nullable<double> taxableValue;
                private Nullable<double> igst;
                /// <summary>
                /// As in the 3.1 row, the handler list is kept out of binary serialization.
                /// </summary>
                [field: NonSerialized]
                private PropertyChangedEventHandler propertyChanged;
                #endregion

                #region Properties
                /// <summary>
                /// Primary key of the mapped table, named by the Table attribute on this class.
                /// </summary>
                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        if (id != value)
                        {
                            id = value;
                            OnPropertyChanged("Id");
                        }
                    }
                }

                /// <summary>
                /// The link to the parent record. Being an int, it always satisfies Required, even
                /// when left at 0.
                /// </summary>
                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get { return gstr3BAutoPopulationId; }
                    set
                    {
                        if (gstr3BAutoPopulationId != value)
                        {
                            gstr3BAutoPopulationId = value;
                            OnPropertyChanged("Gstr3BAutoPopulationId");
                        }
                    }
                }

                public string NatureOfSupply
                {
                    get { return natureOfSupply; }
                    set
                    {
                        // Ordinal, case-sensitive comparison. A change only in letter case still
                        // counts as a change and notifies.
                        if (!string.Equals(natureOfSupply, value, StringComparison.Ordinal))
                        {
                            natureOfSupply = value;
                            OnPropertyChanged("NatureOfSupply");
                        }
                    }
                }
                
                /// <summary>
                /// Place of supply is kept as a plain string. It is not parsed or checked here, so
                /// any text is stored as given.
                /// </summary>
                public string PlaceOfSupply
                {
                    get { return placeOfSupply; }
                    set
                    {
                        // Ordinal comparison again. Replacing null with an empty string notifies,
                        // because the two are not equal under this rule.
                        if (!string.Equals(placeOfSupply, value, StringComparison.Ordinal))
                        {
                            placeOfSupply = value;
                            OnPropertyChanged("PlaceOfSupply");
                        }
                    }
                }

                /// <summary>
                /// As with the other amounts, DefaultValue does not initialize the field, so this
                /// reads null until assigned.
                /// </summary>
                [System.ComponentModel.DefaultValue(0)]
                public Nullable<double> TaxableValue
                {
                    get { return taxableValue; }
                    set
                    {
                        // Nullable.Equals keeps null and 0 apart. Clearing a value back to null
                        // after it held 0 raises an event.
                        if (!Nullable.Equals(taxableValue, value))
                        {
                            taxableValue = value;
                            OnPropertyChanged("TaxableValue");
                        }
                    }
                }

                [System.ComponentModel.DefaultValue(0)]
                public Nullable<double> Igst
                {
                    get { return igst; }
                    set
                    {
                        // The integrated tax amount follows the same compare, store, then notify
                        // order.
                        if (!Nullable.Equals(igst, value))
                        {
                            igst = value;
                            OnPropertyChanged("Igst");
                        }
                    }
                }
                #endregion

                #region NotifyProperty
                /// <summary>
                /// Raises the <see cref="PropertyChanged"/> event directly.
                /// </summary>
                /// <param name="propertyName">
                /// Property name to use when notifying listeners. This
                /// should be specified and should not be derived from
                /// other information, for the sake of performance.
                /// </param>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // A local copy of the delegate guards against a concurrent unsubscribe between
                    // the check and the call.
                    PropertyChangedEventHandler handler = propertyChanged;
                    bool hasHandler = handler != null;
                    if (hasHandler)
                    {
                        // Listeners receive this row as sender and the literal property name. They
                        // are called in the order they subscribed.
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
                public event PropertyChangedEventHandler PropertyChanged
                {
                    add
                    {
                        // The starting guess for the lock-free subscribe loop that follows.
                        PropertyChangedEventHandler original = propertyChanged;
                        PropertyChangedEventHandler comparand;
                        do
                        {
                            comparand = original;
                            PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                            // The loop ends only when the field still held the list this combined
                            // delegate was built from. So no concurrent subscription is lost.
                            original = System.Threading.Interlocked.CompareExchange(ref propertyChanged, combined, comparand);
                        } while (original != comparand);
                    }
                    remove
                    {
                        PropertyChangedEventHandler original = propertyChanged;
                        PropertyChangedEventHandler comparand;
                        do
                        {
                            comparand = original;
                            // An unsubscribe of a handler that was never added leaves the list as
                            // it is. The swap then succeeds with no change.
                            PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                            original = System.Threading.Interlocked.CompareExchange(ref propertyChanged, combined, comparand);
                        } while (original != comparand);
                    }
                }
                #endregion

                /// <summary>
                /// Parameterless constructor. All fields keep their defaults until set.
                /// </summary>
                public Gstr3BAutoInterStateSupplyUnReg()
                {

                }
            }

            ////////////////// inter state supply to composition dealer(3.2 b)
            [Table("FormGstr3bAutoInterStateSupplyComposition")]
            public partial class Gstr3BAutoInterStateSupplyComposition : INotifyPropertyChanged
            {
                #region Fields
                /// <summary>
                /// The 3.2 b row holds the same set of fields as the 3.2 a row and is mapped to its
                /// own table.
                /// </summary>
                private int id;
                private int gstr3BAutoPopulationId;
                private string natureOfSupply;
                private string placeOfSupply;
                private Nullable<double> taxableValue;
                private Nullable<double> igst;
                /// <summary>
                /// The handler storage for this partial class. As elsewhere, it is kept out of
                /// binary serialization.
                /// </summary>
                [field: NonSerialized]
                private PropertyChangedEventHandler _propertyChanged;
                #endregion

                #region Properties
                /// <summary>
                /// Primary key. Assigning a different Id notifies, assigning the same one does not.
                /// </summary>
                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        if (id != value)
                        {
                            id = value;
                            OnPropertyChanged("Id");
                        }
                    }
                }

                /// <summary>
                /// Links this row to its parent auto-population record. Int values always pass
                /// Required.
                /// </summary>
                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get { return gstr3BAutoPopulationId; }
                    set
                    {
                        if (gstr3BAutoPopulationId != value)
                        {
                            gstr3BAutoPopulationId = value;
                            OnPropertyChanged("Gstr3BAutoPopulationId");
                        }
                    }
                }

                public string NatureOfSupply
                {
                    get { return natureOfSupply; }
                    set
                    {
                        // Case-sensitive ordinal check. Only a real text change triggers
                        // notification.
                        if (!string.Equals(natureOfSupply, value, StringComparison.Ordinal))
                        {
                            natureOfSupply = value;
                            OnPropertyChanged("NatureOfSupply");
                        }
                    }
                }

                public string PlaceOfSupply
                {
                    get { return placeOfSupply; }
                    set
                    {
                        // Ordinal comparison of the place of supply. Case differences count as
                        // changes.
                        if (!string.Equals(placeOfSupply, value, StringComparison.Ordinal))
                        {
                            placeOfSupply = value;
                            OnPropertyChanged("PlaceOfSupply");
                        }
                    }
                }

                [System.ComponentModel.DefaultValue(0)]
                public Nullable<double> TaxableValue
                {
                    get { return taxableValue; }
                    set
                    {
                        // Two nulls are equal, and null versus 0 is a change.
                        if (!Nullable.Equals(taxableValue, value))
                        {
                            taxableValue = value;
                            OnPropertyChanged("TaxableValue");
                        }
                    }
                }

                [System.ComponentModel.DefaultValue(0)]
                public Nullable<double> Igst
                {
                    get { return igst; }
                    set
                    {
                        // Integrated tax amount. It is stored before listeners are told.
                        if (!Nullable.Equals(igst, value))
                        {
                            igst = value;
                            OnPropertyChanged("Igst");
                        }
                    }
                }
                #endregion

                #region Constructor
                /// <summary>
                /// Empty constructor. A new row starts with zero ints and null strings and amounts.
                /// </summary>
                public Gstr3BAutoInterStateSupplyComposition()
                {

                }
                #endregion
            }
            #endregion


            #region Properties

            /// <summary>
            /// Identifies the GSTR3B record this auto-populated data belongs to. As an int it is
            /// never null, so Required accepts 0.
            /// </summary>
            [Required]
            public int Gstr3BId
            {
                get { return gstr3BId; }
                set
                {
                    if (gstr3BId != value)
                    {
                        gstr3BId = value;
                        OnPropertyChanged("Gstr3BId");
                    }
                }
            }

            /// <summary>
            /// The GSTIN is compared ordinally. The same number written in different letter case is
            /// treated as a change and notifies.
            /// </summary>
            public string GSTIN
            {
                get { return gstin; }
                set
                {
                    if (!string.Equals(gstin, value, StringComparison.Ordinal))
                    {
                        gstin = value;
                        OnPropertyChanged("GSTIN");
                    }
                }
            }

            /// <summary>
            /// Reurn period indicates the month for which the file is being prepared.
            /// </summary>
            public string ReturnPeriod
            {
                // The return period is held as text and compared ordinally. Two spellings of the
                // same month are therefore distinct values, and nothing here parses or validates
                // them.
                get { return returnPeriod; }
                set
                {
                    if (!string.Equals(returnPeriod, value, StringComparison.Ordinal))
                    {
                        returnPeriod = value;
                        OnPropertyChanged("ReturnPeriod");
                    }
                }
            }

            /// <summary>
            /// This field will mention the date when the GSTR1 was filed for which this Gstr3B auto populated record is generated
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> Gstr1FilingDate
            {
                // Getter for the first of the three dates. It returns null until a date has been
                // assigned.
                get { return _gstr1FilingDate; }
                set
                {
                    // Nullable<DateTime> equality compares ticks only. Two values with equal ticks
                    // but different DateTimeKind count as equal and raise no event.
                    if (!Nullable.Equals(_gstr1FilingDate, value))
                    {
                        _gstr1FilingDate = value;
                        // DisplayFormat only changes how the value is shown by code that reads the
                        // attribute, as day-month-year with dashes. The stored DateTime keeps its
                        // full time part.
                        OnPropertyChanged("Gstr1FilingDate");
                    }
                }
            }

            /// <summary>
            /// This field will mention the date when the GSTR2B was generated for which this Gstr3B auto populated record is generated
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> Gstr2BGenerationDate
            {
                get { return _gstr2BGenerationDate; }
                set
                {
                    // Same nullable rule: null to null is silent, and any change between null and
                    // a date notifies.
                    if (!Nullable.Equals(_gstr2BGenerationDate, value))
                    {
                        _gstr2BGenerationDate = value;
                        OnPropertyChanged("Gstr2BGenerationDate");
                    }
                }
            }

            /// <summary>
            /// This field will mention the date when the GSTR3B was generated itself
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> Gstr3BGenerationDate
            {
                // Getter for the date this record itself was produced. It is independent of the
                // other two dates; nothing here orders or compares them.
                get { return _gstr3BGenerationDate; }
                set
                {
                    if (!Nullable.Equals(_gstr3BGenerationDate, value))
                    {
                        _gstr3BGenerationDate = value;
                        // As with the other dates, the field is updated before listeners hear the
                        // name.
                        OnPropertyChanged("Gstr3BGenerationDate");
                    }
                }
            }

            /// <summary>
            /// This field will mention the 3.1a, 3.1b, 3.1c, 3.1 d autopopulation records    
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge>
                OutwardAndInwardSupplyLiableToRevercharge
            {
                // The ForeignKey attribute on this collection names the row type's
                // Gstr3BAutoPopulationId as the link to this record. virtual lets a derived type
                // override both accessors.
                get
                {
                    return outSupplyAndInSupplyLiableToRevCharge;
                }
                set
                {
                    // object.Equals falls back to reference identity for ObservableCollection.
                    // Assigning a different collection with identical rows still notifies, while
                    // adding or removing rows in the current collection raises no PropertyChanged
                    // here, only the collection's own CollectionChanged.
                    if (!object.Equals(outSupplyAndInSupplyLiableToRevCharge, value))
                    {
                        outSupplyAndInSupplyLiableToRevCharge = value;
                        // The name passed matches this property's exact spelling. Renaming the
                        // property without changing the string would silence bindings on it.
                        OnPropertyChanged("OutwardAndInwardSupplyLiableToRevercharge");
                    }
                }
            }

            /// <summary>
            /// This field will mention the table 3.2 a auto population record
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoInterStateSupplyUnReg>
                InterStateSupplyToUnRegisteredPerson
            {
                get
                {
                    // Returns the stored collection as is, with no lazy creation in this getter.
                    return interStateSupplyUnReg;
                }
                set
                {
                    // Swapping in another collection instance notifies. Assigning the same
                    // instance again, even after its contents changed, does not.
                    if (!object.Equals(interStateSupplyUnReg, value))
                    {
                        interStateSupplyUnReg = value;
                        OnPropertyChanged("InterStateSupplyToUnRegisteredPerson");
                    }
                }
            }

            /// <summary>
            /// This field will mention the 3.2 b auto population record
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoInterStateSupplyComposition>
                InterStateSupplyToComposition
            {
                get
                {
                    // The 3.2 b rows. The Gstr3BAutoInterStateSupplyComposition type above
                    // declares the Gstr3BAutoPopulationId property that the ForeignKey attribute
                    // names.
                    return interStateSupplyComposition;
                }
                set
                {
                    // Reference comparison, so only a new collection object raises the event.
                    if (!object.Equals(interStateSupplyComposition, value))
                    {
                        interStateSupplyComposition = value;
                        OnPropertyChanged("InterStateSupplyToComposition");
                    }
                }
            }

            /// <summary>
            /// This field will mention the 3.2c auto populated record
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoInterStateSupplyUIN>
                InterStateSupplyToUinHolder
            {
                get
                {
                    // Returns the 3.2 c collection exactly as stored.
                    return interStateSupplyUin;
                }
                set
                {
                    // Replacing the collection notifies under the literal name
                    // InterStateSupplyToUinHolder, which must stay in step with the property name.
                    if (!object.Equals(interStateSupplyUin, value))
                    {
                        interStateSupplyUin = value;
                        OnPropertyChanged("InterStateSupplyToUinHolder");
                    }
                }
            }

            /// <summary>
            /// This field will mention the 4.1.a Eligible Itc Details
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection<Gstr3BAutoEligibleITC>
                EligibleItcDetails
            {
                // The 4.1 a rows, returned as stored.
                get { return eligibleItc; }
                set
                {
                    // Only a different collection instance counts as a change here.
                    if (!object.Equals(eligibleItc, value))
                    {
                        eligibleItc = value;
                        OnPropertyChanged("EligibleItcDetails");
                    }
                }
            }

            /// <summary>
            /// This field will mention the Table 5a detail    
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt>
                DetailsOfOutSupplyOtherThanZeroNilExempt
            {
                get
                {
                    // Returns the 5 a collection reference as stored.
                    return detailsOfOutSupplyOtherThanZeroNilExempt;
                }
                set
                {
                    // Identity comparison. Setting null over a non-null collection notifies, and
                    // setting null again is silent.
                    if (!object.Equals(detailsOfOutSupplyOtherThanZeroNilExempt, value))
                    {
                        detailsOfOutSupplyOtherThanZeroNilExempt = value;
                        OnPropertyChanged("DetailsOfOutSupplyOtherThanZeroNilExempt");
                    }
                }
            }

            /// <summary>
            /// This field will mention the table 5b detail
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoDetailsOfZeroRated>
                DetailsOfZeroRated
            {
                get
                {
                    // Returns the 5 b collection as stored.
                    return detailsOfZeroRated;
                }
                set
                {
                    // As with the other collections, changing rows inside the collection is not
                    // reported through this property.
                    if (!object.Equals(detailsOfZeroRated, value))
                    {
                        detailsOfZeroRated = value;
                        OnPropertyChanged("DetailsOfZeroRated");
                    }
                }
            }

            /// <summary>
            /// This field will mention the table 5c detail
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoDetailsOfNilRatedExempted>
                DetailsOfNilRatedExempted
            {
                get
                {
                    // Returns the 5 c collection as stored.
                    return detailsOfNilRatedExempted;
                }
                set
                {
                    // A new collection instance notifies, and the same instance does not.
                    if (!object.Equals(detailsOfNilRatedExempted, value))
                    {
                        detailsOfNilRatedExempted = value;
                        OnPropertyChanged("DetailsOfNilRatedExempted");
                    }
                }
            }

            /// <summary>
            /// This field will mention the table 5d detail
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual
                ObservableCollection
                    <Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge>
                DetailsOfInwardSupplyLiableToRevCharge
            {
                get
                {
                    // Returns the 5 d collection as stored.
                    return detailsOfInwardSupplyLiableToRevCharge;
                }
                set
                {
                    // Identity comparison, then store, then notify with the matching property
                    // name.
                    if (!object.Equals(detailsOfInwardSupplyLiableToRevCharge, value))
                    {
                        detailsOfInwardSupplyLiableToRevCharge = value;
                        OnPropertyChanged("DetailsOfInwardSupplyLiableToRevCharge");
                    }
                }
            }

            /// <summary>
            /// This field will mention the table 5e detail
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoDetailsOfNonGstOutSupply>
                DetailsOfNonGstOutSupply
            {
                get
                {
                    // Returns the 5 e collection as stored.
                    return detailsOfNonGstOutSupply;
                }
                set
                {
                    // Only replacing the collection object raises PropertyChanged.
                    if (!object.Equals(detailsOfNonGstOutSupply, value))
                    {
                        detailsOfNonGstOutSupply = value;
                        OnPropertyChanged("DetailsOfNonGstOutSupply");
                    }
                }
            }

            /// <summary>
            /// This field will mention the table 5f detail
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoDetailsOfInterStateSupplyUnReg>
                DetailsOfInterStateSupplyToUnRegisteredPerson
            {
                get
                {
                    // Returns the 5 f collection as stored.
                    return detailsOfInterStateSupplyUnReg;
                }
                set
                {
                    // Reference comparison decides whether listeners hear about the swap.
                    if (!object.Equals(detailsOfInterStateSupplyUnReg, value))
                    {
                        detailsOfInterStateSupplyUnReg = value;
                        OnPropertyChanged("DetailsOfInterStateSupplyToUnRegisteredPerson");
                    }
                }
            }

            /// <summary>
            /// This field will mention the table 5g detail
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoDetailsOfInterStateSupplyComposition>
                DetailsOfInterStateSupplyToComposition
            {
                get
                {
                    // Returns the 5 g collection as stored.
                    return detailsOfInterStateSupplyComposition;
                }
                set
                {
                    // A different instance notifies, and contents changes do not.
                    if (!object.Equals(detailsOfInterStateSupplyComposition, value))
                    {
                        detailsOfInterStateSupplyComposition = value;
                        OnPropertyChanged("DetailsOfInterStateSupplyToComposition");
                    }
                }
            }

            /// <summary>
            /// This field will mention the table 5h detail
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoDetailsOfInterStateSupplyUIN>
                DetailsOfInterStateSupplyToUinHolder
            {
                get
                {
                    // Returns the 5 h collection as stored.
                    return detailsOfInterStateSupplyUin;
                }
                set
                {
                    // Identity check, then store, then notify under the exact property name.
                    if (!object.Equals(detailsOfInterStateSupplyUin, value))
                    {
                        detailsOfInterStateSupplyUin = value;
                        OnPropertyChanged("DetailsOfInterStateSupplyToUinHolder");
                    }
                }
            }

            /// <summary>
            /// This field will mention the 4a detail
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoDetailsEligibleItcImportOfGoods>
                DetailsEligibleItcImportOfGoods
            {
                get
                {
                    // Returns the 4 a collection as stored.
                    return detailsEligibleItcImportOfGoods;
                }
                set
                {
                    // Swapping the collection notifies, while editing its rows does not.
                    if (!object.Equals(detailsEligibleItcImportOfGoods, value))
                    {
                        detailsEligibleItcImportOfGoods = value;
                        OnPropertyChanged("DetailsEligibleItcImportOfGoods");
                    }
                }
            }

            /// <summary>
            /// This field will mention the 4b and 5d populated record for the ITC in Supply Liable to Reverse Charge
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge>
                DetailsEligibleItcInSupplyLiableToRevCharge
            {
                get
                {
                    // Returns the 4 b collection as stored.
                    return detailsEligibleItcInSupplyLiableToRevCharge;
                }
                set
                {
                    // Reference identity decides the change, so the same collection reassigned
                    // raises nothing.
                    if (!object.Equals(detailsEligibleItcInSupplyLiableToRevCharge, value))
                    {
                        detailsEligibleItcInSupplyLiableToRevCharge = value;
                        OnPropertyChanged("DetailsEligibleItcInSupplyLiableToRevCharge");
                    }
                }
            }

            /// <summary>
            /// This field will mention the 4c detail auto populated record
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoDetailsEligibleItcInSupplyISD>
                DetailsEligibleItcInSupplyISD
            {
                get
                {
                    // Returns the 4 c collection as stored.
                    return detailsEligibleItcInSupplyIsd;
                }
                set
                {
                    // Only a new collection object counts as a change.
                    if (!object.Equals(detailsEligibleItcInSupplyIsd, value))
                    {
                        detailsEligibleItcInSupplyIsd = value;
                        OnPropertyChanged("DetailsEligibleItcInSupplyISD");
                    }
                }
            }

            /// <summary>
            /// This field will mention the 4d auto populated record
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoDetailsEligibleItcAllOtherItc>
                DetailsEligibleItcAllOtherItc
            {
                get
                {
                    // Returns the 4 d collection as stored.
                    return detailsEligibleItcAllOtherItc;
                }
                set
                {
                    // The same compare-store-notify order as every other collection property.
                    if (!object.Equals(detailsEligibleItcAllOtherItc, value))
                    {
                        detailsEligibleItcAllOtherItc = value;
                        OnPropertyChanged("DetailsEligibleItcAllOtherItc");
                    }
                }
            }

            /// <summary>
            /// This field will mention the 4e Details of ITC Reversed and Ineligible as per the upload autopopulation records
            /// </summary>
            [ForeignKey("Gstr3BAutoPopulationId")]
            public virtual ObservableCollection
                <Gstr3BAutoDetailsEligibleItcReversedOther>
                DetailsEligibleItcReversedOther
            {
                get
                {
                    // Returns the 4 e collection as stored.
                    return detailsEligibleItcReversedOther;
                }
                set
                {
                    // The last collection property. A new instance notifies under the name
                    // DetailsEligibleItcReversedOther.
                    if (!object.Equals(detailsEligibleItcReversedOther, value))
                    {
                        detailsEligibleItcReversedOther = value;
                        OnPropertyChanged("DetailsEligibleItcReversedOther");
                    }
                }
            }

            #endregion

            /// <summary>
            /// The constructor assigns nothing, so every collection and scalar starts at whatever
            /// its field initializer or default gives.
            /// </summary>
            public Gstr3BAutoPopulationDtls()
            {

            }

            #region NotifyProperty
            /// <summary>
            /// Raises the <see cref="PropertyChanged"/> event directly.
            /// </summary>
            /// <param name="propertyName">
            /// Property name to use when notifying listeners. This
            /// should be specified and should not be derived from
            /// other information, for the sake of performance.
            /// </param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The delegate is read once into a local, so the null test and the call see the
                // same handler list even if another thread unsubscribes in between.
                PropertyChangedEventHandler handler = propertyChanged;
                bool hasHandler = handler != null;
                if (hasHandler)
                {
                    // Handlers run synchronously. A handler that throws stops the remaining
                    // handlers, and the exception surfaces from the setter after the new value is
                    // already stored.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // The snapshot that starts the compare-and-swap subscribe loop.
                    PropertyChangedEventHandler original = propertyChanged;
                    PropertyChangedEventHandler comparand;
                    do
                    {
                        comparand = original;
                        // Combining yields a new delegate with the handler appended. Subscribing
                        // the same handler twice makes it fire twice per change.
                        PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                        // The swap succeeds only if no other thread changed the list since the
                        // snapshot. Otherwise the returned value becomes the next guess and the
                        // loop retries.
                        original = System.Threading.Interlocked.CompareExchange(ref propertyChanged, combined, comparand);
                    } while (original != comparand);
                }
                remove
                {
                    PropertyChangedEventHandler original = propertyChanged;
                    PropertyChangedEventHandler comparand;
                    do
                    {
                        comparand = original;
                        // Removing takes out the last matching occurrence. A handler that is
                        // absent leaves the list unchanged, and removing the only one leaves null.
                        PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                        // The retry condition matches add, so a removal racing with another
                        // subscribe or unsubscribe is recomputed rather than lost.
                        original = System.Threading.Interlocked.CompareExchange(ref propertyChanged, combined, comparand);
                    } while (original != comparand);
                }
            }
            #endregion
        }
        #endregion
    }
}
