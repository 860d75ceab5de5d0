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
            private double? zut;
            private double? zuu;
            private double? zuv;
            private double? zuw;
            private double? zux;
            private double? zuy;
            private double? zuz;
            private double? zva;
            private double? zvb;
            private double? zvc;
            private double? ztk;
            private double? ztl;
            private double? ztm;
            private double? ztn;
            private double? zto;
            private double? ztp;
            private double? ztq;
            private double? ztr;
            private double? zts;
            private double? ztt;
            private double? ztu;
            private double? ztv;
            private double? ztw;
            private double? ztx;
            private double? zty;
            private double? ztz;
            private double? zua;
            private double? zub;
            private double? zuc;
            private double? zud;

            /// <summary>
            /// Every amount in this class follows the same pattern: a nullable double backing
            /// field, a setter that returns early when nothing changed, and a PropertyChanged
            /// notification named after the property. DefaultValue(0) is metadata for designers and
            /// serializers that read it. It does not initialise the field, so a new instance reads
            /// null here until something assigns a value. Code that sums these amounts must treat
            /// null as its own case, for example with GetValueOrDefault().
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPaidByCash6Percent
            {
                // The getter hands back the stored nullable exactly as held. A null stays null; it
                // is never turned into 0 on the way out.
                get
                {
                    return _igstPaidByCash6Percent;
                }

                // Assigning null to a field that holds 0 counts as a change and raises the event,
                // because null and 0.0 are different values here. Assigning 0.0 over -0.0, or the
                // reverse, raises nothing, because double equality treats the two zeros as equal.
                set
                {

                    // object.Equals boxes both nullables. Two nulls compare equal, null against
                    // any number compares unequal, and two numbers go through double.Equals. That
                    // treats NaN as equal to NaN, so writing NaN over NaN is silent. Without this
                    // early return, every assignment would notify, and a handler that writes back
                    // to this property could loop.
                    if (object.Equals(_igstPaidByCash6Percent, value))
                        return;
                    // The field is assigned before the event is raised, so handlers that read the
                    // property see the new value and not the old one.
                    _igstPaidByCash6Percent = value;
                    // The string must match the property name exactly. Listeners and bindings
                    // match on this text, and a mismatch silently stops their updates.
                    OnPropertyChanged("IgstPaidByCash6Percent");
                }
            }
            /// <summary>
            /// Cess is the fourth tax head in each group, after CGST, SGST and IGST. It uses the
            /// same null and no-change rules as the other heads.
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
            /// Each rate group starts with a Value property, followed by the four heads paid in
            /// cash for that rate. Nothing in this class checks that the heads relate to the value
            /// or to the rate, so any total or check has to be done by the caller.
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

                    if (object.Equals(_value12Percent, value))
                        return;
                    _value12Percent = value;
                    OnPropertyChanged("Value12Percent");
                }
            }
            /// <summary>
            /// The cash heads accept any double, including negatives and NaN. No range check is
            /// made before the value is stored and announced.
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

                    if (object.Equals(_cgstPaidByCash12Percent, value))
                        return;
                    _cgstPaidByCash12Percent = value;
                    OnPropertyChanged("CgstPaidByCash12Percent");
                }
            }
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
            /// The 18 percent group follows the same layout as the 12 percent group: value first,
            /// then CGST, SGST, IGST and cess. Keep this order when adding or moving members so the
            /// groups stay parallel.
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

                    if (object.Equals(_value18Percent, value))
                        return;
                    _value18Percent = value;
                    OnPropertyChanged("Value18Percent");
                }
            }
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
            /// 28 percent group. Like the others, its setter stores the new value first and then
            /// raises the event.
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

                    if (object.Equals(_value28Percent, value))
                        return;
                    _value28Percent = value;
                    OnPropertyChanged("Value28Percent");
                }
            }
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
            /// 3 percent group. Its properties are distinct members and are not derived from the 12
            /// or 18 percent groups.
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
            /// "Pt25" in this name is part of the identifier used in the event string. Renaming the
            /// property means renaming the string inside the setter to the same text.
            /// </summary>
            [DefaultValue(0)]
            public double? ValuePt25Percent
            {
                get
                {
                    return ztk;
                }

                set
                {

                    if (object.Equals(ztk, value))
                        return;
                    ztk = value;
                    OnPropertyChanged("ValuePt25Percent");
                }
            }
            [DefaultValue(0)]
            public double? CgstPaidByCashPt25Percent
            {
                get
                {
                    return ztl;
                }

                set
                {

                    if (object.Equals(ztl, value))
                        return;
                    ztl = value;
                    OnPropertyChanged("CgstPaidByCashPt25Percent");
                }
            }
            [DefaultValue(0)]
            public double? SgstPaidByCashPt25Percent
            {
                get
                {
                    return ztm;
                }

                set
                {

                    if (object.Equals(ztm, value))
                        return;
                    ztm = value;
                    OnPropertyChanged("SgstPaidByCashPt25Percent");
                }
            }
            [DefaultValue(0)]
            public double? IgstPaidByCashPt25Percent
            {
                get
                {
                    return ztn;
                }

                set
                {

                    if (object.Equals(ztn, value))
                        return;
                    ztn = value;
                    OnPropertyChanged("IgstPaidByCashPt25Percent");
                }
            }
            [DefaultValue(0)]
            public double? CessPaidByCashPt25Percent
            {
                get
                {
                    return zto;
                }

                set
                {

                    if (object.Equals(zto, value))
                        return;
                    zto = value;
                    OnPropertyChanged("CessPaidByCashPt25Percent");
                }
            }
            /// <summary>
            /// "Pt10" follows the same naming rule as "Pt25". The property name and the string
            /// passed to OnPropertyChanged must stay identical.
            /// </summary>
            [DefaultValue(0)]
            public double? ValuePt10Percent
            {
                get
                {
                    return ztp;
                }

                set
                {

                    if (object.Equals(ztp, value))
                        return;
                    ztp = value;
                    OnPropertyChanged("ValuePt10Percent");
                }
            }
            [DefaultValue(0)]
            public double? CgstPaidByCashPt10Percent
            {
                get
                {
                    return ztq;
                }

                set
                {

                    if (object.Equals(ztq, value))
                        return;
                    ztq = value;
                    OnPropertyChanged("CgstPaidByCashPt10Percent");
                }
            }
            [DefaultValue(0)]
            public double? SgstPaidByCashPt10Percent
            {
                get
                {
                    return ztr;
                }

                set
                {

                    if (object.Equals(ztr, value))
                        return;
                    ztr = value;
                    OnPropertyChanged("SgstPaidByCashPt10Percent");
                }
            }
            [DefaultValue(0)]
            public double? IgstPaidByCashPt10Percent
            {
                get
                {
                    return zts;
                }

                set
                {

                    if (object.Equals(zts, value))
                        return;
                    zts = value;
                    OnPropertyChanged("IgstPaidByCashPt10Percent");
                }
            }
            [DefaultValue(0)]
            public double? CessPaidByCashPt10Percent
            {
                get
                {
                    return ztt;
                }

                set
                {

                    if (object.Equals(ztt, value))
                        return;
                    ztt = value;
                    OnPropertyChanged("CessPaidByCashPt10Percent");
                }
            }
            /// <summary>
            /// The Other-rate group holds amounts that do not fall under the named rates. It has
            /// the same five members as each rate group.
            /// </summary>
            [DefaultValue(0)]
            public double? ValueOtherPercent
            {
                get
                {
                    return ztu;
                }

                set
                {

                    if (object.Equals(ztu, value))
                        return;
                    ztu = value;
                    OnPropertyChanged("ValueOtherPercent");
                }
            }

            /// <summary>
            /// The blank lines before members in this part of the file do not affect behaviour. The
            /// setter pattern is the same as in the groups above.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCashOtherPercent
            {
                get
                {
                    return ztv;
                }

                set
                {

                    if (object.Equals(ztv, value))
                        return;
                    ztv = value;
                    OnPropertyChanged("CgstPaidByCashOtherPercent");
                }
            }

            [DefaultValue(0)]
            public double? SgstPaidByCashOtherPercent
            {
                get
                {
                    return ztw;
                }

                set
                {

                    if (object.Equals(ztw, value))
                        return;
                    ztw = value;
                    OnPropertyChanged("SgstPaidByCashOtherPercent");
                }
            }

            [DefaultValue(0)]
            public double? IgstPaidByCashOtherPercent
            {
                get
                {
                    return ztx;
                }

                set
                {

                    if (object.Equals(ztx, value))
                        return;
                    ztx = value;
                    OnPropertyChanged("IgstPaidByCashOtherPercent");
                }
            }

            [DefaultValue(0)]
            public double? CessPaidByCashOtherPercent
            {
                get
                {
                    return zty;
                }

                set
                {

                    if (object.Equals(zty, value))
                        return;
                    zty = value;
                    OnPropertyChanged("CessPaidByCashOtherPercent");
                }
            }

            /// <summary>
            /// This group is named Itc and sits between the rate groups and the interest group. It
            /// has the same value-plus-four-heads layout.
            /// </summary>
            [DefaultValue(0)]
            public double? ValueItc
            {
                get
                {
                    return ztz;
                }

                set
                {

                    if (object.Equals(ztz, value))
                        return;
                    ztz = value;
                    OnPropertyChanged("ValueItc");
                }
            }

            [DefaultValue(0)]
            public double? CgstPaidByCashItc
            {
                get
                {
                    return zua;
                }

                set
                {

                    if (object.Equals(zua, value))
                        return;
                    zua = value;
                    OnPropertyChanged("CgstPaidByCashItc");
                }
            }
            [DefaultValue(0)]
            public double? SgstPaidByCashItc
            {
                get
                {
                    return zub;
                }

                set
                {

                    if (object.Equals(zub, value))
                        return;
                    zub = value;
                    OnPropertyChanged("SgstPaidByCashItc");
                }
            }
            [DefaultValue(0)]
            public double? IgstPaidByCashItc
            {
                get
                {
                    return zuc;
                }

                set
                {

                    if (object.Equals(zuc, value))
                        return;
                    zuc = value;
                    OnPropertyChanged("IgstPaidByCashItc");
                }
            }
            [DefaultValue(0)]
            public double? CessPaidByCashItc
            {
                get
                {
                    return zud;
                }

                set
                {

                    if (object.Equals(zud, value))
                        return;
                    zud = value;
                    OnPropertyChanged("CessPaidByCashItc");
                }
            }

            /// <summary>
            /// Interest starts the groups for amounts beyond the per-rate liability: interest, late
            /// fee, penalty, other amounts and wrongly claimed refunds. Each has a value and the
            /// four cash heads.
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
            /// Late fee group. Like every property here, a repeated assignment of the same value is
            /// absorbed by the equality check and raises nothing.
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
            /// Penalty group. Null here means no value has been assigned, which is different from
            /// an explicit zero.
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
            /// "AnyOherAmtPaid" is used in this property name and in its event string exactly as
            /// written. Both occurrences must change together, or the notification stops matching
            /// the property.
            /// </summary>
            [DefaultValue(0)]
            public double? ValueAnyOherAmtPaid
            {
                get
                {
                    return zut;
                }

                set
                {

                    if (object.Equals(zut, value))
                        return;
                    zut = value;
                    OnPropertyChanged("ValueAnyOherAmtPaid");
                }
            }

            /// <summary>
            /// The spelling here matches its Value property above, so all five members of this
            /// group share the same suffix.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCashAnyOherAmtPaid
            {
                get
                {
                    return zuu;
                }

                set
                {

                    if (object.Equals(zuu, value))
                        return;
                    zuu = value;
                    OnPropertyChanged("CgstPaidByCashAnyOherAmtPaid");
                }
            }
            [DefaultValue(0)]
            public double? SgstPaidByCashAnyOherAmtPaid
            {
                get
                {
                    return zuv;
                }

                set
                {

                    if (object.Equals(zuv, value))
                        return;
                    zuv = value;
                    OnPropertyChanged("SgstPaidByCashAnyOherAmtPaid");
                }
            }
            [DefaultValue(0)]
            public double? IgstPaidByCashAnyOherAmtPaid
            {
                get
                {
                    return zuw;
                }

                set
                {

                    if (object.Equals(zuw, value))
                        return;
                    zuw = value;
                    OnPropertyChanged("IgstPaidByCashAnyOherAmtPaid");
                }
            }
            [DefaultValue(0)]
            public double? CessPaidByCashAnyOherAmtPaid
            {
                get
                {
                    return zux;
                }

                set
                {

                    if (object.Equals(zux, value))
                        return;
                    zux = value;
                    OnPropertyChanged("CessPaidByCashAnyOherAmtPaid");
                }
            }

            /// <summary>
            /// ErrRefund is the last group and holds wrongly claimed refunds. It uses the same
            /// value-plus-four-heads layout as the groups above.
            /// </summary>
            [DefaultValue(0)]
            public double? ValueErrRefund
            {
                get
                {
                    return zuy;
                }

                set
                {

                    if (object.Equals(zuy, value))
                        return;
                    zuy = value;
                    OnPropertyChanged("ValueErrRefund");
                }
            }

            /// <summary>
            /// Each ErrRefund head is stored and announced on its own. Setting one head raises no
            /// event for the value or the other heads.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPaidByCashErrRefund
            {
                get
                {
                    return zuz;
                }

                set
                {

                    if (object.Equals(zuz, value))
                        return;
                    zuz = value;
                    OnPropertyChanged("CgstPaidByCashErrRefund");
                }
            }
            [DefaultValue(0)]
            public double? SgstPaidByCashErrRefund
            {
                get
                {
                    return zva;
                }

                set
                {

                    if (object.Equals(zva, value))
                        return;
                    zva = value;
                    OnPropertyChanged("SgstPaidByCashErrRefund");
                }
            }
            [DefaultValue(0)]
            public double? IgstPaidByCashErrRefund
            {
                get
                {
                    return zvb;
                }

                set
                {

                    if (object.Equals(zvb, value))
                        return;
                    zvb = value;
                    OnPropertyChanged("IgstPaidByCashErrRefund");
                }
            }
            /// <summary>
            /// This is the last member of the class. Any new amount added after it needs its own
            /// backing field, the early-return check, the assignment, and an OnPropertyChanged call
            /// whose string matches the new property name.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPaidByCashErrRefund
            {
                get
                {
                    return zvc;
                }

                set
                {

                    if (object.Equals(zvc, value))
                        return;
                    zvc = value;
                    OnPropertyChanged("CessPaidByCashErrRefund");
                }
            }
        }

    }
}
