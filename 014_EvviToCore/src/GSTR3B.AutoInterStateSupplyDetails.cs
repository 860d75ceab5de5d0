/*
 * Declares entity classes, nested inside GSTR3B and Gstr3BAutoPopulationDtls, whose instances each
 * hold one row: an Id key, a required Gstr3BAutoPopulationId, PointNo and Description text, and a
 * type-specific mix of nullable double amounts, plus PlaceOfSupply for three of the types. Data
 * enters only through property setters. Each setter compares the incoming value with its backing
 * field, stores it when it differs, then calls OnPropertyChanged, which passes the property's name
 * to the PropertyChanged subscribers. No state is shared between instances or types, and no call
 * order is required, though a listener sees only changes made after it subscribes. The Table, Key
 * and Required attributes supply Entity Framework mapping and validation metadata.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class GSTR3B : INotifyPropertyChanged
    {
        public partial class Gstr3BAutoPopulationDtls : INotifyPropertyChanged
        {
            public partial class Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge : INotifyPropertyChanged
            {
                /// <summary>
                /// Holds the subscribers behind the PropertyChanged event, which is declared with
                /// explicit add and remove accessors further down. NonSerialized keeps this
                /// delegate, and with it every subscribed object, out of serializers that honor the
                /// attribute, so only the row data is written.
                /// </summary>
                [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
                /// <summary>
                /// Key marks Id as the primary key for Entity Framework. Like every setter in these
                /// classes, this one writes the backing field and raises PropertyChanged only when
                /// the new value differs. Assigning 5 over 5, for example, produces no
                /// notification.
                /// </summary>
                [Key]
                public int Id
                {
                    get => id;
                    set
                    {
                        // Plain int comparison, so the new key counts as changed only when it
                        // differs from the stored one; setting a new key again after a save raises
                        // nothing.
                        if (id != value)
                        {
                            id = value;
                            OnPropertyChanged(nameof(Id));
                        }
                    }
                }

                /// <summary>
                /// Required adds a validation rule, but an int can never be null, so the rule never
                /// rejects a value. A row whose Gstr3BAutoPopulationId was never set still holds 0
                /// and passes validation.
                /// </summary>
                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get => gstr3BAutoPopulationId;
                    set
                    {
                        if (gstr3BAutoPopulationId != value)
                        {
                            gstr3BAutoPopulationId = value;
                            OnPropertyChanged(nameof(Gstr3BAutoPopulationId));
                        }
                    }
                }

                public string PointNo
                {
                    get => pointNo;
                    set
                    {
                        // Ordinal comparison is case-sensitive and ignores culture, so changing
                        // "a" to "A" counts as a change and raises the event. Assigning null over
                        // null counts as equal and raises nothing, while null to any text, or text
                        // to null, raises once.
                        if(!string.Equals(pointNo, value, StringComparison.Ordinal))
                        {
                            pointNo = value;
                            OnPropertyChanged(nameof(PointNo));
                        }
                    }
                }

                public string Description
                {
                    get => description;
                    set
                    {
                        if(!string.Equals(description, value, StringComparison.Ordinal))
                        {
                            // The field is assigned before the notification, so handlers that read
                            // Description during the event see the new text rather than the old
                            // one.
                            description = value;
                            OnPropertyChanged(nameof(Description));
                        }

                    }
                }

                /// <summary>
                /// DefaultValue(0) is metadata read through the component model. It does not assign
                /// the property, so the starting value is whatever the backing field holds.
                /// </summary>
                [DefaultValue(0)]
                public double? TaxableValue
                {
                    get => taxableValue;
                    set
                    {
                        // Nullable.Equals treats two nulls as equal and null versus any number as
                        // different. Going from null to 0 therefore raises the event once, and a
                        // second 0 raises nothing. The values are compared through double.Equals,
                        // under which NaN equals NaN and 0.0 equals -0.0, so those reassignments
                        // stay silent.
                        if(!Nullable.Equals(taxableValue, value))
                        {
                            taxableValue = value;
                            OnPropertyChanged(nameof(TaxableValue));
                        }

                    }
                }

                [DefaultValue(0)]
                public double? Igst
                {
                    get => igst;
                    set
                    {
                        // Amounts are compared exactly, with no tolerance, so replacing 0.3 with
                        // the result of 0.1 + 0.2 still counts as a change and notifies listeners.
                        if(!Nullable.Equals(igst, value))
                        {
                            igst = value;
                            OnPropertyChanged(nameof(Igst));
                        }

                    }
                }

                [DefaultValue(0)]
                public double? Cgst
                {
                    get => cgst;
                    set
                    {
                        if(!Nullable.Equals(cgst, value))
                        {
                            cgst = value;
                            OnPropertyChanged(nameof(Cgst));
                        }

                    }
                }

                [DefaultValue(0)]
                public double? Sgst
                {
                    get => sgst;
                    set
                    {
                        if(!Nullable.Equals(sgst, value))
                        {
                            sgst = value;
                            OnPropertyChanged(nameof(Sgst));
                        }
                    }
                }

                /// <summary>
                /// Each amount raises a notification under its own name only, so a handler watching
                /// Cess sees nothing when Igst or Cgst changes.
                /// </summary>
                [DefaultValue(0)]
                public double? Cess
                {
                    get => cess;
                    set
                    {
                        if(!Nullable.Equals(cess, value))
                        {
                            cess = value;
                            OnPropertyChanged(nameof(Cess));
                        }
                    }
                }

                /// <summary>
                /// With explicit accessors the NonSerialized attribute can sit directly on
                /// _propertyChanged. The other types get the same effect with field: NonSerialized
                /// on a field-like event.
                /// </summary>
                public event PropertyChangedEventHandler PropertyChanged
                {
                    add { _propertyChanged += value; }
                    remove { _propertyChanged -= value; }
                }
                /// <summary>
                /// Virtual so a derived type can add work around notifications. With no subscribers
                /// the method does nothing. Each call allocates fresh event args carrying the name
                /// it was given, which the setters supply through nameof so the name follows a
                /// property rename.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // The delegate is copied into a local before the null check, so a subscriber
                    // removed between the check and the call cannot leave a null to invoke.
                    PropertyChangedEventHandler handler = _propertyChanged;
                    if(handler != null)
                    {
                        // Handlers run synchronously on the calling thread. An exception from a
                        // handler propagates out of the setter after the field has already taken
                        // the new value.
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            /// <summary>
            /// Table maps this class to its named database table. Unlike the type above, this class
            /// is not partial and declares its own backing fields, and its only amount is a taxable
            /// value.
            /// </summary>
            [Table("FormGstr3BAutoDetailsOfNonGstOutSupply")]
            public class Gstr3BAutoDetailsOfNonGstOutSupply : INotifyPropertyChanged
            {
                /// <summary>
                /// Apart from the explicit nulls these fields have no initializers, so a new
                /// instance starts with Id and Gstr3BAutoPopulationId at 0 and every string and the
                /// amount at null.
                /// </summary>
                private int _Id;
                private int _Gstr3BAutoPopulationId;
                private string _PointNo = null;
                private string _Description = null;
                private double? _TaxableValue;

                [Key]
                public int Id
                {
                    get => _Id;
                    set
                    {
                        if (_Id != value)
                        {
                            _Id = value;
                            OnPropertyChanged(nameof(Id));
                        }
                    }
                }

                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get => _Gstr3BAutoPopulationId;
                    set
                    {
                        if (_Gstr3BAutoPopulationId != value)
                        {
                            _Gstr3BAutoPopulationId = value;
                            OnPropertyChanged(nameof(Gstr3BAutoPopulationId));
                        }
                    }
                }

                public string PointNo
                {
                    get => _PointNo;
                    set
                    {
                        if(!string.Equals(_PointNo, value, StringComparison.Ordinal))
                        {
                            _PointNo = value;
                            OnPropertyChanged(nameof(PointNo));
                        }
                    }
                }

                public string Description
                {
                    get => _Description;
                    set
                    {
                        if(!string.Equals(_Description, value, StringComparison.Ordinal))
                        {
                            _Description = value;
                            OnPropertyChanged(nameof(Description));
                        }

                    }
                }

                /// <summary>
                /// _TaxableValue has no initializer, so despite the DefaultValue(0) metadata a new
                /// row reports null here, not 0, until something assigns it.
                /// </summary>
                [DefaultValue(0)]
                public double? TaxableValue
                {
                    get => _TaxableValue;
                    set
                    {
                        if(!Nullable.Equals(_TaxableValue, value))
                        {
                            _TaxableValue = value;
                            OnPropertyChanged(nameof(TaxableValue));
                        }

                    }
                }

                /// <summary>
                /// The field: target applies NonSerialized to the delegate field behind this event
                /// rather than to the event itself, which keeps subscribers out of serialized data.
                /// </summary>
                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // Same copy-then-check order as in the reverse-charge type. An override that
                    // skips calling this base method silences every notification of the type.
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if(handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            /// <summary>
            /// Mapped to its own table. Adds PlaceOfSupply to the common row fields and carries
            /// both a taxable value and Igst.
            /// </summary>
            [Table("FormGstr3BAutoDetailsOfInterStateSupplyUnReg")]
            public class Gstr3BAutoDetailsOfInterStateSupplyUnReg : INotifyPropertyChanged
            {
                private int _Id;
                private int _Gstr3BAutoPopulationId;
                private string _PointNo = null;
                private string _Description = null;
                /// <summary>
                /// PlaceOfSupply gets no validation or format check in this type, so any string,
                /// including null, is stored as given.
                /// </summary>
                private string _PlaceOfSupply = null;
                private double? _TaxableValue;
                private double? _Igst;

                [Key]
                public int Id
                {
                    get => _Id;
                    set
                    {
                        if (_Id != value)
                        {
                            _Id = value;
                            OnPropertyChanged(nameof(Id));
                        }
                    }
                }

                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get => _Gstr3BAutoPopulationId;
                    set
                    {
                        if (_Gstr3BAutoPopulationId != value)
                        {
                            _Gstr3BAutoPopulationId = value;
                            OnPropertyChanged(nameof(Gstr3BAutoPopulationId));
                        }
                    }
                }

                public string PointNo
                {
                    get => _PointNo;
                    set
                    {
                        if(!string.Equals(_PointNo, value, StringComparison.Ordinal))
                        {
                            _PointNo = value;
                            OnPropertyChanged(nameof(PointNo));
                        }
                    }
                }

                public string Description
                {
                    get => _Description;
                    set
                    {
                        if(!string.Equals(_Description, value, StringComparison.Ordinal))
                        {
                            _Description = value;
                            OnPropertyChanged(nameof(Description));
                        }

                    }
                }

                public string PlaceOfSupply
                {
                    get => _PlaceOfSupply;
                    set
                    {
                        // Uses the same ordinal rule as the other strings, so differently cased
                        // spellings of one place count as different values and each raises a
                        // notification.
                        if(!string.Equals(_PlaceOfSupply, value, StringComparison.Ordinal))
                        {
                            _PlaceOfSupply = value;
                            OnPropertyChanged(nameof(PlaceOfSupply));
                        }
                    }
                }

                [DefaultValue(0)]
                public double? TaxableValue
                {
                    get => _TaxableValue;
                    set
                    {
                        if(!Nullable.Equals(_TaxableValue, value))
                        {
                            _TaxableValue = value;
                            OnPropertyChanged(nameof(TaxableValue));
                        }
                    }
                }

                /// <summary>
                /// Igst and TaxableValue are independent. Setting one never recalculates or
                /// notifies the other, so any ratio between them must be kept by the caller.
                /// </summary>
                [DefaultValue(0)]
                public double? Igst
                {
                    get => _Igst;
                    set
                    {
                        if(!Nullable.Equals(_Igst, value))
                        {
                            _Igst = value;
                            OnPropertyChanged(nameof(Igst));
                        }
                    }
                }

                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // A handler list captured here is the one invoked, even if subscriptions
                    // change while handlers run.
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if(handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            /// <summary>
            /// Same fields, change rules and notification code as
            /// Gstr3BAutoDetailsOfInterStateSupplyUnReg, differing only in class and table name.
            /// Rows of the two kinds therefore live in separate tables and cannot be mixed by a
            /// query on one of them.
            /// </summary>
            [Table("FormGstr3BAutoDetailsOfInterStateSupplyComposition")]
            public class Gstr3BAutoDetailsOfInterStateSupplyComposition : INotifyPropertyChanged
            {
                private int _Id;
                private int _Gstr3BAutoPopulationId;
                private string _PointNo = null;
                private string _Description = null;
                private string _PlaceOfSupply = null;
                private double? _TaxableValue;
                /// <summary>
                /// Starts null like the other amounts. The DefaultValue(0) on Igst below does not
                /// change that.
                /// </summary>
                private double? _Igst;

                [Key]
                public int Id
                {
                    get => _Id;
                    set
                    {
                        if (_Id != value)
                        {
                            _Id = value;
                            OnPropertyChanged(nameof(Id));
                        }
                    }
                }

                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get => _Gstr3BAutoPopulationId;
                    set
                    {
                        if (_Gstr3BAutoPopulationId != value)
                        {
                            _Gstr3BAutoPopulationId = value;
                            OnPropertyChanged(nameof(Gstr3BAutoPopulationId));
                        }
                    }
                }

                public string PointNo
                {
                    get => _PointNo;
                    set
                    {
                        if(!string.Equals(_PointNo, value, StringComparison.Ordinal))
                        {
                            _PointNo = value;
                            OnPropertyChanged(nameof(PointNo));
                        }
                    }
                }

                public string Description
                {
                    get => _Description;
                    set
                    {
                        if(!string.Equals(_Description, value, StringComparison.Ordinal))
                        {
                            _Description = value;
                            OnPropertyChanged(nameof(Description));
                        }

                    }
                }

                public string PlaceOfSupply
                {
                    get => _PlaceOfSupply;
                    set
                    {
                        if(!string.Equals(_PlaceOfSupply, value, StringComparison.Ordinal))
                        {
                            _PlaceOfSupply = value;
                            OnPropertyChanged(nameof(PlaceOfSupply));
                        }
                    }
                }

                [DefaultValue(0)]
                public double? TaxableValue
                {
                    get => _TaxableValue;
                    set
                    {
                        if(!Nullable.Equals(_TaxableValue, value))
                        {
                            _TaxableValue = value;
                            OnPropertyChanged(nameof(TaxableValue));
                        }
                    }
                }

                [DefaultValue(0)]
                public double? Igst
                {
                    get => _Igst;
                    set
                    {
                        if(!Nullable.Equals(_Igst, value))
                        {
                            _Igst = value;
                            OnPropertyChanged(nameof(Igst));
                        }
                    }
                }

                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // Raised with this row as sender, so one handler attached to many rows can
                    // tell which row changed.
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if(handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            /// <summary>
            /// A third copy of the inter-state row fields, mapped to
            /// FormGstr3BAutoDetailsOfInterStateSupplyUIN. The three classes share no base type, so
            /// a change to these common fields must be made in each of them.
            /// </summary>
            [Table("FormGstr3BAutoDetailsOfInterStateSupplyUIN")]
            public class Gstr3BAutoDetailsOfInterStateSupplyUIN : INotifyPropertyChanged
            {
                private int _Id;
                private int _Gstr3BAutoPopulationId;
                private string _PointNo = null;
                private string _Description = null;
                private string _PlaceOfSupply = null;
                private double? _TaxableValue;
                private double? _Igst;

                [Key]
                public int Id
                {
                    get => _Id;
                    set
                    {
                        if (_Id != value)
                        {
                            _Id = value;
                            OnPropertyChanged(nameof(Id));
                        }
                    }
                }

                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get => _Gstr3BAutoPopulationId;
                    set
                    {
                        if (_Gstr3BAutoPopulationId != value)
                        {
                            _Gstr3BAutoPopulationId = value;
                            OnPropertyChanged(nameof(Gstr3BAutoPopulationId));
                        }
                    }
                }

                public string PointNo
                {
                    get => _PointNo;
                    set
                    {
                        if(!string.Equals(_PointNo, value, StringComparison.Ordinal))
                        {
                            _PointNo = value;
                            OnPropertyChanged(nameof(PointNo));
                        }
                    }
                }

                public string Description
                {
                    get => _Description;
                    set
                    {
                        if(!string.Equals(_Description, value, StringComparison.Ordinal))
                        {
                            _Description = value;
                            OnPropertyChanged(nameof(Description));
                        }

                    }
                }

                public string PlaceOfSupply
                {
                    get => _PlaceOfSupply;
                    set
                    {
                        if(!string.Equals(_PlaceOfSupply, value, StringComparison.Ordinal))
                        {
                            _PlaceOfSupply = value;
                            OnPropertyChanged(nameof(PlaceOfSupply));
                        }
                    }
                }

                [DefaultValue(0)]
                public double? TaxableValue
                {
                    get => _TaxableValue;
                    set
                    {
                        if(!Nullable.Equals(_TaxableValue, value))
                        {
                            _TaxableValue = value;
                            OnPropertyChanged(nameof(TaxableValue));
                        }
                    }
                }

                [DefaultValue(0)]
                public double? Igst
                {
                    get => _Igst;
                    set
                    {
                        if(!Nullable.Equals(_Igst, value))
                        {
                            _Igst = value;
                            OnPropertyChanged(nameof(Igst));
                        }
                    }
                }

                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // As in the sibling types, a handler that throws stops any later handlers in
                    // the list from running for this change.
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if(handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            /// <summary>
            /// Unlike the other types, this one holds no taxable value and no place of supply. Its
            /// only amounts are Igst and Cess.
            /// </summary>
            [Table("FormGstr3BAutoDetailsEligibleItcImportOfGoods")]
            public class Gstr3BAutoDetailsEligibleItcImportOfGoods : INotifyPropertyChanged
            {
                private int _Id;
                private int _Gstr3BAutoPopulationId;
                private string _PointNo = null;
                private string _Description = null;
                private double? _Igst;
                /// <summary>
                /// Both amounts start null, so a row built without assignments reports null for
                /// Igst and Cess rather than 0.
                /// </summary>
                private double? _Cess;

                [Key]
                public int Id
                {
                    get => _Id;
                    set
                    {
                        if (_Id != value)
                        {
                            _Id = value;
                            OnPropertyChanged(nameof(Id));
                        }
                    }
                }

                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get => _Gstr3BAutoPopulationId;
                    set
                    {
                        if (_Gstr3BAutoPopulationId != value)
                        {
                            _Gstr3BAutoPopulationId = value;
                            OnPropertyChanged(nameof(Gstr3BAutoPopulationId));
                        }
                    }
                }

                public string PointNo
                {
                    get => _PointNo;
                    set
                    {
                        if(!string.Equals(_PointNo, value, StringComparison.Ordinal))
                        {
                            _PointNo = value;
                            OnPropertyChanged(nameof(PointNo));
                        }
                    }
                }

                public string Description
                {
                    get => _Description;
                    set
                    {
                        if(!string.Equals(_Description, value, StringComparison.Ordinal))
                        {
                            _Description = value;
                            OnPropertyChanged(nameof(Description));
                        }

                    }
                }

                [DefaultValue(0)]
                public double? Igst
                {
                    get => _Igst;
                    set
                    {
                        if(!Nullable.Equals(_Igst, value))
                        {
                            _Igst = value;
                            OnPropertyChanged(nameof(Igst));
                        }
                    }
                }

                [DefaultValue(0)]
                public double? Cess
                {
                    get => _Cess;
                    set
                    {
                        if(!Nullable.Equals(_Cess, value))
                        {
                            _Cess = value;
                            OnPropertyChanged(nameof(Cess));
                        }
                    }
                }

                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;
                /// <summary>
                /// Raises PropertyChanged with this row as sender. A caller can also invoke it
                /// directly with any name, even one that matches no property, and listeners receive
                /// that name unchanged.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if(handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }
        }
    }
}
