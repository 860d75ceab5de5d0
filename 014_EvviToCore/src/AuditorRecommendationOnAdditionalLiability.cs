/*
 * Holds one set of nullable amounts that change-tracking callers can watch. The set is organised
 * as groups of five (a Value figure plus Cgst, Sgst, Igst and Cess amounts) for each suffix such
 * as 12Percent, Itc, LateFee or ErrRefund. Every property is a plain get/set pair over its own
 * private field. Each setter compares the incoming value with the stored one, returns early when
 * they are equal, and otherwise stores the value and then calls OnPropertyChanged with the
 * property's name. No property reads or recomputes another, so totals or cross-checks between a
 * Value figure and its tax amounts are not kept here.
 */
using System;
using System.ComponentModel;
using EvviTo.Core;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;


namespace EvviTo.Core
{
    public partial class Gstr9C
    {


        public partial class AuditorRecommendationOnAdditionalLiability : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for the AnyOherAmtPaid group. Nullable doubles start as null, not 0,
            /// so a fresh instance reports null until something assigns a number. The shown code
            /// changes them only through the matching property setters, so assigning a field
            /// directly would skip the change notification.
            /// </summary>
            private double? _valueAnyOherAmtPaid;
            private double? _cgstPaidByCashAnyOherAmtPaid;
            private double? _sgstPaidByCashAnyOherAmtPaid;
            private double? _igstPaidByCashAnyOherAmtPaid;
            private double? _cessPaidByCashAnyOherAmtPaid;
            /// <summary>
            /// ErrRefund group: one Value field and four paid-by-cash fields, each read and written
            /// only through its own property.
            /// </summary>
            private double? _valueErrRefund;
            private double? _cgstPaidByCashErrRefund;
            private double? _sgstPaidByCashErrRefund;
            private double? _igstPaidByCashErrRefund;
            private double? _cessPaidByCashErrRefund;
            /// <summary>
            /// Pt25Percent group. Use the suffix as it stands; the fields store whatever the caller
            /// assigns, with no rate applied.
            /// </summary>
            private double? _valuePt25Percent;
            private double? _cgstPaidByCashPt25Percent;
            private double? _sgstPaidByCashPt25Percent;
            private double? _igstPaidByCashPt25Percent;
            private double? _cessPaidByCashPt25Percent;
            /// <summary>
            /// Pt10Percent group. As with every group here, nothing checks that the four tax
            /// amounts relate to the Value amount.
            /// </summary>
            private double? _valuePt10Percent;
            private double? _cgstPaidByCashPt10Percent;
            private double? _sgstPaidByCashPt10Percent;
            private double? _igstPaidByCashPt10Percent;
            private double? _cessPaidByCashPt10Percent;
            /// <summary>
            /// OtherPercent group, same five-way layout as the others.
            /// </summary>
            private double? _valueOtherPercent;
            private double? _cgstPaidByCashOtherPercent;
            private double? _sgstPaidByCashOtherPercent;
            private double? _igstPaidByCashOtherPercent;
            private double? _cessPaidByCashOtherPercent;
            /// <summary>
            /// Itc group, the last block of backing fields before the properties.
            /// </summary>
            private double? _valueItc;
            private double? _cgstPaidByCashItc;
            private double? _sgstPaidByCashItc;
            private double? _igstPaidByCashItc;
            private double? _cessPaidByCashItc;

            /// <summary>
            /// DefaultValue is only metadata that designers and serializers can read. It does not
            /// set the field, so the getter still returns null until the setter first runs.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCash6Percent
            {
                // The getter returns the stored value unchanged, including null. A caller that
                // needs a number must handle null, for example with ?? 0.
                get
                {
                    return _igstPaidByCash6Percent;
                }

                // The setter keeps a fixed order: compare, then store, then notify. Handlers
                // therefore read the new value when the event fires.
                set
                {

                    // object.Equals boxes both nullables. Two nulls count as equal, and null
                    // against a number counts as unequal; otherwise double.Equals decides.
                    // Example: stored null, incoming 0 gives unequal, so 0 is stored and an event
                    // is raised even though DefaultValue is 0.
                    if (object.Equals(_igstPaidByCash6Percent, value))
                        return;
                    // Storing the value before the notification matters: if the order were
                    // swapped, listeners that read the property inside the event would still see
                    // the old value.
                    _igstPaidByCash6Percent = value;
                    // The name is a string literal, so renaming the property without changing this
                    // text makes bindings listening for the new name miss the event.
                    OnPropertyChanged("IgstPaidByCash6Percent");
                }
            }
            /// <summary>
            /// Works the same way as the property above. A repeated assignment of the same number,
            /// for example 4.5 twice, raises only one event.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCash6Percent
            {
                get
                {
                    return _cessPaidByCash6Percent;
                }

                set
                {

                    if (object.Equals(_cessPaidByCash6Percent, value))
                        return;
                    _cessPaidByCash6Percent = value;
                    OnPropertyChanged("CessPaidByCash6Percent");
                }
            }
            /// <summary>
            /// The 12Percent group starts here. Value12Percent is independent of the four tax
            /// amounts that follow; setting it does not recompute them.
            /// </summary>
            [DefaultValue(0)]
            public double? Value12Percent
            {
                get
                {
                    return _value12Percent;
                }

                set
                {

                    // Equality is exact. Example: stored 0.3, incoming 0.1 + 0.2
                    // (0.30000000000000004) compares unequal, so the value is replaced and an
                    // event fires.
                    if (object.Equals(_value12Percent, value))
                        return;
                    _value12Percent = value;
                    OnPropertyChanged("Value12Percent");
                }
            }
            /// <summary>
            /// Negative amounts are accepted as given; no setter in this class checks a range or
            /// sign.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCash12Percent
            {
                get
                {
                    return _cgstPaidByCash12Percent;
                }

                set
                {

                    // double.Equals treats NaN as equal to NaN, so assigning NaN twice in a row
                    // raises only the first event.
                    if (object.Equals(_cgstPaidByCash12Percent, value))
                        return;
                    _cgstPaidByCash12Percent = value;
                    OnPropertyChanged("CgstPaidByCash12Percent");
                }
            }
            /// <summary>
            /// Same pattern. Clearing the amount by assigning null after a number counts as a
            /// change and notifies.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCash12Percent
            {
                get
                {
                    return _sgstPaidByCash12Percent;
                }

                set
                {

                    if (object.Equals(_sgstPaidByCash12Percent, value))
                        return;
                    _sgstPaidByCash12Percent = value;
                    OnPropertyChanged("SgstPaidByCash12Percent");
                }
            }
            /// <summary>
            /// The incoming value is stored as-is, with no rounding to currency precision.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCash12Percent
            {
                get
                {
                    return _igstPaidByCash12Percent;
                }

                set
                {

                    if (object.Equals(_igstPaidByCash12Percent, value))
                        return;
                    _igstPaidByCash12Percent = value;
                    OnPropertyChanged("IgstPaidByCash12Percent");
                }
            }
            /// <summary>
            /// Last member of the 12Percent group. Like its siblings, it reports changes only
            /// through the event, with no dirty flag.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCash12Percent
            {
                get
                {
                    return _cessPaidByCash12Percent;
                }

                set
                {

                    if (object.Equals(_cessPaidByCash12Percent, value))
                        return;
                    _cessPaidByCash12Percent = value;
                    OnPropertyChanged("CessPaidByCash12Percent");
                }
            }
            /// <summary>
            /// The 18Percent group starts here, laid out like the 12Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? Value18Percent
            {
                get
                {
                    return _value18Percent;
                }

                set
                {

                    // 0.0 and -0.0 compare equal under double.Equals. Assigning -0.0 over a stored
                    // 0 returns early, and the field keeps the positive zero.
                    if (object.Equals(_value18Percent, value))
                        return;
                    _value18Percent = value;
                    OnPropertyChanged("Value18Percent");
                }
            }
            /// <summary>
            /// Independent of Value18Percent; no sum or ratio between them is enforced here.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCash18Percent
            {
                get
                {
                    return _cgstPaidByCash18Percent;
                }

                set
                {

                    if (object.Equals(_cgstPaidByCash18Percent, value))
                        return;
                    _cgstPaidByCash18Percent = value;
                    OnPropertyChanged("CgstPaidByCash18Percent");
                }
            }
            /// <summary>
            /// A double keeps about 15 to 17 significant digits, so very large amounts with many
            /// decimals can be rounded when stored.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCash18Percent
            {
                get
                {
                    return _sgstPaidByCash18Percent;
                }

                set
                {

                    if (object.Equals(_sgstPaidByCash18Percent, value))
                        return;
                    _sgstPaidByCash18Percent = value;
                    OnPropertyChanged("SgstPaidByCash18Percent");
                }
            }
            /// <summary>
            /// Same compare-store-notify pattern as the other setters.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCash18Percent
            {
                get
                {
                    return _igstPaidByCash18Percent;
                }

                set
                {

                    if (object.Equals(_igstPaidByCash18Percent, value))
                        return;
                    _igstPaidByCash18Percent = value;
                    OnPropertyChanged("IgstPaidByCash18Percent");
                }
            }
            /// <summary>
            /// Infinity is not rejected. Assigning double.PositiveInfinity stores it and notifies
            /// like any other number.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCash18Percent
            {
                get
                {
                    return _cessPaidByCash18Percent;
                }

                set
                {

                    if (object.Equals(_cessPaidByCash18Percent, value))
                        return;
                    _cessPaidByCash18Percent = value;
                    OnPropertyChanged("CessPaidByCash18Percent");
                }
            }
            /// <summary>
            /// The 28Percent group starts here; its five properties are separate and do not affect
            /// one another.
            /// </summary>
            [DefaultValue(0)]
            public double? Value28Percent
            {
                get
                {
                    return _value28Percent;
                }

                set
                {

                    // The early return also stops repeated events when a two-way binding writes
                    // back the value it just received.
                    if (object.Equals(_value28Percent, value))
                        return;
                    _value28Percent = value;
                    OnPropertyChanged("Value28Percent");
                }
            }
            /// <summary>
            /// Cgst amount for the 28Percent group, handled like the other Cgst properties.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCash28Percent
            {
                get
                {
                    return _cgstPaidByCash28Percent;
                }

                set
                {

                    if (object.Equals(_cgstPaidByCash28Percent, value))
                        return;
                    _cgstPaidByCash28Percent = value;
                    OnPropertyChanged("CgstPaidByCash28Percent");
                }
            }
            /// <summary>
            /// Sgst amount for the 28Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCash28Percent
            {
                get
                {
                    return _sgstPaidByCash28Percent;
                }

                set
                {

                    if (object.Equals(_sgstPaidByCash28Percent, value))
                        return;
                    _sgstPaidByCash28Percent = value;
                    OnPropertyChanged("SgstPaidByCash28Percent");
                }
            }
            /// <summary>
            /// Igst amount for the 28Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCash28Percent
            {
                get
                {
                    return _igstPaidByCash28Percent;
                }

                set
                {

                    if (object.Equals(_igstPaidByCash28Percent, value))
                        return;
                    _igstPaidByCash28Percent = value;
                    OnPropertyChanged("IgstPaidByCash28Percent");
                }
            }
            /// <summary>
            /// Cess amount for the 28Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCash28Percent
            {
                get
                {
                    return _cessPaidByCash28Percent;
                }

                set
                {

                    if (object.Equals(_cessPaidByCash28Percent, value))
                        return;
                    _cessPaidByCash28Percent = value;
                    OnPropertyChanged("CessPaidByCash28Percent");
                }
            }
            /// <summary>
            /// The 3Percent group starts here. Its properties are declared after the 28Percent
            /// group, but declaration order does not change behaviour.
            /// </summary>
            [DefaultValue(0)]
            public double? Value3Percent
            {
                get
                {
                    return _value3Percent;
                }

                set
                {

                    if (object.Equals(_value3Percent, value))
                        return;
                    _value3Percent = value;
                    OnPropertyChanged("Value3Percent");
                }
            }
            /// <summary>
            /// Cgst amount for the 3Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCash3Percent
            {
                get
                {
                    return _cgstPaidByCash3Percent;
                }

                set
                {

                    if (object.Equals(_cgstPaidByCash3Percent, value))
                        return;
                    _cgstPaidByCash3Percent = value;
                    OnPropertyChanged("CgstPaidByCash3Percent");
                }
            }
            /// <summary>
            /// Sgst amount for the 3Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCash3Percent
            {
                get
                {
                    return _sgstPaidByCash3Percent;
                }

                set
                {

                    if (object.Equals(_sgstPaidByCash3Percent, value))
                        return;
                    _sgstPaidByCash3Percent = value;
                    OnPropertyChanged("SgstPaidByCash3Percent");
                }
            }
            /// <summary>
            /// Igst amount for the 3Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCash3Percent
            {
                get
                {
                    return _igstPaidByCash3Percent;
                }

                set
                {

                    if (object.Equals(_igstPaidByCash3Percent, value))
                        return;
                    _igstPaidByCash3Percent = value;
                    OnPropertyChanged("IgstPaidByCash3Percent");
                }
            }
            /// <summary>
            /// Cess amount for the 3Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCash3Percent
            {
                get
                {
                    return _cessPaidByCash3Percent;
                }

                set
                {

                    if (object.Equals(_cessPaidByCash3Percent, value))
                        return;
                    _cessPaidByCash3Percent = value;
                    OnPropertyChanged("CessPaidByCash3Percent");
                }
            }
            /// <summary>
            /// The Pt25Percent group starts here; its backing fields are the ones declared at the
            /// top.
            /// </summary>
            [DefaultValue(0)]
            public double? ValuePt25Percent
            {
                get
                {
                    return _valuePt25Percent;
                }

                set
                {

                    // Example: stored 100.0, incoming 100 (converted to 100.0) compares equal, so
                    // nothing is stored and no event fires.
                    if (object.Equals(_valuePt25Percent, value))
                        return;
                    _valuePt25Percent = value;
                    OnPropertyChanged("ValuePt25Percent");
                }
            }
            /// <summary>
            /// Cgst amount for the Pt25Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCashPt25Percent
            {
                get
                {
                    return _cgstPaidByCashPt25Percent;
                }

                set
                {

                    if (object.Equals(_cgstPaidByCashPt25Percent, value))
                        return;
                    _cgstPaidByCashPt25Percent = value;
                    OnPropertyChanged("CgstPaidByCashPt25Percent");
                }
            }
            /// <summary>
            /// Sgst amount for the Pt25Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCashPt25Percent
            {
                get
                {
                    return _sgstPaidByCashPt25Percent;
                }

                set
                {

                    if (object.Equals(_sgstPaidByCashPt25Percent, value))
                        return;
                    _sgstPaidByCashPt25Percent = value;
                    OnPropertyChanged("SgstPaidByCashPt25Percent");
                }
            }
            /// <summary>
            /// Igst amount for the Pt25Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCashPt25Percent
            {
                get
                {
                    return _igstPaidByCashPt25Percent;
                }

                set
                {

                    if (object.Equals(_igstPaidByCashPt25Percent, value))
                        return;
                    _igstPaidByCashPt25Percent = value;
                    OnPropertyChanged("IgstPaidByCashPt25Percent");
                }
            }
            /// <summary>
            /// Cess amount for the Pt25Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCashPt25Percent
            {
                get
                {
                    return _cessPaidByCashPt25Percent;
                }

                set
                {

                    if (object.Equals(_cessPaidByCashPt25Percent, value))
                        return;
                    _cessPaidByCashPt25Percent = value;
                    OnPropertyChanged("CessPaidByCashPt25Percent");
                }
            }
            /// <summary>
            /// The Pt10Percent group starts here, with the same five-property pattern.
            /// </summary>
            [DefaultValue(0)]
            public double? ValuePt10Percent
            {
                get
                {
                    return _valuePt10Percent;
                }

                set
                {

                    if (object.Equals(_valuePt10Percent, value))
                        return;
                    _valuePt10Percent = value;
                    OnPropertyChanged("ValuePt10Percent");
                }
            }
            /// <summary>
            /// Cgst amount for the Pt10Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCashPt10Percent
            {
                get
                {
                    return _cgstPaidByCashPt10Percent;
                }

                set
                {

                    if (object.Equals(_cgstPaidByCashPt10Percent, value))
                        return;
                    _cgstPaidByCashPt10Percent = value;
                    OnPropertyChanged("CgstPaidByCashPt10Percent");
                }
            }
            /// <summary>
            /// Sgst amount for the Pt10Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCashPt10Percent
            {
                get
                {
                    return _sgstPaidByCashPt10Percent;
                }

                set
                {

                    if (object.Equals(_sgstPaidByCashPt10Percent, value))
                        return;
                    _sgstPaidByCashPt10Percent = value;
                    OnPropertyChanged("SgstPaidByCashPt10Percent");
                }
            }
            /// <summary>
            /// Igst amount for the Pt10Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCashPt10Percent
            {
                get
                {
                    return _igstPaidByCashPt10Percent;
                }

                set
                {

                    if (object.Equals(_igstPaidByCashPt10Percent, value))
                        return;
                    _igstPaidByCashPt10Percent = value;
                    OnPropertyChanged("IgstPaidByCashPt10Percent");
                }
            }
            /// <summary>
            /// Cess amount for the Pt10Percent group.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCashPt10Percent
            {
                get
                {
                    return _cessPaidByCashPt10Percent;
                }

                set
                {

                    if (object.Equals(_cessPaidByCashPt10Percent, value))
                        return;
                    _cessPaidByCashPt10Percent = value;
                    OnPropertyChanged("CessPaidByCashPt10Percent");
                }
            }
            /// <summary>
            /// The OtherPercent group starts here. The stored amount carries no rate; only the name
            /// tells the groups apart.
            /// </summary>
            [DefaultValue(0)]
            public double? ValueOtherPercent
            {
                get
                {
                    return _valueOtherPercent;
                }

                set
                {

                    if (object.Equals(_valueOtherPercent, value))
                        return;
                    _valueOtherPercent = value;
                    OnPropertyChanged("ValueOtherPercent");
                }
            }

            /// <summary>
            /// Cgst amount for the OtherPercent group.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCashOtherPercent
            {
                get
                {
                    return _cgstPaidByCashOtherPercent;
                }

                set
                {

                    if (object.Equals(_cgstPaidByCashOtherPercent, value))
                        return;
                    _cgstPaidByCashOtherPercent = value;
                    OnPropertyChanged("CgstPaidByCashOtherPercent");
                }
            }

            /// <summary>
            /// Sgst amount for the OtherPercent group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCashOtherPercent
            {
                get
                {
                    return _sgstPaidByCashOtherPercent;
                }

                set
                {

                    if (object.Equals(_sgstPaidByCashOtherPercent, value))
                        return;
                    _sgstPaidByCashOtherPercent = value;
                    OnPropertyChanged("SgstPaidByCashOtherPercent");
                }
            }

            /// <summary>
            /// Igst amount for the OtherPercent group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCashOtherPercent
            {
                get
                {
                    return _igstPaidByCashOtherPercent;
                }

                set
                {

                    if (object.Equals(_igstPaidByCashOtherPercent, value))
                        return;
                    _igstPaidByCashOtherPercent = value;
                    OnPropertyChanged("IgstPaidByCashOtherPercent");
                }
            }

            /// <summary>
            /// Cess amount for the OtherPercent group.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCashOtherPercent
            {
                get
                {
                    return _cessPaidByCashOtherPercent;
                }

                set
                {

                    if (object.Equals(_cessPaidByCashOtherPercent, value))
                        return;
                    _cessPaidByCashOtherPercent = value;
                    OnPropertyChanged("CessPaidByCashOtherPercent");
                }
            }

            /// <summary>
            /// The Itc group starts here. It is stored like the rate groups, with no sign
            /// convention enforced.
            /// </summary>
            [DefaultValue(0)]
            public double? ValueItc
            {
                get
                {
                    return _valueItc;
                }

                set
                {

                    if (object.Equals(_valueItc, value))
                        return;
                    _valueItc = value;
                    OnPropertyChanged("ValueItc");
                }
            }

            /// <summary>
            /// Cgst amount for the Itc group.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCashItc
            {
                get
                {
                    return _cgstPaidByCashItc;
                }

                set
                {

                    if (object.Equals(_cgstPaidByCashItc, value))
                        return;
                    _cgstPaidByCashItc = value;
                    OnPropertyChanged("CgstPaidByCashItc");
                }
            }
            /// <summary>
            /// Sgst amount for the Itc group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCashItc
            {
                get
                {
                    return _sgstPaidByCashItc;
                }

                set
                {

                    if (object.Equals(_sgstPaidByCashItc, value))
                        return;
                    _sgstPaidByCashItc = value;
                    OnPropertyChanged("SgstPaidByCashItc");
                }
            }
            /// <summary>
            /// Igst amount for the Itc group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCashItc
            {
                get
                {
                    return _igstPaidByCashItc;
                }

                set
                {

                    if (object.Equals(_igstPaidByCashItc, value))
                        return;
                    _igstPaidByCashItc = value;
                    OnPropertyChanged("IgstPaidByCashItc");
                }
            }
            /// <summary>
            /// Cess amount for the Itc group.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCashItc
            {
                get
                {
                    return _cessPaidByCashItc;
                }

                set
                {

                    if (object.Equals(_cessPaidByCashItc, value))
                        return;
                    _cessPaidByCashItc = value;
                    OnPropertyChanged("CessPaidByCashItc");
                }
            }

            /// <summary>
            /// The Interest group starts here; it has the same layout and the same equality and
            /// notification rules.
            /// </summary>
            [DefaultValue(0)]
            public double? ValueInterest
            {
                get
                {
                    return _valueInterest;
                }

                set
                {

                    if (object.Equals(_valueInterest, value))
                        return;
                    _valueInterest = value;
                    OnPropertyChanged("ValueInterest");
                }
            }

            /// <summary>
            /// Cgst amount for the Interest group.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCashInterest
            {
                get
                {
                    return _cgstPaidByCashInterest;
                }

                set
                {

                    if (object.Equals(_cgstPaidByCashInterest, value))
                        return;
                    _cgstPaidByCashInterest = value;
                    OnPropertyChanged("CgstPaidByCashInterest");
                }
            }
            /// <summary>
            /// Sgst amount for the Interest group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCashInterest
            {
                get
                {
                    return _sgstPaidByCashInterest;
                }

                set
                {

                    if (object.Equals(_sgstPaidByCashInterest, value))
                        return;
                    _sgstPaidByCashInterest = value;
                    OnPropertyChanged("SgstPaidByCashInterest");
                }
            }
            /// <summary>
            /// Igst amount for the Interest group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCashInterest
            {
                get
                {
                    return _igstPaidByCashInterest;
                }

                set
                {

                    if (object.Equals(_igstPaidByCashInterest, value))
                        return;
                    _igstPaidByCashInterest = value;
                    OnPropertyChanged("IgstPaidByCashInterest");
                }
            }
            /// <summary>
            /// Cess amount for the Interest group.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCashInterest
            {
                get
                {
                    return _cessPaidByCashInterest;
                }

                set
                {

                    if (object.Equals(_cessPaidByCashInterest, value))
                        return;
                    _cessPaidByCashInterest = value;
                    OnPropertyChanged("CessPaidByCashInterest");
                }
            }

            /// <summary>
            /// The LateFee group starts here.
            /// </summary>
            [DefaultValue(0)]
            public double? ValueLateFee
            {
                get
                {
                    return _valueLateFee;
                }

                set
                {

                    if (object.Equals(_valueLateFee, value))
                        return;
                    _valueLateFee = value;
                    OnPropertyChanged("ValueLateFee");
                }
            }

            /// <summary>
            /// Cgst amount for the LateFee group.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCashLateFee
            {
                get
                {
                    return _cgstPaidByCashLateFee;
                }

                set
                {

                    if (object.Equals(_cgstPaidByCashLateFee, value))
                        return;
                    _cgstPaidByCashLateFee = value;
                    OnPropertyChanged("CgstPaidByCashLateFee");
                }
            }
            /// <summary>
            /// Sgst amount for the LateFee group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCashLateFee
            {
                get
                {
                    return _sgstPaidByCashLateFee;
                }

                set
                {

                    if (object.Equals(_sgstPaidByCashLateFee, value))
                        return;
                    _sgstPaidByCashLateFee = value;
                    OnPropertyChanged("SgstPaidByCashLateFee");
                }
            }
            /// <summary>
            /// Igst amount for the LateFee group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCashLateFee
            {
                get
                {
                    return _igstPaidByCashLateFee;
                }

                set
                {

                    if (object.Equals(_igstPaidByCashLateFee, value))
                        return;
                    _igstPaidByCashLateFee = value;
                    OnPropertyChanged("IgstPaidByCashLateFee");
                }
            }
            /// <summary>
            /// Cess amount for the LateFee group.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCashLateFee
            {
                get
                {
                    return _cessPaidByCashLateFee;
                }

                set
                {

                    if (object.Equals(_cessPaidByCashLateFee, value))
                        return;
                    _cessPaidByCashLateFee = value;
                    OnPropertyChanged("CessPaidByCashLateFee");
                }
            }

            /// <summary>
            /// The Penalty group starts here.
            /// </summary>
            [DefaultValue(0)]
            public double? ValuePenalty
            {
                get
                {
                    return _valuePenalty;
                }

                set
                {

                    if (object.Equals(_valuePenalty, value))
                        return;
                    _valuePenalty = value;
                    OnPropertyChanged("ValuePenalty");
                }
            }

            /// <summary>
            /// Cgst amount for the Penalty group.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCashPenalty
            {
                get
                {
                    return _cgstPaidByCashPenalty;
                }

                set
                {

                    if (object.Equals(_cgstPaidByCashPenalty, value))
                        return;
                    _cgstPaidByCashPenalty = value;
                    OnPropertyChanged("CgstPaidByCashPenalty");
                }
            }
            /// <summary>
            /// Sgst amount for the Penalty group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCashPenalty
            {
                get
                {
                    return _sgstPaidByCashPenalty;
                }

                set
                {

                    if (object.Equals(_sgstPaidByCashPenalty, value))
                        return;
                    _sgstPaidByCashPenalty = value;
                    OnPropertyChanged("SgstPaidByCashPenalty");
                }
            }
            /// <summary>
            /// Igst amount for the Penalty group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCashPenalty
            {
                get
                {
                    return _igstPaidByCashPenalty;
                }

                set
                {

                    if (object.Equals(_igstPaidByCashPenalty, value))
                        return;
                    _igstPaidByCashPenalty = value;
                    OnPropertyChanged("IgstPaidByCashPenalty");
                }
            }
            /// <summary>
            /// Cess amount for the Penalty group.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCashPenalty
            {
                get
                {
                    return _cessPaidByCashPenalty;
                }

                set
                {

                    if (object.Equals(_cessPaidByCashPenalty, value))
                        return;
                    _cessPaidByCashPenalty = value;
                    OnPropertyChanged("CessPaidByCashPenalty");
                }
            }

            /// <summary>
            /// The AnyOherAmtPaid group starts here. The spelling of this name also appears in the
            /// notification strings, so any listener must match it exactly.
            /// </summary>
            [DefaultValue(0)]
            public double? ValueAnyOherAmtPaid
            {
                get
                {
                    return _valueAnyOherAmtPaid;
                }

                set
                {

                    // Same equality check. Setting null when the field is already null returns
                    // early without an event.
                    if (object.Equals(_valueAnyOherAmtPaid, value))
                        return;
                    _valueAnyOherAmtPaid = value;
                    OnPropertyChanged("ValueAnyOherAmtPaid");
                }
            }

            /// <summary>
            /// Cgst amount for the AnyOherAmtPaid group.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCashAnyOherAmtPaid
            {
                get
                {
                    return _cgstPaidByCashAnyOherAmtPaid;
                }

                set
                {

                    if (object.Equals(_cgstPaidByCashAnyOherAmtPaid, value))
                        return;
                    _cgstPaidByCashAnyOherAmtPaid = value;
                    OnPropertyChanged("CgstPaidByCashAnyOherAmtPaid");
                }
            }
            /// <summary>
            /// Sgst amount for the AnyOherAmtPaid group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCashAnyOherAmtPaid
            {
                get
                {
                    return _sgstPaidByCashAnyOherAmtPaid;
                }

                set
                {

                    if (object.Equals(_sgstPaidByCashAnyOherAmtPaid, value))
                        return;
                    _sgstPaidByCashAnyOherAmtPaid = value;
                    OnPropertyChanged("SgstPaidByCashAnyOherAmtPaid");
                }
            }
            /// <summary>
            /// Igst amount for the AnyOherAmtPaid group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCashAnyOherAmtPaid
            {
                get
                {
                    return _igstPaidByCashAnyOherAmtPaid;
                }

                set
                {

                    if (object.Equals(_igstPaidByCashAnyOherAmtPaid, value))
                        return;
                    _igstPaidByCashAnyOherAmtPaid = value;
                    OnPropertyChanged("IgstPaidByCashAnyOherAmtPaid");
                }
            }
            /// <summary>
            /// Cess amount for the AnyOherAmtPaid group.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCashAnyOherAmtPaid
            {
                get
                {
                    return _cessPaidByCashAnyOherAmtPaid;
                }

                set
                {

                    if (object.Equals(_cessPaidByCashAnyOherAmtPaid, value))
                        return;
                    _cessPaidByCashAnyOherAmtPaid = value;
                    OnPropertyChanged("CessPaidByCashAnyOherAmtPaid");
                }
            }

            /// <summary>
            /// The ErrRefund group starts here; it is the last group in the class.
            /// </summary>
            [DefaultValue(0)]
            public double? ValueErrRefund
            {
                get
                {
                    return _valueErrRefund;
                }

                set
                {

                    if (object.Equals(_valueErrRefund, value))
                        return;
                    _valueErrRefund = value;
                    OnPropertyChanged("ValueErrRefund");
                }
            }

            /// <summary>
            /// Cgst amount for the ErrRefund group.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCashErrRefund
            {
                get
                {
                    return _cgstPaidByCashErrRefund;
                }

                set
                {

                    if (object.Equals(_cgstPaidByCashErrRefund, value))
                        return;
                    _cgstPaidByCashErrRefund = value;
                    OnPropertyChanged("CgstPaidByCashErrRefund");
                }
            }
            /// <summary>
            /// Sgst amount for the ErrRefund group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPaidByCashErrRefund
            {
                get
                {
                    return _sgstPaidByCashErrRefund;
                }

                set
                {

                    if (object.Equals(_sgstPaidByCashErrRefund, value))
                        return;
                    _sgstPaidByCashErrRefund = value;
                    OnPropertyChanged("SgstPaidByCashErrRefund");
                }
            }
            /// <summary>
            /// Igst amount for the ErrRefund group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCashErrRefund
            {
                get
                {
                    return _igstPaidByCashErrRefund;
                }

                set
                {

                    if (object.Equals(_igstPaidByCashErrRefund, value))
                        return;
                    _igstPaidByCashErrRefund = value;
                    OnPropertyChanged("IgstPaidByCashErrRefund");
                }
            }
            /// <summary>
            /// Cess amount for the ErrRefund group, the last property. It follows the same compare,
            /// store, then notify order as every other setter.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCashErrRefund
            {
                get
                {
                    return _cessPaidByCashErrRefund;
                }

                set
                {

                    if (object.Equals(_cessPaidByCashErrRefund, value))
                        return;
                    _cessPaidByCashErrRefund = value;
                    // The event fires only after the new value is stored, so handlers read the
                    // updated amount.
                    OnPropertyChanged("CessPaidByCashErrRefund");
                }
            }
        }

    }
}
