/*
 * Holds the figures of one Gstr9 Table 6 section as nullable doubles. Each is exposed through a
 * property whose setter stores the new value and then raises a change notification carrying that
 * property's name, so a bound view or other listener sees each edit as it happens. The setters
 * compare the old and new values with Nullable.Equals first, so assigning the value already held
 * raises nothing. No property here reads or writes another. Sub-totals and differences are stored
 * exactly as assigned and are not recomputed when the figures they summarise change.
 */
using System;
using System.ComponentModel;
using EvviTo.Core;
using EvviTo.API;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace EvviTo.Core
{
    public partial class Gstr9 : INotifyPropertyChanged
    {
        // TABLE 6 : DETAILS OF ITC AVAILED DURING THE FINANCIAL YEAR

        public partial class Table6DetailsOfItcAvailedDuringFY : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for the properties below. Each field declared here starts as null,
            /// because neither the declarations nor the DefaultValue attributes give it a value, so
            /// a fresh instance returns null rather than 0 until a setter runs. Their order differs
            /// from the property order and has no effect on behaviour.
            /// </summary>
            private double? _suppNonRchrgInputsCess;
            private double? _suppNonRchrgCapitalGoodsCgst;
            private double? _suppNonRchrgCapitalGoodsSgst;
            private double? _suppNonRchrgCapitalGoodsIgst;
            private double? _suppNonRchrgCapitalGoodsCess;
            private double? _suppNonRchrgInputServicesCgst;
            private double? _suppNonRchrgInputServicesSgst;
            private double? _suppNonRchrgInputServicesIgst;
            private double? _suppNonRchrgInputServicesCess;
            /// <summary>
            /// The SuppRchrgUnreg fields come in three sets (Inputs, CapitalGoods, InputServices),
            /// each with one field per tax head: Cgst, Sgst, Igst and Cess.
            /// </summary>
            private double? _suppRchrgUnregInputsCgst;
            private double? _suppRchrgUnregInputsSgst;
            private double? _suppRchrgUnregInputsIgst;
            private double? _suppRchrgUnregInputsCess;
            private double? _suppRchrgUnregCapitalGoodsCgst;
            private double? _suppRchrgUnregCapitalGoodsSgst;
            private double? _suppRchrgUnregCapitalGoodsIgst;
            private double? _suppRchrgUnregCapitalGoodsCess;
            private double? _suppRchrgUnregInputServicesCgst;
            private double? _suppRchrgUnregInputServicesSgst;
            private double? _suppRchrgUnregInputServicesIgst;
            private double? _suppRchrgUnregInputServicesCess;
            /// <summary>
            /// The SuppRchrgReg fields use the same three sets and four tax heads. Two of them are
            /// declared further down among other groups, which changes nothing because fields are
            /// reached only by name.
            /// </summary>
            private double? _suppRchrgRegInputsCgst;
            private double? _suppRchrgRegInputsSgst;
            private double? _suppRchrgRegInputsIgst;
            private double? _suppRchrgRegInputsCess;
            private double? _suppRchrgRegCapitalGoodsCgst;
            private double? _suppRchrgRegCapitalGoodsSgst;
            private double? _suppRchrgRegCapitalGoodsIgst;
            private double? _suppRchrgRegCapitalGoodsCess;
            private double? _suppRchrgRegInputServicesCgst;
            private double? _suppRchrgRegInputServicesSgst;
            private double? _suppNonRchrgInputsCgst;
            private double? _suppRchrgRegInputServicesIgst;
            private double? _suppRchrgRegInputServicesCess;
            /// <summary>
            /// The ImportOfGoods and ImportOfServices fields carry only Igst and Cess heads; there
            /// are no Cgst or Sgst fields for imports.
            /// </summary>
            private double? _importOfGoodsInputsIgst;
            private double? _importOfGoodsInputsCess;
            private double? _importOfGoodsCapitalGoodsIgst;
            private double? _importOfGoodsCapitalGoodsCess;
            private double? _importOfServicesIgst;
            private double? _importOfServicesCess;
            /// <summary>
            /// The Isd fields have all four tax heads, like the supplier groups above.
            /// </summary>
            private double? _isdCgst;
            private double? _isdSgst;
            private double? _isdIgst;
            private double? _isdCess;
            /// <summary>
            /// The ItcClaimed fields have all four tax heads; one sibling, _itcClaimedSgst, is
            /// declared a line lower after an unrelated field.
            /// </summary>
            private double? _itcClaimedCgst;
            private double? _suppNonRchrgInputsSgst;
            private double? _itcClaimedSgst;
            private double? _itcClaimedIgst;
            private double? _itcClaimedCess;
            /// <summary>
            /// The SubTotalBtoH and Difference fields are plain storage like the rest: nothing in
            /// this class sums or subtracts other fields into them.
            /// </summary>
            private double? _subTotalBtoHCgst;
            private double? _subTotalBtoHSgst;
            private double? _subTotalBtoHIgst;
            private double? _subTotalBtoHCess;
            private double? _differenceCgst;
            private double? _differenceSgst;
            private double? _suppNonRchrgInputsIgst;
            private double? _differenceIgst;
            private double? _differenceCess;
            /// <summary>
            /// Tran1, Tran2 and OtherItc carry only Cgst and Sgst heads, so a caller looking for
            /// their Igst or Cess values will find no property to read.
            /// </summary>
            private double? _tran1Cgst;
            private double? _tran1Sgst;
            private double? _tran2Cgst;
            private double? _tran2Sgst;
            private double? _otherItcCgst;
            private double? _otherItcSgst;
            /// <summary>
            /// DefaultValue(0) is metadata for tools that inspect properties, such as designers and
            /// serializers. It does not assign the field, so the getter below still returns
            /// whatever the field holds, which may be null.
            /// </summary>
            [DefaultValue(0)]
            public double? NetItcFYCess
            {
                // Returns the stored value untouched; null is passed through as null, with no
                // substitution of 0.
                get { return _netItcFYCess; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and null against any number as
                    // different. So null to null returns early, while null to 0 stores 0 and
                    // notifies. For doubles the comparison follows double.Equals, so NaN assigned
                    // over NaN raises nothing, and -0.0 assigned over 0.0 also raises nothing and
                    // leaves the old 0.0 stored.
                    if (Nullable.Equals(_netItcFYCess, value))
                        return;
                    // The field is written before notification so that any handler reading
                    // NetItcFYCess during the event sees the new value; swapping these two lines
                    // would hand listeners the old one.
                    _netItcFYCess = value;
                    // The string must match the property name exactly, because listeners that
                    // filter by name compare against it. A rename of the property that skips this
                    // literal leaves those listeners silently stale.
                    OnPropertyChanged("NetItcFYCess");
                }
            }

            /// <summary>
            /// This property and every one after it repeats the NetItcFYCess pattern with its own
            /// field and name string. Any change to how values are compared or announced has to be
            /// made in each setter separately.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppNonRchrgInputsCgst
            {
                // No conversion or rounding happens on the way out; the caller receives the exact
                // double last assigned.
                get { return _suppNonRchrgInputsCgst; }
                set
                {
                    // Besides skipping redundant events, this guard stops a loop: a handler that
                    // writes the same value back into this property returns here instead of
                    // raising the event again.
                    if (Nullable.Equals(_suppNonRchrgInputsCgst, value))
                        return;
                    // There is no range check, so negative or fractional amounts are stored as
                    // given.
                    _suppNonRchrgInputsCgst = value;
                    // The event fires only after a real change, so one edit from 100 to 150
                    // produces exactly one notification named SuppNonRchrgInputsCgst.
                    OnPropertyChanged("SuppNonRchrgInputsCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgInputsSgst
            {
                get { return _suppNonRchrgInputsSgst; }
                set
                {
                    if (Nullable.Equals(_suppNonRchrgInputsSgst, value))
                        return;
                    _suppNonRchrgInputsSgst = value;
                    OnPropertyChanged("SuppNonRchrgInputsSgst");
                }
            }

            /// <summary>
            /// SuppNonRchrgInputsIgst works the same way; its backing field sits lower in the field
            /// list, after _differenceSgst.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppNonRchrgInputsIgst
            {
                get { return _suppNonRchrgInputsIgst; }
                set
                {
                    // Comparison is exact on the binary double. Assigning 0.1 + 0.2 over a stored
                    // 0.3 counts as a change and notifies, because those two doubles differ in the
                    // last bit.
                    if (Nullable.Equals(_suppNonRchrgInputsIgst, value))
                        return;
                    _suppNonRchrgInputsIgst = value;
                    OnPropertyChanged("SuppNonRchrgInputsIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgInputsCess
            {
                // SuppNonRchrgInputsCess closes the Inputs set of the SuppNonRchrg group, whose
                // four properties differ only in tax head.
                get { return _suppNonRchrgInputsCess; }
                set
                {
                    if (Nullable.Equals(_suppNonRchrgInputsCess, value))
                        return;
                    _suppNonRchrgInputsCess = value;
                    OnPropertyChanged("SuppNonRchrgInputsCess");
                }
            }

            /// <summary>
            /// The CapitalGoods set of the SuppNonRchrg group starts here, with the same four tax
            /// heads as Inputs.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppNonRchrgCapitalGoodsCgst
            {
                get { return _suppNonRchrgCapitalGoodsCgst; }
                set
                {
                    // Null and 0 are distinct here as everywhere in this class, so clearing a
                    // value with null after it held 0 notifies listeners.
                    if (Nullable.Equals(_suppNonRchrgCapitalGoodsCgst, value))
                        return;
                    _suppNonRchrgCapitalGoodsCgst = value;
                    OnPropertyChanged("SuppNonRchrgCapitalGoodsCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgCapitalGoodsSgst
            {
                get { return _suppNonRchrgCapitalGoodsSgst; }
                set
                {
                    if (Nullable.Equals(_suppNonRchrgCapitalGoodsSgst, value))
                        return;
                    // Each property owns its own field; writing SuppNonRchrgCapitalGoodsSgst
                    // leaves the Cgst, Igst and Cess siblings unchanged.
                    _suppNonRchrgCapitalGoodsSgst = value;
                    OnPropertyChanged("SuppNonRchrgCapitalGoodsSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgCapitalGoodsIgst
            {
                get { return _suppNonRchrgCapitalGoodsIgst; }
                set
                {
                    if (Nullable.Equals(_suppNonRchrgCapitalGoodsIgst, value))
                        return;
                    _suppNonRchrgCapitalGoodsIgst = value;
                    OnPropertyChanged("SuppNonRchrgCapitalGoodsIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgCapitalGoodsCess
            {
                get { return _suppNonRchrgCapitalGoodsCess; }
                set
                {
                    if (Nullable.Equals(_suppNonRchrgCapitalGoodsCess, value))
                        return;
                    _suppNonRchrgCapitalGoodsCess = value;
                    OnPropertyChanged("SuppNonRchrgCapitalGoodsCess");
                }
            }

            /// <summary>
            /// The InputServices set of the SuppNonRchrg group follows, again one property per tax
            /// head.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppNonRchrgInputServicesCgst
            {
                get { return _suppNonRchrgInputServicesCgst; }
                set
                {
                    if (Nullable.Equals(_suppNonRchrgInputServicesCgst, value))
                        return;
                    // Assigning here does not touch SubTotalBtoH or Difference values; anything
                    // shown from them stays as last assigned until someone sets them too.
                    _suppNonRchrgInputServicesCgst = value;
                    OnPropertyChanged("SuppNonRchrgInputServicesCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgInputServicesSgst
            {
                get { return _suppNonRchrgInputServicesSgst; }
                set
                {
                    if (Nullable.Equals(_suppNonRchrgInputServicesSgst, value))
                        return;
                    _suppNonRchrgInputServicesSgst = value;
                    OnPropertyChanged("SuppNonRchrgInputServicesSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgInputServicesIgst
            {
                get { return _suppNonRchrgInputServicesIgst; }
                set
                {
                    if (Nullable.Equals(_suppNonRchrgInputServicesIgst, value))
                        return;
                    _suppNonRchrgInputServicesIgst = value;
                    OnPropertyChanged("SuppNonRchrgInputServicesIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgInputServicesCess
            {
                // SuppNonRchrgInputServicesCess is the last SuppNonRchrg property; the
                // SuppRchrgUnreg group follows with the same Inputs, CapitalGoods and
                // InputServices layout.
                get { return _suppNonRchrgInputServicesCess; }
                set
                {
                    if (Nullable.Equals(_suppNonRchrgInputServicesCess, value))
                        return;
                    _suppNonRchrgInputServicesCess = value;
                    OnPropertyChanged("SuppNonRchrgInputServicesCess");
                }
            }

            /// <summary>
            /// SuppRchrgUnreg properties begin here; they mirror the SuppNonRchrg ones one for one,
            /// differing only in field and name string.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppRchrgUnregInputsCgst
            {
                get { return _suppRchrgUnregInputsCgst; }
                set
                {
                    // Same early return as elsewhere: re-assigning the stored value, including
                    // null over null, is a no-op with no event.
                    if (Nullable.Equals(_suppRchrgUnregInputsCgst, value))
                        return;
                    _suppRchrgUnregInputsCgst = value;
                    // A misspelled name here would raise an event that no name-filtered listener
                    // matches, while the stored value would still change.
                    OnPropertyChanged("SuppRchrgUnregInputsCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregInputsSgst
            {
                get { return _suppRchrgUnregInputsSgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgUnregInputsSgst, value))
                        return;
                    _suppRchrgUnregInputsSgst = value;
                    OnPropertyChanged("SuppRchrgUnregInputsSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregInputsIgst
            {
                get { return _suppRchrgUnregInputsIgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgUnregInputsIgst, value))
                        return;
                    _suppRchrgUnregInputsIgst = value;
                    OnPropertyChanged("SuppRchrgUnregInputsIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregInputsCess
            {
                get { return _suppRchrgUnregInputsCess; }
                set
                {
                    if (Nullable.Equals(_suppRchrgUnregInputsCess, value))
                        return;
                    _suppRchrgUnregInputsCess = value;
                    OnPropertyChanged("SuppRchrgUnregInputsCess");
                }
            }

            /// <summary>
            /// The SuppRchrgUnreg CapitalGoods set uses the same four tax heads.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppRchrgUnregCapitalGoodsCgst
            {
                get { return _suppRchrgUnregCapitalGoodsCgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgUnregCapitalGoodsCgst, value))
                        return;
                    _suppRchrgUnregCapitalGoodsCgst = value;
                    // Listeners get only the property name, not the old or new value, so a handler
                    // that needs the value reads it back through the getter.
                    OnPropertyChanged("SuppRchrgUnregCapitalGoodsCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregCapitalGoodsSgst
            {
                get { return _suppRchrgUnregCapitalGoodsSgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgUnregCapitalGoodsSgst, value))
                        return;
                    _suppRchrgUnregCapitalGoodsSgst = value;
                    OnPropertyChanged("SuppRchrgUnregCapitalGoodsSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregCapitalGoodsIgst
            {
                get { return _suppRchrgUnregCapitalGoodsIgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgUnregCapitalGoodsIgst, value))
                        return;
                    _suppRchrgUnregCapitalGoodsIgst = value;
                    OnPropertyChanged("SuppRchrgUnregCapitalGoodsIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregCapitalGoodsCess
            {
                get { return _suppRchrgUnregCapitalGoodsCess; }
                set
                {
                    if (Nullable.Equals(_suppRchrgUnregCapitalGoodsCess, value))
                        return;
                    _suppRchrgUnregCapitalGoodsCess = value;
                    OnPropertyChanged("SuppRchrgUnregCapitalGoodsCess");
                }
            }

            /// <summary>
            /// SuppRchrgUnreg InputServices properties complete that group.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppRchrgUnregInputServicesCgst
            {
                get { return _suppRchrgUnregInputServicesCgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgUnregInputServicesCgst, value))
                        return;
                    _suppRchrgUnregInputServicesCgst = value;
                    OnPropertyChanged("SuppRchrgUnregInputServicesCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregInputServicesSgst
            {
                get { return _suppRchrgUnregInputServicesSgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgUnregInputServicesSgst, value))
                        return;
                    _suppRchrgUnregInputServicesSgst = value;
                    // Events are raised synchronously inside the setter, so the assignment does
                    // not return to its caller until every handler has run.
                    OnPropertyChanged("SuppRchrgUnregInputServicesSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregInputServicesIgst
            {
                get { return _suppRchrgUnregInputServicesIgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgUnregInputServicesIgst, value))
                        return;
                    _suppRchrgUnregInputServicesIgst = value;
                    OnPropertyChanged("SuppRchrgUnregInputServicesIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregInputServicesCess
            {
                get { return _suppRchrgUnregInputServicesCess; }
                set
                {
                    if (Nullable.Equals(_suppRchrgUnregInputServicesCess, value))
                        return;
                    _suppRchrgUnregInputServicesCess = value;
                    OnPropertyChanged("SuppRchrgUnregInputServicesCess");
                }
            }

            /// <summary>
            /// The SuppRchrgReg group starts here and repeats the three sets and four tax heads of
            /// SuppRchrgUnreg.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppRchrgRegInputsCgst
            {
                get { return _suppRchrgRegInputsCgst; }
                set
                {
                    // Because the comparison runs before any write, a rejected no-op leaves both
                    // the field and listeners untouched.
                    if (Nullable.Equals(_suppRchrgRegInputsCgst, value))
                        return;
                    _suppRchrgRegInputsCgst = value;
                    OnPropertyChanged("SuppRchrgRegInputsCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegInputsSgst
            {
                get { return _suppRchrgRegInputsSgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgRegInputsSgst, value))
                        return;
                    _suppRchrgRegInputsSgst = value;
                    OnPropertyChanged("SuppRchrgRegInputsSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegInputsIgst
            {
                get { return _suppRchrgRegInputsIgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgRegInputsIgst, value))
                        return;
                    _suppRchrgRegInputsIgst = value;
                    OnPropertyChanged("SuppRchrgRegInputsIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegInputsCess
            {
                get { return _suppRchrgRegInputsCess; }
                set
                {
                    if (Nullable.Equals(_suppRchrgRegInputsCess, value))
                        return;
                    _suppRchrgRegInputsCess = value;
                    OnPropertyChanged("SuppRchrgRegInputsCess");
                }
            }

            /// <summary>
            /// SuppRchrgReg CapitalGoods properties follow, one per tax head.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppRchrgRegCapitalGoodsCgst
            {
                get { return _suppRchrgRegCapitalGoodsCgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgRegCapitalGoodsCgst, value))
                        return;
                    _suppRchrgRegCapitalGoodsCgst = value;
                    // Setting several properties in a row raises one event per property that
                    // actually changed, in the order they are set.
                    OnPropertyChanged("SuppRchrgRegCapitalGoodsCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegCapitalGoodsSgst
            {
                get { return _suppRchrgRegCapitalGoodsSgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgRegCapitalGoodsSgst, value))
                        return;
                    _suppRchrgRegCapitalGoodsSgst = value;
                    OnPropertyChanged("SuppRchrgRegCapitalGoodsSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegCapitalGoodsIgst
            {
                get { return _suppRchrgRegCapitalGoodsIgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgRegCapitalGoodsIgst, value))
                        return;
                    _suppRchrgRegCapitalGoodsIgst = value;
                    OnPropertyChanged("SuppRchrgRegCapitalGoodsIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegCapitalGoodsCess
            {
                get { return _suppRchrgRegCapitalGoodsCess; }
                set
                {
                    if (Nullable.Equals(_suppRchrgRegCapitalGoodsCess, value))
                        return;
                    _suppRchrgRegCapitalGoodsCess = value;
                    OnPropertyChanged("SuppRchrgRegCapitalGoodsCess");
                }
            }

            /// <summary>
            /// SuppRchrgReg InputServices properties; their Igst and Cess fields are declared out
            /// of sequence in the field list, which does not affect these accessors.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppRchrgRegInputServicesCgst
            {
                get { return _suppRchrgRegInputServicesCgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgRegInputServicesCgst, value))
                        return;
                    _suppRchrgRegInputServicesCgst = value;
                    OnPropertyChanged("SuppRchrgRegInputServicesCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegInputServicesSgst
            {
                get { return _suppRchrgRegInputServicesSgst; }
                set
                {
                    if (Nullable.Equals(_suppRchrgRegInputServicesSgst, value))
                        return;
                    _suppRchrgRegInputServicesSgst = value;
                    OnPropertyChanged("SuppRchrgRegInputServicesSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegInputServicesIgst
            {
                get { return _suppRchrgRegInputServicesIgst; }
                set
                {
                    // Nullable.Equals compares the full double value, so 10.0 over 10.0 returns
                    // early while 10.0 over 10.000001 stores and notifies.
                    if (Nullable.Equals(_suppRchrgRegInputServicesIgst, value))
                        return;
                    _suppRchrgRegInputServicesIgst = value;
                    OnPropertyChanged("SuppRchrgRegInputServicesIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegInputServicesCess
            {
                get { return _suppRchrgRegInputServicesCess; }
                set
                {
                    if (Nullable.Equals(_suppRchrgRegInputServicesCess, value))
                        return;
                    _suppRchrgRegInputServicesCess = value;
                    OnPropertyChanged("SuppRchrgRegInputServicesCess");
                }
            }

            /// <summary>
            /// The import properties have only Igst and Cess variants, matching their fields; code
            /// that loops over all four heads must not expect Cgst or Sgst names here.
            /// </summary>
            [DefaultValue(0)]
            public double? ImportOfGoodsInputsIgst
            {
                get { return _importOfGoodsInputsIgst; }
                set
                {
                    // An import amount set from null to 0 is a change and notifies, even though
                    // both read as zero once a consumer maps null to 0.
                    if (Nullable.Equals(_importOfGoodsInputsIgst, value))
                        return;
                    _importOfGoodsInputsIgst = value;
                    OnPropertyChanged("ImportOfGoodsInputsIgst");
                }
            }

            [DefaultValue(0)]
            public double? ImportOfGoodsInputsCess
            {
                get { return _importOfGoodsInputsCess; }
                set
                {
                    if (Nullable.Equals(_importOfGoodsInputsCess, value))
                        return;
                    _importOfGoodsInputsCess = value;
                    OnPropertyChanged("ImportOfGoodsInputsCess");
                }
            }

            /// <summary>
            /// ImportOfGoodsCapitalGoods keeps its own Igst and Cess values separate from
            /// ImportOfGoodsInputs; each setter writes only its own field.
            /// </summary>
            [DefaultValue(0)]
            public double? ImportOfGoodsCapitalGoodsIgst
            {
                get { return _importOfGoodsCapitalGoodsIgst; }
                set
                {
                    if (Nullable.Equals(_importOfGoodsCapitalGoodsIgst, value))
                        return;
                    _importOfGoodsCapitalGoodsIgst = value;
                    OnPropertyChanged("ImportOfGoodsCapitalGoodsIgst");
                }
            }

            [DefaultValue(0)]
            public double? ImportOfGoodsCapitalGoodsCess
            {
                get { return _importOfGoodsCapitalGoodsCess; }
                set
                {
                    if (Nullable.Equals(_importOfGoodsCapitalGoodsCess, value))
                        return;
                    _importOfGoodsCapitalGoodsCess = value;
                    OnPropertyChanged("ImportOfGoodsCapitalGoodsCess");
                }
            }

            /// <summary>
            /// ImportOfServices completes the import properties, again with only Igst and Cess.
            /// </summary>
            [DefaultValue(0)]
            public double? ImportOfServicesIgst
            {
                get { return _importOfServicesIgst; }
                set
                {
                    if (Nullable.Equals(_importOfServicesIgst, value))
                        return;
                    _importOfServicesIgst = value;
                    OnPropertyChanged("ImportOfServicesIgst");
                }
            }

            [DefaultValue(0)]
            public double? ImportOfServicesCess
            {
                get { return _importOfServicesCess; }
                set
                {
                    if (Nullable.Equals(_importOfServicesCess, value))
                        return;
                    _importOfServicesCess = value;
                    OnPropertyChanged("ImportOfServicesCess");
                }
            }

            /// <summary>
            /// The Isd properties cover all four tax heads and follow the shared setter pattern.
            /// </summary>
            [DefaultValue(0)]
            public double? IsdCgst
            {
                get { return _isdCgst; }
                set
                {
                    if (Nullable.Equals(_isdCgst, value))
                        return;
                    _isdCgst = value;
                    // The name string is a literal; renaming IsdCgst without changing it keeps
                    // compiling but breaks listeners that match by name.
                    OnPropertyChanged("IsdCgst");
                }
            }

            [DefaultValue(0)]
            public double? IsdSgst
            {
                get { return _isdSgst; }
                set
                {
                    if (Nullable.Equals(_isdSgst, value))
                        return;
                    _isdSgst = value;
                    OnPropertyChanged("IsdSgst");
                }
            }

            [DefaultValue(0)]
            public double? IsdIgst
            {
                get { return _isdIgst; }
                set
                {
                    if (Nullable.Equals(_isdIgst, value))
                        return;
                    _isdIgst = value;
                    OnPropertyChanged("IsdIgst");
                }
            }

            [DefaultValue(0)]
            public double? IsdCess
            {
                get { return _isdCess; }
                set
                {
                    if (Nullable.Equals(_isdCess, value))
                        return;
                    _isdCess = value;
                    OnPropertyChanged("IsdCess");
                }
            }

            /// <summary>
            /// The ItcClaimed properties store their four values as given; nothing here checks them
            /// against the supplier, import or Isd values above.
            /// </summary>
            [DefaultValue(0)]
            public double? ItcClaimedCgst
            {
                get { return _itcClaimedCgst; }
                set
                {
                    if (Nullable.Equals(_itcClaimedCgst, value))
                        return;
                    _itcClaimedCgst = value;
                    OnPropertyChanged("ItcClaimedCgst");
                }
            }

            [DefaultValue(0)]
            public double? ItcClaimedSgst
            {
                get { return _itcClaimedSgst; }
                set
                {
                    // Same guard as the other setters: the field and event are left alone when the
                    // value has not changed.
                    if (Nullable.Equals(_itcClaimedSgst, value))
                        return;
                    _itcClaimedSgst = value;
                    OnPropertyChanged("ItcClaimedSgst");
                }
            }

            [DefaultValue(0)]
            public double? ItcClaimedIgst
            {
                get { return _itcClaimedIgst; }
                set
                {
                    if (Nullable.Equals(_itcClaimedIgst, value))
                        return;
                    _itcClaimedIgst = value;
                    OnPropertyChanged("ItcClaimedIgst");
                }
            }

            [DefaultValue(0)]
            public double? ItcClaimedCess
            {
                get { return _itcClaimedCess; }
                set
                {
                    if (Nullable.Equals(_itcClaimedCess, value))
                        return;
                    _itcClaimedCess = value;
                    OnPropertyChanged("ItcClaimedCess");
                }
            }

            /// <summary>
            /// The SubTotalBtoH properties are stored values, not calculated ones. Changing
            /// SuppNonRchrgInputsCgst from 100 to 150 leaves SubTotalBtoHCgst at its old value and
            /// raises only the SuppNonRchrgInputsCgst event, so whoever maintains the sub-total
            /// must set it explicitly.
            /// </summary>
            [DefaultValue(0)]
            public double? SubTotalBtoHCgst
            {
                get { return _subTotalBtoHCgst; }
                set
                {
                    if (Nullable.Equals(_subTotalBtoHCgst, value))
                        return;
                    // Any value is accepted here, including one that disagrees with the figures it
                    // is meant to summarise.
                    _subTotalBtoHCgst = value;
                    OnPropertyChanged("SubTotalBtoHCgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalBtoHSgst
            {
                get { return _subTotalBtoHSgst; }
                set
                {
                    if (Nullable.Equals(_subTotalBtoHSgst, value))
                        return;
                    _subTotalBtoHSgst = value;
                    OnPropertyChanged("SubTotalBtoHSgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalBtoHIgst
            {
                get { return _subTotalBtoHIgst; }
                set
                {
                    if (Nullable.Equals(_subTotalBtoHIgst, value))
                        return;
                    _subTotalBtoHIgst = value;
                    OnPropertyChanged("SubTotalBtoHIgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalBtoHCess
            {
                get { return _subTotalBtoHCess; }
                set
                {
                    if (Nullable.Equals(_subTotalBtoHCess, value))
                        return;
                    _subTotalBtoHCess = value;
                    OnPropertyChanged("SubTotalBtoHCess");
                }
            }

            /// <summary>
            /// The Difference properties are also stored rather than derived: no subtraction
            /// happens in this class, and they change only when assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferenceCgst
            {
                get { return _differenceCgst; }
                set
                {
                    // A Difference of 0 and a Difference of null are distinct, so moving between
                    // them notifies listeners.
                    if (Nullable.Equals(_differenceCgst, value))
                        return;
                    _differenceCgst = value;
                    OnPropertyChanged("DifferenceCgst");
                }
            }

            [DefaultValue(0)]
            public double? DifferenceSgst
            {
                get { return _differenceSgst; }
                set
                {
                    if (Nullable.Equals(_differenceSgst, value))
                        return;
                    _differenceSgst = value;
                    OnPropertyChanged("DifferenceSgst");
                }
            }

            [DefaultValue(0)]
            public double? DifferenceIgst
            {
                get { return _differenceIgst; }
                set
                {
                    // DifferenceIgst's backing field is declared after _suppNonRchrgInputsIgst;
                    // that position has no effect on this accessor.
                    if (Nullable.Equals(_differenceIgst, value))
                        return;
                    _differenceIgst = value;
                    OnPropertyChanged("DifferenceIgst");
                }
            }

            [DefaultValue(0)]
            public double? DifferenceCess
            {
                get { return _differenceCess; }
                set
                {
                    if (Nullable.Equals(_differenceCess, value))
                        return;
                    _differenceCess = value;
                    OnPropertyChanged("DifferenceCess");
                }
            }

            /// <summary>
            /// The Tran1 properties exist only for Cgst and Sgst, as do Tran2 and OtherItc below.
            /// </summary>
            [DefaultValue(0)]
            public double? Tran1Cgst
            {
                get { return _tran1Cgst; }
                set
                {
                    if (Nullable.Equals(_tran1Cgst, value))
                        return;
                    _tran1Cgst = value;
                    // Like every setter here, this raises the event on the calling thread, so
                    // handlers that touch UI elements depend on the caller already being on the
                    // right thread.
                    OnPropertyChanged("Tran1Cgst");
                }
            }

            [DefaultValue(0)]
            public double? Tran1Sgst
            {
                get { return _tran1Sgst; }
                set
                {
                    if (Nullable.Equals(_tran1Sgst, value))
                        return;
                    _tran1Sgst = value;
                    OnPropertyChanged("Tran1Sgst");
                }
            }

            /// <summary>
            /// Tran2 properties mirror Tran1, with separate fields, so values set on one never show
            /// up on the other.
            /// </summary>
            [DefaultValue(0)]
            public double? Tran2Cgst
            {
                get { return _tran2Cgst; }
                set
                {
                    if (Nullable.Equals(_tran2Cgst, value))
                        return;
                    _tran2Cgst = value;
                    OnPropertyChanged("Tran2Cgst");
                }
            }

            [DefaultValue(0)]
            public double? Tran2Sgst
            {
                get { return _tran2Sgst; }
                set
                {
                    if (Nullable.Equals(_tran2Sgst, value))
                        return;
                    _tran2Sgst = value;
                    OnPropertyChanged("Tran2Sgst");
                }
            }

            /// <summary>
            /// OtherItc properties are the last in the class and carry only Cgst and Sgst heads.
            /// </summary>
            [DefaultValue(0)]
            public double? OtherItcCgst
            {
                get { return _otherItcCgst; }
                set
                {
                    // The same Nullable.Equals guard applies: null over null, or the same double
                    // over itself, returns without an event.
                    if (Nullable.Equals(_otherItcCgst, value))
                        return;
                    _otherItcCgst = value;
                    OnPropertyChanged("OtherItcCgst");
                }
            }

            [DefaultValue(0)]
            public double? OtherItcSgst
            {
                // The getter returns the raw stored value; nothing in this class folds
                // OtherItcSgst into any total.
                get { return _otherItcSgst; }
                set
                {
                    if (Nullable.Equals(_otherItcSgst, value))
                        return;
                    _otherItcSgst = value;
                    // The last notification in the class; as with every other setter, the string
                    // must stay identical to the property name for name-based listeners to react.
                    OnPropertyChanged("OtherItcSgst");
                }
            }
        }
    }
}
