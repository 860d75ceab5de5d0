/*
 * Defines data-annotated row types for the auto-populated part of the GSTR3B data. Each row links
 * to a parent record through a required Gstr3BAutoPopulationId, and most rows map to a named
 * table. The UIN, eligible ITC, outward, zero-rated and nil-rated rows keep their values in
 * private fields behind properties. Each setter compares the incoming value with the stored one
 * and returns early on a match, so PropertyChanged fires only on a real change. Strings compare
 * ordinally and the nullable amounts through Nullable.Equals. Every notification goes through a
 * public virtual OnPropertyChanged that invokes subscribers only when at least one is attached.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class GSTR3B : INotifyPropertyChanged
    {
        public partial class Gstr3BAutoPopulationDtls : INotifyPropertyChanged
        {
            public partial class Gstr3BAutoInterStateSupplyComposition : INotifyPropertyChanged
            {
                /// <summary>
                /// Subscriptions are stored in _propertyChanged instead of a field-like event, so
                /// OnPropertyChanged below must raise through _propertyChanged and not through PropertyChanged.
                /// </summary>
                public event PropertyChangedEventHandler PropertyChanged
                {
                    // Adding follows Delegate.Combine rules: a null handler changes nothing, and a
                    // handler added twice is invoked twice for each notification.
                    add { _propertyChanged += value; }
                    // Removing drops the last matching occurrence of the handler, and removing a
                    // handler that was never added leaves the list as it was.
                    remove { _propertyChanged -= value; }
                }

                /// <summary>
                /// Because this method is public and virtual, outside code can raise a notification
                /// under any name, and a derived class can override it to change how notifications
                /// go out.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // After the last handler is removed, the delegate field is null again, and
                    // invoking it without this check would throw NullReferenceException.
                    if (_propertyChanged != null)
                    {
                        // The sender is this instance, and the name passes through unchecked, so
                        // listeners receive exactly the string the caller supplied.
                        _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            /// <summary>
            /// This row holds only a nature of supply, a place of supply, a taxable value and an
            /// IGST amount, with no CGST, SGST or cess columns.
            /// </summary>
            [Table("FormGstr3bAutoInterStateSupplyUIN")]
            public class Gstr3BAutoInterStateSupplyUIN : INotifyPropertyChanged
            {
                /// <summary>
                /// Backing fields start at their type defaults: 0 for the two ints and null for the
                /// strings and amounts.
                /// </summary>
                private int id;
                private int gstr3BAutoPopulationId;
                private string natureOfSupply;
                private string placeOfSupply;
                private Double? taxableValue;
                private Double? igst;

                /// <summary>
                /// [Key] marks Id as the primary key of the mapped table for the data-annotation
                /// mapping.
                /// </summary>
                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        // A same-value assignment returns before notifying. For example, setting
                        // Id from 5 to 5 raises nothing, while 5 to 6 raises one PropertyChanged
                        // for "Id".
                        if (id == value)
                            return;
                        id = value;
                        // Using nameof keeps the raised name in step with the property name if the
                        // property is renamed.
                        OnPropertyChanged(nameof(Id));
                    }
                }

                /// <summary>
                /// On a non-nullable int, [Required] passes validation even at 0, since the value
                /// can never be null. A row whose parent id was never assigned therefore still
                /// validates, holding 0.
                /// </summary>
                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get { return gstr3BAutoPopulationId; }
                    set
                    {
                        if (gstr3BAutoPopulationId == value)
                            return;
                        gstr3BAutoPopulationId = value;
                        OnPropertyChanged(nameof(Gstr3BAutoPopulationId));
                    }
                }

                public string NatureOfSupply
                {
                    get { return natureOfSupply; }
                    set
                    {
                        // The ordinal comparison works per character code with no culture or case
                        // folding. Changing "Goods" to "goods" raises a change, null to null does
                        // not, and null to "Goods" does.
                        if (string.Equals(natureOfSupply, value, StringComparison.Ordinal))
                            return;
                        natureOfSupply = value;
                        OnPropertyChanged(nameof(NatureOfSupply));
                    }
                }

                public string PlaceOfSupply
                {
                    get { return placeOfSupply; }
                    set
                    {
                        if (string.Equals(placeOfSupply, value, StringComparison.Ordinal))
                            return;
                        placeOfSupply = value;
                        OnPropertyChanged(nameof(PlaceOfSupply));
                    }
                }

                /// <summary>
                /// [DefaultValue(0)] is descriptive metadata for tools and serializers and assigns
                /// nothing, so taxableValue stays null until a value is set.
                /// </summary>
                [DefaultValue(0)]
                public Double? TaxableValue
                {
                    get { return taxableValue; }
                    set
                    {
                        // Nullable.Equals treats two nulls as equal and null against any number as
                        // different, so moving from null to 0 raises a notification. With values
                        // on both sides it uses Double.Equals, under which 0.0 equals -0.0 and NaN
                        // equals NaN, so neither case repeats a notification.
                        if (Nullable.Equals(taxableValue, value))
                            return;
                        taxableValue = value;
                        OnPropertyChanged(nameof(TaxableValue));
                    }
                }

                [DefaultValue(0)]
                public Double? Igst
                {
                    get { return igst; }
                    set
                    {
                        // IGST is the only tax head this row stores, and reassigning an equal
                        // amount stays silent, just as for TaxableValue.
                        if (Nullable.Equals(igst, value))
                            return;
                        igst = value;
                        OnPropertyChanged(nameof(Igst));
                    }
                }

                /// <summary>
                /// The field: target puts NonSerialized on the event's backing delegate, so binary
                /// serialization of a row writes no subscriber objects along with it.
                /// </summary>
                [field: NonSerializedAttribute()]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// Listeners run synchronously on the thread that assigned the property and finish
                /// before the setter returns. A listener that throws propagates out of that setter
                /// after the field has already changed.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            /// <summary>
            /// This row holds input tax credit amounts labelled by a point number and description,
            /// split across IGST, CGST, SGST and cess. It carries no taxable value.
            /// </summary>
            [Table("FormGstr3BAutoEligibleITC")]
            public class Gstr3BAutoEligibleITC : INotifyPropertyChanged
            {
                /// <summary>
                /// The fields mirror the properties one to one. Writing a field directly inside the
                /// class bypasses the change check and raises no notification.
                /// </summary>
                private int id;
                private int gstr3BAutoPopulationId;
                private string pointNo;
                private string description;
                private Double? igst;
                private Double? cgst;
                private Double? sgst;
                private Double? cess;

                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        if (id == value)
                            return;
                        id = value;
                        OnPropertyChanged(nameof(Id));
                    }
                }

                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get { return gstr3BAutoPopulationId; }
                    set
                    {
                        if (gstr3BAutoPopulationId == value)
                            return;
                        gstr3BAutoPopulationId = value;
                        OnPropertyChanged(nameof(Gstr3BAutoPopulationId));
                    }
                }

                /// <summary>
                /// The point number is held as text, so "4" and "04" count as different values and
                /// switching between them raises a change.
                /// </summary>
                public string PointNo
                {
                    get { return pointNo; }
                    set
                    {
                        if (string.Equals(pointNo, value, StringComparison.Ordinal))
                            return;
                        pointNo = value;
                        OnPropertyChanged(nameof(PointNo));
                    }
                }

                /// <summary>
                /// Description uses the same ordinal check, so a change in trailing spaces alone,
                /// such as "ITC" to "ITC ", is treated as a change and notifies.
                /// </summary>
                public string Description
                {
                    get { return description; }
                    set
                    {
                        if (string.Equals(description, value, StringComparison.Ordinal))
                            return;
                        description = value;
                        OnPropertyChanged(nameof(Description));
                    }
                }

                [DefaultValue(0)]
                public Double? Igst
                {
                    get { return igst; }
                    set
                    {
                        if (Nullable.Equals(igst, value))
                            return;
                        igst = value;
                        OnPropertyChanged(nameof(Igst));
                    }
                }

                /// <summary>
                /// Each tax head has its own independent check, so assigning new CGST and SGST
                /// amounts in turn raises two separate notifications in the order of assignment.
                /// </summary>
                [DefaultValue(0)]
                public Double? Cgst
                {
                    get { return cgst; }
                    set
                    {
                        if (Nullable.Equals(cgst, value))
                            return;
                        cgst = value;
                        OnPropertyChanged(nameof(Cgst));
                    }
                }

                [DefaultValue(0)]
                public Double? Sgst
                {
                    get { return sgst; }
                    set
                    {
                        if (Nullable.Equals(sgst, value))
                            return;
                        sgst = value;
                        OnPropertyChanged(nameof(Sgst));
                    }
                }

                [DefaultValue(0)]
                public Double? Cess
                {
                    get { return cess; }
                    set
                    {
                        if (Nullable.Equals(cess, value))
                            return;
                        cess = value;
                        OnPropertyChanged(nameof(Cess));
                    }
                }

                /// <summary>
                /// NonSerialized excludes the handler list from serialized data, while the amounts
                /// and labels above stay serializable fields.
                /// </summary>
                [field: NonSerializedAttribute()]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// This follows the same raising pattern as the other rows, with subscribers
                /// reached through the field-like event.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            /// <summary>
            /// This outward supply row carries a taxable value and all four tax heads. Its columns
            /// match the zero-rated row's, but it maps to a different table.
            /// </summary>
            [Table("FormGstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt")]
            public class Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt : INotifyPropertyChanged
            {
                private int id;
                /// <summary>
                /// The parent link is an int stored on the row itself, and nothing here checks that
                /// the referenced parent exists.
                /// </summary>
                private int gstr3BAutoPopulationId;
                private string pointNo;
                private string description;
                private Double? taxableValue;
                private Double? igst;
                private Double? cgst;
                private Double? sgst;
                private Double? cess;

                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        if (id == value)
                            return;
                        id = value;
                        OnPropertyChanged(nameof(Id));
                    }
                }

                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get { return gstr3BAutoPopulationId; }
                    set
                    {
                        if (gstr3BAutoPopulationId == value)
                            return;
                        gstr3BAutoPopulationId = value;
                        OnPropertyChanged(nameof(Gstr3BAutoPopulationId));
                    }
                }

                public string PointNo
                {
                    get { return pointNo; }
                    set
                    {
                        if (string.Equals(pointNo, value, StringComparison.Ordinal))
                            return;
                        pointNo = value;
                        OnPropertyChanged(nameof(PointNo));
                    }
                }

                public string Description
                {
                    get { return description; }
                    set
                    {
                        if (string.Equals(description, value, StringComparison.Ordinal))
                            return;
                        description = value;
                        OnPropertyChanged(nameof(Description));
                    }
                }

                /// <summary>
                /// The taxable value and the tax amounts are set independently. Nothing here
                /// derives tax from the taxable value or checks that the two agree, so taxable 1000
                /// with IGST left null is accepted.
                /// </summary>
                [DefaultValue(0)]
                public Double? TaxableValue
                {
                    get { return taxableValue; }
                    set
                    {
                        if (Nullable.Equals(taxableValue, value))
                            return;
                        taxableValue = value;
                        OnPropertyChanged(nameof(TaxableValue));
                    }
                }

                [DefaultValue(0)]
                public Double? Igst
                {
                    get { return igst; }
                    set
                    {
                        if (Nullable.Equals(igst, value))
                            return;
                        igst = value;
                        OnPropertyChanged(nameof(Igst));
                    }
                }

                [DefaultValue(0)]
                public Double? Cgst
                {
                    get { return cgst; }
                    set
                    {
                        // A change from 90.0 to 90.0000001 counts as a change, because
                        // Double.Equals compares exact binary values with no tolerance.
                        if (Nullable.Equals(cgst, value))
                            return;
                        cgst = value;
                        OnPropertyChanged(nameof(Cgst));
                    }
                }

                [DefaultValue(0)]
                public Double? Sgst
                {
                    get { return sgst; }
                    set
                    {
                        if (Nullable.Equals(sgst, value))
                            return;
                        sgst = value;
                        OnPropertyChanged(nameof(Sgst));
                    }
                }

                [DefaultValue(0)]
                public Double? Cess
                {
                    get { return cess; }
                    set
                    {
                        if (Nullable.Equals(cess, value))
                            return;
                        cess = value;
                        OnPropertyChanged(nameof(Cess));
                    }
                }

                [field: NonSerializedAttribute()]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// Overriding this method in a derived row changes notification for every setter of
                /// that row, since all of them call it rather than the event.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            /// <summary>
            /// This zero-rated row has the same column set and change rules as the outward row
            /// above, and it persists to its own table.
            /// </summary>
            [Table("FormGstr3BAutoDetailsOfZeroRated")]
            public class Gstr3BAutoDetailsOfZeroRated : INotifyPropertyChanged
            {
                private int id;
                /// <summary>
                /// Together with Id, this is the only integer data in the row, and both use plain
                /// == in their setters.
                /// </summary>
                private int gstr3BAutoPopulationId;
                private string pointNo;
                private string description;
                private Double? taxableValue;
                private Double? igst;
                private Double? cgst;
                private Double? sgst;
                private Double? cess;

                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        if (id == value)
                            return;
                        id = value;
                        OnPropertyChanged(nameof(Id));
                    }
                }

                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get { return gstr3BAutoPopulationId; }
                    set
                    {
                        if (gstr3BAutoPopulationId == value)
                            return;
                        gstr3BAutoPopulationId = value;
                        OnPropertyChanged(nameof(Gstr3BAutoPopulationId));
                    }
                }

                public string PointNo
                {
                    get { return pointNo; }
                    set
                    {
                        if (string.Equals(pointNo, value, StringComparison.Ordinal))
                            return;
                        pointNo = value;
                        OnPropertyChanged(nameof(PointNo));
                    }
                }

                public string Description
                {
                    get { return description; }
                    set
                    {
                        if (string.Equals(description, value, StringComparison.Ordinal))
                            return;
                        description = value;
                        OnPropertyChanged(nameof(Description));
                    }
                }

                /// <summary>
                /// The zero-rated taxable value keeps a null separate from an explicit 0. Reading
                /// code must handle null before summing, or the nullable arithmetic yields null for
                /// the whole sum.
                /// </summary>
                [DefaultValue(0)]
                public Double? TaxableValue
                {
                    get { return taxableValue; }
                    set
                    {
                        if (Nullable.Equals(taxableValue, value))
                            return;
                        taxableValue = value;
                        OnPropertyChanged(nameof(TaxableValue));
                    }
                }

                [DefaultValue(0)]
                public Double? Igst
                {
                    get { return igst; }
                    set
                    {
                        if (Nullable.Equals(igst, value))
                            return;
                        igst = value;
                        OnPropertyChanged(nameof(Igst));
                    }
                }

                [DefaultValue(0)]
                public Double? Cgst
                {
                    get { return cgst; }
                    set
                    {
                        if (Nullable.Equals(cgst, value))
                            return;
                        cgst = value;
                        OnPropertyChanged(nameof(Cgst));
                    }
                }

                [DefaultValue(0)]
                public Double? Sgst
                {
                    get { return sgst; }
                    set
                    {
                        // SGST sits beside CGST, and each raises its own name, so a listener
                        // watching "Cgst" is not told when only SGST changes.
                        if (Nullable.Equals(sgst, value))
                            return;
                        sgst = value;
                        OnPropertyChanged(nameof(Sgst));
                    }
                }

                [DefaultValue(0)]
                public Double? Cess
                {
                    get { return cess; }
                    set
                    {
                        if (Nullable.Equals(cess, value))
                            return;
                        cess = value;
                        OnPropertyChanged(nameof(Cess));
                    }
                }

                [field: NonSerializedAttribute()]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// This raises the same way as the other rows and gives no special treatment to the
                /// cess or tax amounts.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            /// <summary>
            /// This nil-rated row keeps only a taxable value with its labels and no tax heads, so
            /// it reports an amount without any tax split.
            /// </summary>
            [Table("FormGstr3BAutoDetailsOfNilRatedExempted")]
            public class Gstr3BAutoDetailsOfNilRatedExempted : INotifyPropertyChanged
            {
                private int id;
                private int gstr3BAutoPopulationId;
                private string pointNo;
                private string description;
                /// <summary>
                /// The single amount field starts null, as the other amounts do.
                /// </summary>
                private Double? taxableValue;

                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        if (id == value)
                            return;
                        id = value;
                        OnPropertyChanged(nameof(Id));
                    }
                }

                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get { return gstr3BAutoPopulationId; }
                    set
                    {
                        if (gstr3BAutoPopulationId == value)
                            return;
                        gstr3BAutoPopulationId = value;
                        OnPropertyChanged(nameof(Gstr3BAutoPopulationId));
                    }
                }

                public string PointNo
                {
                    get { return pointNo; }
                    set
                    {
                        if (string.Equals(pointNo, value, StringComparison.Ordinal))
                            return;
                        pointNo = value;
                        OnPropertyChanged(nameof(PointNo));
                    }
                }

                public string Description
                {
                    get { return description; }
                    set
                    {
                        if (string.Equals(description, value, StringComparison.Ordinal))
                            return;
                        description = value;
                        OnPropertyChanged(nameof(Description));
                    }
                }

                /// <summary>
                /// This row's only numeric setter uses Nullable.Equals, so null and 0 still count
                /// as different values here.
                /// </summary>
                [DefaultValue(0)]
                public Double? TaxableValue
                {
                    get { return taxableValue; }
                    set
                    {
                        if (Nullable.Equals(taxableValue, value))
                            return;
                        taxableValue = value;
                        OnPropertyChanged(nameof(TaxableValue));
                    }
                }

                [field: NonSerializedAttribute()]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// Only five properties can reach this method here, so the names raised are Id,
                /// Gstr3BAutoPopulationId, PointNo, Description and TaxableValue.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            [Table("FormGstr3BAutoDetailsOfInwardSupplyLiableToRevCharge")]
            public partial class Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge : INotifyPropertyChanged
            {
                /// <summary>
                /// These backing fields have the same set as the zero-rated and outward rows:
                /// labels, a taxable value and four tax heads. The parent link is again a plain int
                /// field.
                /// </summary>
                private int id;
                private int gstr3BAutoPopulationId;
                private string pointNo;
                private string description;
                private Double? taxableValue;
                private Double? igst;
                private Double? cgst;
                private Double? sgst;
                private Double? cess;

                /// <summary>
                /// The handler list is a plain delegate field marked NonSerialized, so a row
                /// restored by binary deserialization starts with no listeners attached.
                /// </summary>
                [NonSerialized]
                private PropertyChangedEventHandler propertyChanged;
            }
        }
    }
}
