/*
 * Models one row of a table inside a Gstr9C record as an entity that data-annotation based mappers
 * can store in the FormGstr9CTable11AdditionalAmtPayableButNotPaid table and that UI bindings can
 * observe. Each public property wraps a private backing field. Its setter compares the incoming
 * value with the stored one and returns early on a match; otherwise it stores the value and calls
 * OnPropertyChanged with the property's own name. The amounts come in repeated groups of five per
 * rate suffix (TaxableValue, Cgst, Sgst, Igst and Cess), then groups of four for interest and late
 * fee. No property reads or updates another, so they may be set in any order.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class Gstr9C : INotifyPropertyChanged
    {
        [Table("FormGstr9CTable11AdditionalAmtPayableButNotPaid")]
        public partial class Table11AdditionalAmtPayableButNotPaid : INotifyPropertyChanged
        {
            #region Private Variables

            /// <summary>
            /// Backing field for the Id key; it holds the int default of 0 until a value is
            /// assigned.
            /// </summary>
            private int id;
            /// <summary>
            /// Backing field for the parent link exposed as Gstr9CId. Being an int it can never be
            /// null, so a [Required] check on it passes even when no parent was assigned and the
            /// value is still 0.
            /// </summary>
            private int gstr9CId;
            /// <summary>
            /// Nullable backing fields for the per-rate groups start as null, not 0, whatever the
            /// DefaultValueAttribute(0) on their properties says; that attribute is metadata for
            /// designers and serializers and never initialises a field.
            /// </summary>
            private double? taxableValue5Percent;
            private double? cgst5Percent;
            private double? sgst5Percent;
            private double? igst5Percent;
            private double? cess5Percent;
            /// <summary>
            /// The 6Percent, 12Percent, 18Percent and 28Percent fields repeat the five-field layout
            /// of the 5Percent block: a taxable value followed by Cgst, Sgst, Igst and Cess
            /// amounts.
            /// </summary>
            private double? taxableValue6Percent;
            private double? cgst6Percent;
            private double? sgst6Percent;
            private double? igst6Percent;
            private double? cess6Percent;
            private double? taxableValue12Percent;
            private double? cgst12Percent;
            private double? sgst12Percent;
            private double? igst12Percent;
            private double? cess12Percent;
            private double? taxableValue18Percent;
            private double? cgst18Percent;
            private double? sgst18Percent;
            private double? igst18Percent;
            private double? cess18Percent;
            private double? taxableValue28Percent;
            private double? cgst28Percent;
            private double? sgst28Percent;
            private double? igst28Percent;
            private double? cess28Percent;
            /// <summary>
            /// The 3Percent, Pt25Percent, Pt10Percent and OtherPercent blocks use the same
            /// five-field layout; only the name suffix differs.
            /// </summary>
            private double? taxableValue3Percent;
            private double? cgst3Percent;
            private double? sgst3Percent;
            private double? igst3Percent;
            private double? cess3Percent;
            private double? taxableValuePt25Percent;
            private double? cgstPt25Percent;
            private double? sgstPt25Percent;
            private double? igstPt25Percent;
            private double? cessPt25Percent;
            private double? taxableValuePt10Percent;
            private double? cgstPt10Percent;
            private double? sgstPt10Percent;
            private double? igstPt10Percent;
            private double? cessPt10Percent;
            private double? taxableValueOtherPercent;
            private double? cgstOtherPercent;
            private double? sgstOtherPercent;
            private double? igstOtherPercent;
            private double? cessOtherPercent;
            /// <summary>
            /// Interest and late-fee amounts come in blocks of four, Cgst, Sgst, Igst and Cess,
            /// with no taxable value beside them.
            /// </summary>
            private double? interestCgst;
            private double? interestSgst;
            private double? interestIgst;
            private double? interestCess;
            private double? lateFeeCgst;
            private double? lateFeeSgst;
            private double? lateFeeIgst;
            private double? lateFeeCess;
            private double? _penaltyCgst;
            private double? _penaltySgst;
            private double? _penaltyIgst;
            private double? _penaltyCess;
            private double? _othersCgst;
            private double? _othersSgst;
            private double? _othersIgst;
            private double? _othersCess;
            private double? _oth_EcomCgst;
            private double? _oth_EcomSgst;
            private double? _oth_EcomIgst;
            private double? _oth_EcomCess;
            private string _errorMessage;
            private string _errorCode;

            /// <summary>
            /// NonSerialized on the handler field means formatters that honour that attribute write
            /// out the row's data without the delegates of whatever objects subscribed to change
            /// notifications.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            #endregion Private Variables

            #region Public Properties

            /// <summary>
            /// [Key] makes Id the primary key of the mapped table. The setter compares ints with
            /// ==, so assigning 5 when 5 is stored returns before OnPropertyChanged and raises
            /// nothing.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return id;
                }

                set
                {
                    // The early return keeps listeners from hearing about a change that did not
                    // happen; without it, every write-back from a two-way binding would raise an
                    // extra notification.
                    if (id == value)
                        return;
                    id = value;
                    // The name handed to OnPropertyChanged is a literal string that must match the
                    // property name exactly; renaming the property without this string leaves
                    // bound listeners waiting on a name that is never raised.
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// [Required] marks the parent link as mandatory for validators and mappers that read
            /// data annotations. A row built without setting it still carries 0, which that
            /// attribute does not reject.
            /// </summary>
            [Required]
            public int Gstr9CId
            {
                get
                {
                    return gstr9CId;
                }

                set
                {
                    // An int comparison like the one in Id, so only a different number reaches the
                    // notification.
                    if (gstr9CId == value)
                        return;
                    gstr9CId = value;
                    OnPropertyChanged("Gstr9CId");
                }
            }

            /// <summary>
            /// DefaultValueAttribute(0) only advertises 0 as the default; a new instance still
            /// returns null here, so code that reads the amount has to handle null.
            /// </summary>
            [DefaultValueAttribute(0)]
            public double? TaxableValue5Percent
            {
                get
                {
                    return taxableValue5Percent;
                }

                set
                {
                    // Nullable<double>.Equals treats two nulls as equal and null against 0 as
                    // different. On a fresh instance, setting 0 stores 0 and notifies, while
                    // setting null again returns early.
                    if (taxableValue5Percent.Equals(value))
                        return;
                    taxableValue5Percent = value;
                    // This runs only after the field has changed, so each call here reports a real
                    // change of TaxableValue5Percent.
                    OnPropertyChanged("TaxableValue5Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Cgst5Percent
            {
                get
                {
                    return cgst5Percent;
                }

                set
                {
                    // Equals, unlike ==, treats NaN as equal to NaN. Writing double.NaN twice
                    // therefore stores it and notifies once; with the lifted == operator, every
                    // NaN write would count as a change.
                    if (cgst5Percent.Equals(value))
                        return;
                    cgst5Percent = value;
                    OnPropertyChanged("Cgst5Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Sgst5Percent
            {
                get
                {
                    return sgst5Percent;
                }

                set
                {
                    // Equals also treats 0.0 and -0.0 as equal, so assigning -0.0 over a stored
                    // 0.0 returns early and the field keeps 0.0.
                    if (sgst5Percent.Equals(value))
                        return;
                    sgst5Percent = value;
                    OnPropertyChanged("Sgst5Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Igst5Percent
            {
                get
                {
                    return igst5Percent;
                }

                set
                {
                    // The comparison is exact, with no tolerance: a stored 0.1 + 0.2
                    // (0.30000000000000004) and a newly assigned 0.3 differ in their last bit, so
                    // the second write counts as a change and notifies.
                    if (igst5Percent.Equals(value))
                        return;
                    igst5Percent = value;
                    OnPropertyChanged("Igst5Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Cess5Percent
            {
                get
                {
                    return cess5Percent;
                }

                set
                {
                    // No property here works out a total or derives one amount from another; each
                    // field holds only what was last assigned to it.
                    if (cess5Percent.Equals(value))
                        return;
                    cess5Percent = value;
                    OnPropertyChanged("Cess5Percent");
                }
            }

            /// <summary>
            /// The 6Percent block starts here. Its properties repeat the 5Percent pattern: taxable
            /// value first, then Cgst, Sgst, Igst and Cess, each with its own field and its own
            /// notification name.
            /// </summary>
            [DefaultValueAttribute(0)]
            public double? TaxableValue6Percent
            {
                get
                {
                    return taxableValue6Percent;
                }

                set
                {
                    if (taxableValue6Percent.Equals(value))
                        return;
                    // The field is written before OnPropertyChanged, so a listener that reads
                    // TaxableValue6Percent during the notification already sees the new value.
                    // Swapping the two lines would hand listeners the old amount.
                    taxableValue6Percent = value;
                    OnPropertyChanged("TaxableValue6Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Cgst6Percent
            {
                get
                {
                    return cgst6Percent;
                }

                set
                {
                    // The setter applies no range, sign or rounding rule, so negative amounts and
                    // any number of decimal places are stored as given.
                    if (cgst6Percent.Equals(value))
                        return;
                    cgst6Percent = value;
                    OnPropertyChanged("Cgst6Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Sgst6Percent
            {
                get
                {
                    return sgst6Percent;
                }

                set
                {
                    if (sgst6Percent.Equals(value))
                        return;
                    sgst6Percent = value;
                    OnPropertyChanged("Sgst6Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Igst6Percent
            {
                get
                {
                    return igst6Percent;
                }

                set
                {
                    // Clearing a stored amount counts as a change: going from 12.5 to null fails
                    // the Equals check, so the field becomes null and listeners are told.
                    if (igst6Percent.Equals(value))
                        return;
                    igst6Percent = value;
                    OnPropertyChanged("Igst6Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Cess6Percent
            {
                get
                {
                    return cess6Percent;
                }

                set
                {
                    if (cess6Percent.Equals(value))
                        return;
                    cess6Percent = value;
                    OnPropertyChanged("Cess6Percent");
                }
            }

            /// <summary>
            /// The 12Percent block starts here, with the same five-property layout.
            /// </summary>
            [DefaultValueAttribute(0)]
            public double? TaxableValue12Percent
            {
                get
                {
                    return taxableValue12Percent;
                }

                set
                {
                    if (taxableValue12Percent.Equals(value))
                        return;
                    taxableValue12Percent = value;
                    // Each setter raises only its own name, so changing a taxable value does not
                    // notify the Cgst, Sgst, Igst or Cess properties of the same block.
                    OnPropertyChanged("TaxableValue12Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Cgst12Percent
            {
                get
                {
                    return cgst12Percent;
                }

                set
                {
                    if (cgst12Percent.Equals(value))
                        return;
                    cgst12Percent = value;
                    OnPropertyChanged("Cgst12Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Sgst12Percent
            {
                get
                {
                    return sgst12Percent;
                }

                set
                {
                    // An int argument converts implicitly to double?, so assigning 100 when 100.0
                    // is stored compares equal and returns without notifying.
                    if (sgst12Percent.Equals(value))
                        return;
                    sgst12Percent = value;
                    OnPropertyChanged("Sgst12Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Igst12Percent
            {
                get
                {
                    return igst12Percent;
                }

                set
                {
                    if (igst12Percent.Equals(value))
                        return;
                    igst12Percent = value;
                    OnPropertyChanged("Igst12Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Cess12Percent
            {
                get
                {
                    return cess12Percent;
                }

                set
                {
                    if (cess12Percent.Equals(value))
                        return;
                    cess12Percent = value;
                    OnPropertyChanged("Cess12Percent");
                }
            }

            /// <summary>
            /// The 18Percent block starts here. It has the same rules: the amounts are nullable,
            /// start as null and are compared exactly before being stored.
            /// </summary>
            [DefaultValueAttribute(0)]
            public double? TaxableValue18Percent
            {
                get
                {
                    return taxableValue18Percent;
                }

                set
                {
                    if (taxableValue18Percent.Equals(value))
                        return;
                    taxableValue18Percent = value;
                    OnPropertyChanged("TaxableValue18Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Cgst18Percent
            {
                get
                {
                    return cgst18Percent;
                }

                set
                {
                    if (cgst18Percent.Equals(value))
                        return;
                    cgst18Percent = value;
                    OnPropertyChanged("Cgst18Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Sgst18Percent
            {
                get
                {
                    return sgst18Percent;
                }

                set
                {
                    // Setting a value from 0 to null, or from null to 0, always notifies, because
                    // Equals separates a missing value from a zero amount.
                    if (sgst18Percent.Equals(value))
                        return;
                    sgst18Percent = value;
                    OnPropertyChanged("Sgst18Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Igst18Percent
            {
                get
                {
                    return igst18Percent;
                }

                set
                {
                    if (igst18Percent.Equals(value))
                        return;
                    igst18Percent = value;
                    OnPropertyChanged("Igst18Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Cess18Percent
            {
                get
                {
                    return cess18Percent;
                }

                set
                {
                    if (cess18Percent.Equals(value))
                        return;
                    cess18Percent = value;
                    OnPropertyChanged("Cess18Percent");
                }
            }

            /// <summary>
            /// The 28Percent block starts here and completes the run of whole-number suffixes
            /// before the 3Percent block.
            /// </summary>
            [DefaultValueAttribute(0)]
            public double? TaxableValue28Percent
            {
                get
                {
                    return taxableValue28Percent;
                }

                set
                {
                    if (taxableValue28Percent.Equals(value))
                        return;
                    taxableValue28Percent = value;
                    OnPropertyChanged("TaxableValue28Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Cgst28Percent
            {
                get
                {
                    return cgst28Percent;
                }

                set
                {
                    if (cgst28Percent.Equals(value))
                        return;
                    // Once the guard has passed, the store and the notification happen together,
                    // so listeners see exactly one notification for each real change.
                    cgst28Percent = value;
                    OnPropertyChanged("Cgst28Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Sgst28Percent
            {
                get
                {
                    return sgst28Percent;
                }

                set
                {
                    if (sgst28Percent.Equals(value))
                        return;
                    sgst28Percent = value;
                    OnPropertyChanged("Sgst28Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Igst28Percent
            {
                get
                {
                    return igst28Percent;
                }

                set
                {
                    if (igst28Percent.Equals(value))
                        return;
                    igst28Percent = value;
                    OnPropertyChanged("Igst28Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Cess28Percent
            {
                get
                {
                    return cess28Percent;
                }

                set
                {
                    if (cess28Percent.Equals(value))
                        return;
                    cess28Percent = value;
                    OnPropertyChanged("Cess28Percent");
                }
            }

            /// <summary>
            /// The 3Percent block starts here. It keeps the five-property layout even though it
            /// follows the 28Percent block.
            /// </summary>
            [DefaultValueAttribute(0)]
            public double? TaxableValue3Percent
            {
                get
                {
                    return taxableValue3Percent;
                }

                set
                {
                    if (taxableValue3Percent.Equals(value))
                        return;
                    taxableValue3Percent = value;
                    OnPropertyChanged("TaxableValue3Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Cgst3Percent
            {
                get
                {
                    return cgst3Percent;
                }

                set
                {
                    // A write of the same amount, such as 3.0 over 3.0, returns before the field
                    // assignment, so the stored value and the listeners are left alone.
                    if (cgst3Percent.Equals(value))
                        return;
                    cgst3Percent = value;
                    OnPropertyChanged("Cgst3Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Sgst3Percent
            {
                get
                {
                    return sgst3Percent;
                }

                set
                {
                    if (sgst3Percent.Equals(value))
                        return;
                    sgst3Percent = value;
                    OnPropertyChanged("Sgst3Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Igst3Percent
            {
                get
                {
                    return igst3Percent;
                }

                set
                {
                    if (igst3Percent.Equals(value))
                        return;
                    igst3Percent = value;
                    OnPropertyChanged("Igst3Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? Cess3Percent
            {
                get
                {
                    return cess3Percent;
                }

                set
                {
                    if (cess3Percent.Equals(value))
                        return;
                    cess3Percent = value;
                    OnPropertyChanged("Cess3Percent");
                }
            }

            /// <summary>
            /// The Pt25Percent block starts here. Its names, backing fields and notification
            /// strings all carry the Pt25Percent suffix, and they must stay in step if one is
            /// renamed.
            /// </summary>
            [DefaultValueAttribute(0)]
            public double? TaxableValuePt25Percent
            {
                get
                {
                    return taxableValuePt25Percent;
                }

                set
                {
                    if (taxableValuePt25Percent.Equals(value))
                        return;
                    taxableValuePt25Percent = value;
                    OnPropertyChanged("TaxableValuePt25Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? CgstPt25Percent
            {
                get
                {
                    return cgstPt25Percent;
                }

                set
                {
                    if (cgstPt25Percent.Equals(value))
                        return;
                    cgstPt25Percent = value;
                    // The notification string here must read CgstPt25Percent; a close variant such
                    // as CgstPt25 would compile but reach no binding on this property.
                    OnPropertyChanged("CgstPt25Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? SgstPt25Percent
            {
                get
                {
                    return sgstPt25Percent;
                }

                set
                {
                    if (sgstPt25Percent.Equals(value))
                        return;
                    sgstPt25Percent = value;
                    OnPropertyChanged("SgstPt25Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? IgstPt25Percent
            {
                get
                {
                    return igstPt25Percent;
                }

                set
                {
                    if (igstPt25Percent.Equals(value))
                        return;
                    igstPt25Percent = value;
                    OnPropertyChanged("IgstPt25Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? CessPt25Percent
            {
                get
                {
                    return cessPt25Percent;
                }

                set
                {
                    if (cessPt25Percent.Equals(value))
                        return;
                    cessPt25Percent = value;
                    OnPropertyChanged("CessPt25Percent");
                }
            }

            /// <summary>
            /// The Pt10Percent block starts here and follows the same per-property compare, store
            /// and notify sequence.
            /// </summary>
            [DefaultValueAttribute(0)]
            public double? TaxableValuePt10Percent
            {
                get
                {
                    return taxableValuePt10Percent;
                }

                set
                {
                    if (taxableValuePt10Percent.Equals(value))
                        return;
                    taxableValuePt10Percent = value;
                    OnPropertyChanged("TaxableValuePt10Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? CgstPt10Percent
            {
                get
                {
                    return cgstPt10Percent;
                }

                set
                {
                    if (cgstPt10Percent.Equals(value))
                        return;
                    cgstPt10Percent = value;
                    // When a value is rejected by the guard, OnPropertyChanged is not called at
                    // all, so no listener runs for a repeated assignment.
                    OnPropertyChanged("CgstPt10Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? SgstPt10Percent
            {
                get
                {
                    return sgstPt10Percent;
                }

                set
                {
                    if (sgstPt10Percent.Equals(value))
                        return;
                    sgstPt10Percent = value;
                    OnPropertyChanged("SgstPt10Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? IgstPt10Percent
            {
                get
                {
                    return igstPt10Percent;
                }

                set
                {
                    if (igstPt10Percent.Equals(value))
                        return;
                    igstPt10Percent = value;
                    OnPropertyChanged("IgstPt10Percent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? CessPt10Percent
            {
                get
                {
                    return cessPt10Percent;
                }

                set
                {
                    if (cessPt10Percent.Equals(value))
                        return;
                    cessPt10Percent = value;
                    OnPropertyChanged("CessPt10Percent");
                }
            }

            /// <summary>
            /// The OtherPercent block starts here; it is the last five-property rate block before
            /// the interest and late-fee amounts.
            /// </summary>
            [DefaultValueAttribute(0)]
            public double? TaxableValueOtherPercent
            {
                get
                {
                    return taxableValueOtherPercent;
                }

                set
                {
                    if (taxableValueOtherPercent.Equals(value))
                        return;
                    taxableValueOtherPercent = value;
                    OnPropertyChanged("TaxableValueOtherPercent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? CgstOtherPercent
            {
                get
                {
                    return cgstOtherPercent;
                }

                set
                {
                    if (cgstOtherPercent.Equals(value))
                        return;
                    cgstOtherPercent = value;
                    // Each property keeps its own backing field, so setting CgstOtherPercent does
                    // not change or notify SgstOtherPercent, IgstOtherPercent or CessOtherPercent.
                    OnPropertyChanged("CgstOtherPercent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? SgstOtherPercent
            {
                get
                {
                    return sgstOtherPercent;
                }

                set
                {
                    if (sgstOtherPercent.Equals(value))
                        return;
                    sgstOtherPercent = value;
                    OnPropertyChanged("SgstOtherPercent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? IgstOtherPercent
            {
                get
                {
                    return igstOtherPercent;
                }

                set
                {
                    if (igstOtherPercent.Equals(value))
                        return;
                    igstOtherPercent = value;
                    OnPropertyChanged("IgstOtherPercent");
                }
            }

            [DefaultValueAttribute(0)]
            public double? CessOtherPercent
            {
                get
                {
                    return cessOtherPercent;
                }

                set
                {
                    if (cessOtherPercent.Equals(value))
                        return;
                    cessOtherPercent = value;
                    OnPropertyChanged("CessOtherPercent");
                }
            }

            /// <summary>
            /// The interest block starts here: four amounts keyed by Cgst, Sgst, Igst and Cess,
            /// with no taxable value, each using the same compare, store and notify setter.
            /// </summary>
            [DefaultValueAttribute(0)]
            public double? InterestCgst
            {
                get
                {
                    return interestCgst;
                }

                set
                {
                    if (interestCgst.Equals(value))
                        return;
                    interestCgst = value;
                    OnPropertyChanged("InterestCgst");
                }
            }

            [DefaultValueAttribute(0)]
            public double? InterestSgst
            {
                get
                {
                    return interestSgst;
                }

                set
                {
                    // A large value such as 1e15 is stored as is; double keeps integers up to 2^53
                    // exactly, so amounts below that survive a round trip without loss.
                    if (interestSgst.Equals(value))
                        return;
                    interestSgst = value;
                    OnPropertyChanged("InterestSgst");
                }
            }

            [DefaultValueAttribute(0)]
            public double? InterestIgst
            {
                get
                {
                    return interestIgst;
                }

                set
                {
                    if (interestIgst.Equals(value))
                        return;
                    interestIgst = value;
                    OnPropertyChanged("InterestIgst");
                }
            }

            [DefaultValueAttribute(0)]
            public double? InterestCess
            {
                get
                {
                    return interestCess;
                }

                set
                {
                    // InterestCess closes the interest block; its guard and notification follow
                    // the same rules as the per-rate cess properties.
                    if (interestCess.Equals(value))
                        return;
                    interestCess = value;
                    OnPropertyChanged("InterestCess");
                }
            }

            /// <summary>
            /// The late-fee block starts here and mirrors the interest block's four-property
            /// layout.
            /// </summary>
            [DefaultValueAttribute(0)]
            public double? LateFeeCgst
            {
                get
                {
                    return lateFeeCgst;
                }

                set
                {
                    if (lateFeeCgst.Equals(value))
                        return;
                    lateFeeCgst = value;
                    OnPropertyChanged("LateFeeCgst");
                }
            }

            [DefaultValueAttribute(0)]
            public double? LateFeeSgst
            {
                get
                {
                    return lateFeeSgst;
                }

                set
                {
                    // Setting LateFeeSgst alone leaves the other late-fee amounts unchanged and
                    // raises no notifications for them.
                    if (lateFeeSgst.Equals(value))
                        return;
                    lateFeeSgst = value;
                    OnPropertyChanged("LateFeeSgst");
                }
            }

            [DefaultValueAttribute(0)]
            public double? LateFeeIgst
            {
                get
                {
                    return lateFeeIgst;
                }

                set
                {
                    if (lateFeeIgst.Equals(value))
                        return;
                    lateFeeIgst = value;
                    OnPropertyChanged("LateFeeIgst");
                }
            }

            [DefaultValueAttribute(0)]
            public double? LateFeeCess
            {
                get
                {
                    return lateFeeCess;
                }

                set
                {
                    // Like every nullable setter here, this treats null against 0 as a change, and
                    // NaN against NaN or 0.0 against -0.0 as no change.
                    if (lateFeeCess.Equals(value))
                        return;
                    lateFeeCess = value;
                    // LateFeeCess is the last property in the region. A property added after it
                    // needs its own backing field and a literal name in OnPropertyChanged that
                    // matches it exactly, with the same early-return guard.
                    OnPropertyChanged("LateFeeCess");
                }
            }
            #endregion Public Properties
        }
    }
}
