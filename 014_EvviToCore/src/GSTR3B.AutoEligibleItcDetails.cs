/*
 * Defines four row types, nested in GSTR3B.Gstr3BAutoPopulationDtls, each mapped by its Table
 * attribute to its own database table. Each type holds an integer key, a required integer
 * reference, a point number, a description and four nullable amounts named Igst, Cgst, Sgst and
 * Cess; the ISD row alone adds a place of supply. Every property setter compares the incoming
 * value with the stored one. Only when they differ does the setter store the value and call
 * OnPropertyChanged with the property's name, which raises PropertyChanged to any subscribers. The
 * types share no state, and nothing here computes or validates amounts: values pass through
 * exactly as assigned.
 */
namespace EvviTo.Core
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("FormGSTR3B")]
    public partial class GSTR3B : INotifyPropertyChanged
    {

        public partial class Gstr3BAutoPopulationDtls : INotifyPropertyChanged
        {
            /// <summary>
            /// Row type stored in the table named by its attribute. It notifies listeners per
            /// property, so a form or grid bound to an instance is told only about the field that
            /// actually changed.
            /// </summary>
            [Table("FormGstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge")]
            public class Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge : INotifyPropertyChanged
            {
                int id;

                /// <summary>
                /// Key marks Id as the primary key for the data-annotation mapping. The setter
                /// raises "Id" only on a real change, so assigning 5 over 5 fires nothing, while 5
                /// over 0 fires once.
                /// </summary>
                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        // Plain integer comparison: the first assignment of 0 to a new instance
                        // fires no event, because the field already starts at 0.
                        if (id != value)
                        {
                            id = value;
                            this.OnPropertyChanged("Id");
                        }
                    }
                }

                int gstr3BAutoPopulationId;

                /// <summary>
                /// Required adds little on a non-nullable int. The property always has a value and
                /// 0 counts as one, so a reference that was never assigned still satisfies the
                /// requirement.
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
                            this.OnPropertyChanged("Gstr3BAutoPopulationId");
                        }
                    }
                }


                string pointNo;


                public string PointNo
                {
                    get { return pointNo; }
                    set
                    {
                        // The ordinal comparison matches character codes exactly. Assigning "3.1"
                        // over "3.1" fires nothing, "a" over "A" fires, and null over "" fires
                        // because a null and an empty string are not equal.
                        if (!String.Equals(pointNo, value, StringComparison.Ordinal))
                        {
                            pointNo = value;
                            this.OnPropertyChanged("PointNo");
                        }
                    }
                }

                string description;


                public string Description
                {
                    get { return description; }
                    set
                    {
                        if (!String.Equals(description, value, StringComparison.Ordinal))
                        {
                            description = value;
                            this.OnPropertyChanged("Description");
                        }
                    }
                }

                /// <summary>
                /// The backing field starts null. The DefaultValue attribute below only describes a
                /// default to designers and tools and never assigns it, so Igst reads null until
                /// something sets it.
                /// </summary>
                double? igst;

                [DefaultValue(0)]
                public double? Igst
                {
                    get { return igst; }
                    set
                    {
                        // Nullable.Equals treats two nulls as equal and null versus 0 as
                        // different, so replacing null with 0 raises "Igst" once. Assigning
                        // double.NaN twice raises only once, because NaN.Equals(NaN) is true.
                        if (!Nullable.Equals(igst, value))
                        {
                            igst = value;
                            this.OnPropertyChanged("Igst");
                        }
                    }
                }
                double? cgst;

                [DefaultValue(0)]
                public double? Cgst
                {
                    get { return cgst; }
                    set
                    {
                        if (!Nullable.Equals(cgst, value))
                        {
                            cgst = value;
                            this.OnPropertyChanged("Cgst");
                        }
                    }
                }
                double? sgst;

                [DefaultValue(0)]
                public double? Sgst
                {
                    get { return sgst; }
                    set
                    {
                        if (!Nullable.Equals(sgst, value))
                        {
                            sgst = value;
                            this.OnPropertyChanged("Sgst");
                        }
                    }
                }
                double? cess;

                [DefaultValue(0)]
                public double? Cess
                {
                    get { return cess; }
                    set
                    {
                        if (!Nullable.Equals(cess, value))
                        {
                            cess = value;
                            this.OnPropertyChanged("Cess");
                        }
                    }
                }

                /// <summary>
                /// The field: target applies to the compiler-generated delegate field behind the
                /// event, so a serializer that honours NonSerialized skips the subscriber list
                /// rather than the row's data.
                /// </summary>
                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// Virtual so a derived type can hook every notification. Setters pass the exact
                /// property name as a string; a misspelled name would leave listeners bound to the
                /// real property unaware of the change.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    // Copying the delegate to a local before the null check means a subscriber
                    // removed on another thread between the check and the call cannot cause a null
                    // invocation.
                    PropertyChangedEventHandler handler = this.PropertyChanged;
                    if (handler != null)
                    {
                        // Subscribers run synchronously on the setter's thread after the new value
                        // is stored, so a handler that reads the property sees the updated value.
                        // An exception thrown by a handler propagates out of the setter with the
                        // field already changed.
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }


            /// <summary>
            /// Same shape as the reverse-charge row plus PlaceOfSupply, which is stored and
            /// compared like PointNo and Description with no format check.
            /// </summary>
            [Table("FormGstr3BAutoDetailsEligibleItcInSupplyISD")]
            public class Gstr3BAutoDetailsEligibleItcInSupplyISD : INotifyPropertyChanged
            {
                int id;

                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        if (id != value)
                        {
                            id = value;
                            this.OnPropertyChanged("Id");
                        }
                    }
                }

                int gstr3BAutoPopulationId;

                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get { return gstr3BAutoPopulationId; }
                    set
                    {
                        if (gstr3BAutoPopulationId != value)
                        {
                            gstr3BAutoPopulationId = value;
                            this.OnPropertyChanged("Gstr3BAutoPopulationId");
                        }
                    }
                }
                string pointNo;

                public string PointNo
                {
                    get { return pointNo; }
                    set
                    {
                        if (!String.Equals(pointNo, value, StringComparison.Ordinal))
                        {
                            pointNo = value;
                            this.OnPropertyChanged("PointNo");
                        }
                    }
                }

                string description;

                public string Description
                {
                    get { return description; }
                    set
                    {
                        if (!String.Equals(description, value, StringComparison.Ordinal))
                        {
                            description = value;
                            this.OnPropertyChanged("Description");
                        }
                    }
                }
                /// <summary>
                /// Any string is accepted here, including null or empty. Only an ordinal difference
                /// from the stored value raises "PlaceOfSupply".
                /// </summary>
                string placeOfSupply;

                public string PlaceOfSupply
                {
                    get { return placeOfSupply; }
                    set
                    {
                        if (!String.Equals(placeOfSupply, value, StringComparison.Ordinal))
                        {
                            placeOfSupply = value;
                            this.OnPropertyChanged("PlaceOfSupply");
                        }
                    }
                }

                double? igst;

                [DefaultValue(0)]
                public double? Igst
                {
                    get { return igst; }
                    set
                    {
                        // For example, setting Igst to 12.5 on a new row raises one event, setting
                        // 12.5 again raises none, and setting null afterwards raises one more.
                        if (!Nullable.Equals(igst, value))
                        {
                            igst = value;
                            this.OnPropertyChanged("Igst");
                        }
                    }
                }
                double? cgst;

                [DefaultValue(0)]
                public double? Cgst
                {
                    get { return cgst; }
                    set
                    {
                        // Amounts are doubles compared exactly with no rounding. A value computed
                        // as 0.1 + 0.2 is not equal to a stored 0.3, so assigning it still raises
                        // "Cgst".
                        if (!Nullable.Equals(cgst, value))
                        {
                            cgst = value;
                            this.OnPropertyChanged("Cgst");
                        }
                    }
                }
                double? sgst;

                [DefaultValue(0)]
                public double? Sgst
                {
                    get { return sgst; }
                    set
                    {
                        if (!Nullable.Equals(sgst, value))
                        {
                            sgst = value;
                            this.OnPropertyChanged("Sgst");
                        }
                    }
                }
                double? cess;

                [DefaultValue(0)]
                public double? Cess
                {
                    get { return cess; }
                    set
                    {
                        if (!Nullable.Equals(cess, value))
                        {
                            cess = value;
                            this.OnPropertyChanged("Cess");
                        }
                    }
                }

                /// <summary>
                /// Each of the four types has its own event and raiser, so subscribing to one row
                /// hears nothing from any other row.
                /// </summary>
                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;

                public virtual void OnPropertyChanged(string propertyName)
                {
                    PropertyChangedEventHandler handler = this.PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }

            /// <summary>
            /// Same fields as the reverse-charge row without PlaceOfSupply. An instance is tied to
            /// other records only through the Gstr3BAutoPopulationId value the caller assigns.
            /// </summary>
            [Table("FormGstr3BAutoDetailsEligibleItcAllOtherItc")]
            public class Gstr3BAutoDetailsEligibleItcAllOtherItc : INotifyPropertyChanged
            {

                int id;

                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        if (id != value)
                        {
                            id = value;
                            this.OnPropertyChanged("Id");
                        }
                    }
                }

                int gstr3BAutoPopulationId;

                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get { return gstr3BAutoPopulationId; }
                    set
                    {
                        // Changing the reference raises "Gstr3BAutoPopulationId" like any other
                        // property. Nothing here checks that the new value points to an existing
                        // record.
                        if (gstr3BAutoPopulationId != value)
                        {
                            gstr3BAutoPopulationId = value;
                            this.OnPropertyChanged("Gstr3BAutoPopulationId");
                        }
                    }
                }
                string pointNo;

                public string PointNo
                {
                    get { return pointNo; }
                    set
                    {
                        if (!String.Equals(pointNo, value, StringComparison.Ordinal))
                        {
                            pointNo = value;
                            this.OnPropertyChanged("PointNo");
                        }
                    }
                }

                string description;

                public string Description
                {
                    get { return description; }
                    set
                    {
                        if (!String.Equals(description, value, StringComparison.Ordinal))
                        {
                            description = value;
                            this.OnPropertyChanged("Description");
                        }
                    }
                }

                /// <summary>
                /// No range check is applied: negative amounts and NaN are stored as given, and any
                /// totals across the four amounts are left to callers.
                /// </summary>
                double? igst;

                [DefaultValue(0)]
                public double? Igst
                {
                    get { return igst; }
                    set
                    {
                        if (!Nullable.Equals(igst, value))
                        {
                            igst = value;
                            this.OnPropertyChanged("Igst");
                        }
                    }
                }
                double? cgst;

                [DefaultValue(0)]
                public double? Cgst
                {
                    get { return cgst; }
                    set
                    {
                        if (!Nullable.Equals(cgst, value))
                        {
                            cgst = value;
                            this.OnPropertyChanged("Cgst");
                        }
                    }
                }
                double? sgst;

                [DefaultValue(0)]
                public double? Sgst
                {
                    get { return sgst; }
                    set
                    {
                        if (!Nullable.Equals(sgst, value))
                        {
                            sgst = value;
                            this.OnPropertyChanged("Sgst");
                        }
                    }
                }
                double? cess;

                [DefaultValue(0)]
                public double? Cess
                {
                    get { return cess; }
                    set
                    {
                        // Cess is independent of the other amounts; changing it never raises
                        // events for Igst, Cgst or Sgst.
                        if (!Nullable.Equals(cess, value))
                        {
                            cess = value;
                            this.OnPropertyChanged("Cess");
                        }
                    }
                }
                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;

                public virtual void OnPropertyChanged(string propertyName)
                {
                    PropertyChangedEventHandler handler = this.PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }


            /// <summary>
            /// Fourth row type, with the same fields and notification pattern as the reverse-charge
            /// and all-other types. Its Description setter spells the comparer as
            /// System.StringComparison.Ordinal, which is the same enum member the other setters
            /// use.
            /// </summary>
            [Table("FormGstr3BAutoDetailsEligibleItcReversedOther")]
            public class Gstr3BAutoDetailsEligibleItcReversedOther : INotifyPropertyChanged
            {

                int id;

                [Key]
                public int Id
                {
                    get { return id; }
                    set
                    {
                        if (id != value)
                        {
                            id = value;
                            this.OnPropertyChanged("Id");
                        }
                    }
                }

                int gstr3BAutoPopulationId;

                [Required]
                public int Gstr3BAutoPopulationId
                {
                    get { return gstr3BAutoPopulationId; }
                    set
                    {
                        if (gstr3BAutoPopulationId != value)
                        {
                            gstr3BAutoPopulationId = value;
                            this.OnPropertyChanged("Gstr3BAutoPopulationId");
                        }
                    }
                }
                string pointNo;

                public string PointNo
                {
                    get { return pointNo; }
                    set
                    {
                        // PointNo is neither trimmed nor normalised, so " 3" and "3" are distinct
                        // values and switching between them raises an event each time.
                        if (!String.Equals(pointNo, value, StringComparison.Ordinal))
                        {
                            pointNo = value;
                            this.OnPropertyChanged("PointNo");
                        }
                    }
                }
                string description;

                public string Description
                {
                    get { return description; }
                    set
                    {
                        if (!String.Equals(description, value, System.StringComparison.Ordinal))
                        {
                            description = value;
                            this.OnPropertyChanged("Description");
                        }
                    }
                }

                double? igst;

                [DefaultValue(0)]
                public double? Igst
                {
                    get { return igst; }
                    set
                    {
                        if (!Nullable.Equals(igst, value))
                        {
                            igst = value;
                            this.OnPropertyChanged("Igst");
                        }
                    }
                }
                double? cgst;

                [DefaultValue(0)]
                public double? Cgst
                {
                    get { return cgst; }
                    set
                    {
                        if (!Nullable.Equals(cgst, value))
                        {
                            cgst = value;
                            this.OnPropertyChanged("Cgst");
                        }
                    }
                }
                double? sgst;

                [DefaultValue(0)]
                public double? Sgst
                {
                    get { return sgst; }
                    set
                    {
                        if (!Nullable.Equals(sgst, value))
                        {
                            sgst = value;
                            this.OnPropertyChanged("Sgst");
                        }
                    }
                }
                double? cess;

                [DefaultValue(0)]
                public double? Cess
                {
                    get { return cess; }
                    set
                    {
                        // As with the other amounts, null and 0 count as different values, so
                        // clearing Cess to null after it held 0 raises "Cess".
                        if (!Nullable.Equals(cess, value))
                        {
                            cess = value;
                            this.OnPropertyChanged("Cess");
                        }
                    }
                }


                [field: NonSerialized]
                public event PropertyChangedEventHandler PropertyChanged;

                /// <summary>
                /// Every setter routes through this method, so an override that skips the base call
                /// silences every property of this row.
                /// </summary>
                public virtual void OnPropertyChanged(string propertyName)
                {
                    PropertyChangedEventHandler handler = this.PropertyChanged;
                    if (handler != null)
                    {
                        // A fresh event args object is created per actual change. No allocation
                        // happens for unchanged values, because the setters never reach this call
                        // in that case.
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
            }
        }
    }
}
