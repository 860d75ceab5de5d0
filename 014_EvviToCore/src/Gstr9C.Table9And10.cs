/*
 * Stores two row types of a reconciliation form as nested classes of the partial Gstr9C class, and
 * maps each one to its own database table through the Table attribute. The first class holds
 * nullable double amounts. They are grouped by rate bucket and by liability kind, each group split
 * into CGST, SGST, IGST and Cess columns, and the class also carries an error message and an error
 * code. The second class holds a numbered reason text linked to a parent row through Gstr9CId.
 * Every setter compares the incoming value with its backing field and, only when they differ,
 * stores it and then calls OnPropertyChanged with the property's name. The first class keeps its
 * subscriber list in a private delegate field updated by compare-and-swap loops, while the second
 * uses a compiler-generated event field.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    [System.ComponentModel.DataAnnotations.Schema.Table("FormGSTR9C")]
    public partial class Gstr9C : INotifyPropertyChanged
    {

        [System.ComponentModel.DataAnnotations.Schema.Table("FormGstr9CTable9ReconciliationOfRateWiseLiabilityAndAmtPayable")]
        public partial class Table9ReconciliationOfRateWiseLiabilityAndAmtPayable : INotifyPropertyChanged
        {
            /// <summary>
            /// Holds the combined PropertyChanged delegate. The custom add and remove accessors
            /// replace it atomically, and OnPropertyChanged reads it once per raise. NonSerialized
            /// tells formatters that honour the attribute to leave subscribers out of serialized
            /// state.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// Every amount field starts as null, not zero, because DefaultValue(0) on the
            /// properties is metadata for designers and serializers and assigns nothing. Fields are
            /// paired with properties by name rather than by declaration order.
            /// </summary>
            private double? _cess3Percent;
            private double? _taxableValuePt25Percent;
            private double? _cgstPt25Percent;
            private double? _sgstPt25Percent;
            private double? _igstPt25Percent;
            private double? _cessPt25Percent;
            private double? _taxableValuePt10Percent;
            private double? _cgstPt10Percent;
            private double? _sgstPt10Percent;
            private double? _taxableValue3Percent;
            private double? _igstPt10Percent;
            private double? _cessPt10Percent;
            private double? _taxableValueOtherPercent;
            private double? _cgstOtherPercent;
            private double? _sgstOtherPercent;
            private double? _igstOtherPercent;
            private double? _cessOtherPercent;
            private double? _interestCgst;
            private double? _interestSgst;
            private double? _interestIgst;
            private double? _interestCess;
            private double? _lateFeeCgst;
            private double? _lateFeeSgst;
            private double? _lateFeeIgst;
            private double? _lateFeeCess;
            private double? _penaltyCgst;
            private double? _penaltySgst;
            private double? _cgst3Percent;
            private double? _penaltyIgst;
            private double? _penaltyCess;
            private double? _othersCgst;
            private double? _othersSgst;
            private double? _othersIgst;
            private double? _othersCess;
            private double? _totalAmtTobePaidCgst;
            private double? _totalAmtTobePaidSgst;
            private double? _totalAmtTobePaidIgst;
            private double? _totalAmtTobePaidCess;
            private double? _sgst3Percent;
            private double? _totalAmtPaidCgst;
            private double? _totalAmtPaidSgst;
            private double? _totalAmtPaidIgst;
            private double? _totalAmtPaidCess;
            private double? _unReconciledPaymentCgst;
            private double? _unReconciledPaymentSgst;
            private double? _unReconciledPaymentIgst;
            private double? _unReconciledPaymentCess;
            private double? _oth_EcomCgst;
            private double? _igst3Percent;
            private double? _oth_EcomSgst;
            /// <summary>
            /// Backing field for the Oth_EcomIgst property, which reads, compares and writes this
            /// field and raises the name "Oth_EcomIgst".
            /// </summary>
            private double? zip;
            private double? _oth_EcomCess;
            /// <summary>
            /// The error fields start as null and are compared ordinally in their setters, so a
            /// change in letter case counts as a change.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;
            // 3% Rate
            [DefaultValue(0)]
            public double? TaxableValue3Percent
            {
                // Returns the stored value unchanged, so null here means the column was never set
                // or was explicitly cleared.
                get
                {
                    return this._taxableValue3Percent;
                }
                set
                {
                    // Nullable Equals decides whether anything happens. If the field is null and
                    // the value is null, they are equal and no event fires. If the field is null
                    // and the value is 0, they differ, so 0 is stored and a notification goes out.
                    // Double equality also treats NaN as equal to NaN, and 0.0 as equal to -0.0,
                    // so neither of those writes raises an event or replaces the field.
                    if ((this._taxableValue3Percent.Equals(value) != true))
                    {
                        this._taxableValue3Percent = value;
                        // The string must match the property name exactly because listeners match
                        // on it; renaming the property without updating this literal silently
                        // stops its notifications.
                        this.OnPropertyChanged("TaxableValue3Percent");
                    }
                }
            }

            /// <summary>
            /// Tax column of the 3% group; like its siblings it is stored as entered and never
            /// derived from TaxableValue3Percent.
            /// </summary>
            [DefaultValue(0)]
            public double? Cgst3Percent
            {
                get
                {
                    return this._cgst3Percent;
                }
                set
                {
                    // Assigning 120.0 twice stores it once and raises one notification; the second
                    // assignment sees an equal value and returns without doing anything.
                    if ((this._cgst3Percent.Equals(value) != true))
                    {
                        this._cgst3Percent = value;
                        this.OnPropertyChanged("Cgst3Percent");
                    }
                }
            }

            /// <summary>
            /// Same store-and-notify pattern; no code here keeps this value in step with
            /// Cgst3Percent.
            /// </summary>
            [DefaultValue(0)]
            public double? Sgst3Percent
            {
                get
                {
                    return this._sgst3Percent;
                }
                set
                {
                    // Clearing the column to null when it held a number counts as a change and
                    // raises "Sgst3Percent".
                    if ((this._sgst3Percent.Equals(value) != true))
                    {
                        this._sgst3Percent = value;
                        this.OnPropertyChanged("Sgst3Percent");
                    }
                }
            }

            /// <summary>
            /// IGST column of the 3% group, set independently of the CGST and SGST columns above.
            /// </summary>
            [DefaultValue(0)]
            public double? Igst3Percent
            {
                get
                {
                    return this._igst3Percent;
                }
                set
                {
                    // Values are compared exactly as doubles, so 10.000000001 versus 10.0 counts
                    // as a change and notifies.
                    if ((this._igst3Percent.Equals(value) != true))
                    {
                        this._igst3Percent = value;
                        this.OnPropertyChanged("Igst3Percent");
                    }
                }
            }

            /// <summary>
            /// Cess column of the 3% group; it uses a backing field declared first in the field
            /// list, but pairing is by name only.
            /// </summary>
            [DefaultValue(0)]
            public double? Cess3Percent
            {
                get
                {
                    return this._cess3Percent;
                }
                set
                {
                    // No rounding or range check is applied, so negative amounts are stored and
                    // reported like any other value.
                    if ((this._cess3Percent.Equals(value) != true))
                    {
                        this._cess3Percent = value;
                        this.OnPropertyChanged("Cess3Percent");
                    }
                }
            }

            // 0.25% Rate
            [DefaultValue(0)]
            public double? TaxableValuePt25Percent
            {
                // Taxable value for the 0.25% group; the rate appears only in the names and is
                // never applied to compute tax here.
                get
                {
                    return this._taxableValuePt25Percent;
                }
                set
                {
                    // Example: the field holds 5000.0 and 5000.0 is assigned again, so Equals
                    // returns true and nothing is stored or raised.
                    if ((this._taxableValuePt25Percent.Equals(value) != true))
                    {
                        this._taxableValuePt25Percent = value;
                        this.OnPropertyChanged("TaxableValuePt25Percent");
                    }
                }
            }

            /// <summary>
            /// CGST amount for the 0.25% group, kept as its own nullable value.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPt25Percent
            {
                get
                {
                    return this._cgstPt25Percent;
                }
                set
                {
                    // A change stores the new value first, so listeners reading the property
                    // inside their handler already see it.
                    if ((this._cgstPt25Percent.Equals(value) != true))
                    {
                        this._cgstPt25Percent = value;
                        this.OnPropertyChanged("CgstPt25Percent");
                    }
                }
            }

            /// <summary>
            /// SGST column of the 0.25% group; the same change check applies.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPt25Percent
            {
                get
                {
                    return this._sgstPt25Percent;
                }
                set
                {
                    // Setting null over null makes no change and sends no notification.
                    if ((this._sgstPt25Percent.Equals(value) != true))
                    {
                        this._sgstPt25Percent = value;
                        this.OnPropertyChanged("SgstPt25Percent");
                    }
                }
            }

            /// <summary>
            /// IGST column of the 0.25% group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPt25Percent
            {
                get
                {
                    return this._igstPt25Percent;
                }
                set
                {
                    // The comparison boxes the incoming value and uses Nullable Equals, the same
                    // rule every amount property here follows.
                    if ((this._igstPt25Percent.Equals(value) != true))
                    {
                        this._igstPt25Percent = value;
                        this.OnPropertyChanged("IgstPt25Percent");
                    }
                }
            }

            /// <summary>
            /// Cess column of the 0.25% group.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPt25Percent
            {
                get
                {
                    return this._cessPt25Percent;
                }
                set
                {
                    // Example: the field holds null and 0.0 is assigned, so the values differ, 0.0
                    // is stored and "CessPt25Percent" is raised.
                    if ((this._cessPt25Percent.Equals(value) != true))
                    {
                        this._cessPt25Percent = value;
                        this.OnPropertyChanged("CessPt25Percent");
                    }
                }
            }

            // 0.1% Rate
            [DefaultValue(0)]
            public double? TaxableValuePt10Percent
            {
                // Taxable value for the 0.1% group; like the other groups it is a stored figure,
                // not a calculation.
                get
                {
                    return this._taxableValuePt10Percent;
                }
                set
                {
                    // Only a differing value is written, so repeated identical assignments from a
                    // bound control cost nothing.
                    if ((this._taxableValuePt10Percent.Equals(value) != true))
                    {
                        this._taxableValuePt10Percent = value;
                        this.OnPropertyChanged("TaxableValuePt10Percent");
                    }
                }
            }

            /// <summary>
            /// CGST column of the 0.1% group.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPt10Percent
            {
                get
                {
                    return this._cgstPt10Percent;
                }
                set
                {
                    // Assigning double.NaN when the field already holds NaN is treated as no
                    // change, because double equality matches NaN to NaN.
                    if ((this._cgstPt10Percent.Equals(value) != true))
                    {
                        this._cgstPt10Percent = value;
                        this.OnPropertyChanged("CgstPt10Percent");
                    }
                }
            }

            /// <summary>
            /// SGST column of the 0.1% group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPt10Percent
            {
                get
                {
                    return this._sgstPt10Percent;
                }
                set
                {
                    // Example: the field holds 0.0 and -0.0 is assigned, so they compare equal and
                    // the stored 0.0 stays.
                    if ((this._sgstPt10Percent.Equals(value) != true))
                    {
                        this._sgstPt10Percent = value;
                        this.OnPropertyChanged("SgstPt10Percent");
                    }
                }
            }

            /// <summary>
            /// IGST column of the 0.1% group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPt10Percent
            {
                get
                {
                    return this._igstPt10Percent;
                }
                set
                {
                    // The same compare, store, then notify order as the other setters, so handlers
                    // never see the old value.
                    if ((this._igstPt10Percent.Equals(value) != true))
                    {
                        this._igstPt10Percent = value;
                        this.OnPropertyChanged("IgstPt10Percent");
                    }
                }
            }

            /// <summary>
            /// Cess column of the 0.1% group.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPt10Percent
            {
                get
                {
                    return this._cessPt10Percent;
                }
                set
                {
                    // Null clears the column; a later read returns null rather than 0.
                    if ((this._cessPt10Percent.Equals(value) != true))
                    {
                        this._cessPt10Percent = value;
                        this.OnPropertyChanged("CessPt10Percent");
                    }
                }
            }

            // Other Rate
            [DefaultValue(0)]
            public double? TaxableValueOtherPercent
            {
                // Taxable value for amounts outside the named rate groups; no rate is stored with
                // it on this class.
                get
                {
                    return this._taxableValueOtherPercent;
                }
                set
                {
                    // Compared and stored like the fixed-rate columns, with no check that it
                    // differs from them.
                    if ((this._taxableValueOtherPercent.Equals(value) != true))
                    {
                        this._taxableValueOtherPercent = value;
                        this.OnPropertyChanged("TaxableValueOtherPercent");
                    }
                }
            }

            /// <summary>
            /// CGST column of the other-rate group.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstOtherPercent
            {
                get
                {
                    return this._cgstOtherPercent;
                }
                set
                {
                    // Changing from 10.0 to 10.5 stores 10.5 and raises "CgstOtherPercent".
                    if ((this._cgstOtherPercent.Equals(value) != true))
                    {
                        this._cgstOtherPercent = value;
                        this.OnPropertyChanged("CgstOtherPercent");
                    }
                }
            }

            /// <summary>
            /// SGST column of the other-rate group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstOtherPercent
            {
                get
                {
                    return this._sgstOtherPercent;
                }
                set
                {
                    // Equality holds only for identical doubles or both null, so any edit in a
                    // bound field that yields a new number notifies.
                    if ((this._sgstOtherPercent.Equals(value) != true))
                    {
                        this._sgstOtherPercent = value;
                        this.OnPropertyChanged("SgstOtherPercent");
                    }
                }
            }

            /// <summary>
            /// IGST column of the other-rate group.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstOtherPercent
            {
                get
                {
                    return this._igstOtherPercent;
                }
                set
                {
                    // No cross-field update follows a change here; any totals elsewhere must be
                    // recomputed by the caller.
                    if ((this._igstOtherPercent.Equals(value) != true))
                    {
                        this._igstOtherPercent = value;
                        this.OnPropertyChanged("IgstOtherPercent");
                    }
                }
            }

            /// <summary>
            /// Cess column of the other-rate group, the last rate bucket before the liability rows.
            /// </summary>
            [DefaultValue(0)]
            public double? CessOtherPercent
            {
                get
                {
                    return this._cessOtherPercent;
                }
                set
                {
                    // Same null-aware change check as every other amount property on this class.
                    if ((this._cessOtherPercent.Equals(value) != true))
                    {
                        this._cessOtherPercent = value;
                        this.OnPropertyChanged("CessOtherPercent");
                    }
                }
            }

            // Interest/ Late fee/ Pelnalty/ Other liabilities due to Dis-allowance of def. credit
            // Interest
            [DefaultValue(0)]
            public double? InterestCgst
            {
                // CGST interest amount; interest, late fee, penalty and other rows each carry
                // their own four columns.
                get
                {
                    return this._interestCgst;
                }
                set
                {
                    // Example: the field holds 250.0 and null is assigned, so they differ, null is
                    // stored and "InterestCgst" is raised.
                    if ((this._interestCgst.Equals(value) != true))
                    {
                        this._interestCgst = value;
                        this.OnPropertyChanged("InterestCgst");
                    }
                }
            }

            /// <summary>
            /// SGST interest amount.
            /// </summary>
            [DefaultValue(0)]
            public double? InterestSgst
            {
                get
                {
                    return this._interestSgst;
                }
                set
                {
                    // Unchanged values return immediately without touching the field.
                    if ((this._interestSgst.Equals(value) != true))
                    {
                        this._interestSgst = value;
                        this.OnPropertyChanged("InterestSgst");
                    }
                }
            }

            /// <summary>
            /// IGST interest amount.
            /// </summary>
            [DefaultValue(0)]
            public double? InterestIgst
            {
                get
                {
                    return this._interestIgst;
                }
                set
                {
                    // Stored exactly as given, with no sign or rounding rule.
                    if ((this._interestIgst.Equals(value) != true))
                    {
                        this._interestIgst = value;
                        this.OnPropertyChanged("InterestIgst");
                    }
                }
            }

            /// <summary>
            /// Cess interest amount.
            /// </summary>
            [DefaultValue(0)]
            public double? InterestCess
            {
                get
                {
                    return this._interestCess;
                }
                set
                {
                    // Handlers run synchronously here; an exception thrown by one propagates out
                    // of this setter after the field has already changed.
                    if ((this._interestCess.Equals(value) != true))
                    {
                        this._interestCess = value;
                        this.OnPropertyChanged("InterestCess");
                    }
                }
            }

            // Late Fee
            [DefaultValue(0)]
            public double? LateFeeCgst
            {
                // CGST late fee amount.
                get
                {
                    return this._lateFeeCgst;
                }
                set
                {
                    // Same compare-then-notify rule; assigning the current value is a no-op.
                    if ((this._lateFeeCgst.Equals(value) != true))
                    {
                        this._lateFeeCgst = value;
                        this.OnPropertyChanged("LateFeeCgst");
                    }
                }
            }

            /// <summary>
            /// SGST late fee amount.
            /// </summary>
            [DefaultValue(0)]
            public double? LateFeeSgst
            {
                get
                {
                    return this._lateFeeSgst;
                }
                set
                {
                    // Assigning 0.0 over null counts as a change because null is not equal to 0.
                    if ((this._lateFeeSgst.Equals(value) != true))
                    {
                        this._lateFeeSgst = value;
                        this.OnPropertyChanged("LateFeeSgst");
                    }
                }
            }

            /// <summary>
            /// IGST late fee amount.
            /// </summary>
            [DefaultValue(0)]
            public double? LateFeeIgst
            {
                get
                {
                    return this._lateFeeIgst;
                }
                set
                {
                    // The stored value is replaced before listeners are told.
                    if ((this._lateFeeIgst.Equals(value) != true))
                    {
                        this._lateFeeIgst = value;
                        this.OnPropertyChanged("LateFeeIgst");
                    }
                }
            }

            /// <summary>
            /// Cess late fee amount.
            /// </summary>
            [DefaultValue(0)]
            public double? LateFeeCess
            {
                get
                {
                    return this._lateFeeCess;
                }
                set
                {
                    // No coupling to the other late fee columns; each is set on its own.
                    if ((this._lateFeeCess.Equals(value) != true))
                    {
                        this._lateFeeCess = value;
                        this.OnPropertyChanged("LateFeeCess");
                    }
                }
            }

            // Penalty
            [DefaultValue(0)]
            public double? PenaltyCgst
            {
                // CGST penalty amount.
                get
                {
                    return this._penaltyCgst;
                }
                set
                {
                    // Equal values, including both null, skip the notification entirely.
                    if ((this._penaltyCgst.Equals(value) != true))
                    {
                        this._penaltyCgst = value;
                        this.OnPropertyChanged("PenaltyCgst");
                    }
                }
            }

            /// <summary>
            /// SGST penalty amount.
            /// </summary>
            [DefaultValue(0)]
            public double? PenaltySgst
            {
                get
                {
                    return this._penaltySgst;
                }
                set
                {
                    // Example: the field holds 100.0 and 99.99 is assigned, so they differ and the
                    // new value is stored and raised.
                    if ((this._penaltySgst.Equals(value) != true))
                    {
                        this._penaltySgst = value;
                        this.OnPropertyChanged("PenaltySgst");
                    }
                }
            }

            /// <summary>
            /// IGST penalty amount.
            /// </summary>
            [DefaultValue(0)]
            public double? PenaltyIgst
            {
                get
                {
                    return this._penaltyIgst;
                }
                set
                {
                    // Same exact double comparison used throughout this class.
                    if ((this._penaltyIgst.Equals(value) != true))
                    {
                        this._penaltyIgst = value;
                        this.OnPropertyChanged("PenaltyIgst");
                    }
                }
            }

            /// <summary>
            /// Cess penalty amount.
            /// </summary>
            [DefaultValue(0)]
            public double? PenaltyCess
            {
                get
                {
                    return this._penaltyCess;
                }
                set
                {
                    // Change detection only; nothing is validated or derived from the value.
                    if ((this._penaltyCess.Equals(value) != true))
                    {
                        this._penaltyCess = value;
                        this.OnPropertyChanged("PenaltyCess");
                    }
                }
            }

            // Others on dis-allowance of def. credit
            [DefaultValue(0)]
            public double? OthersCgst
            {
                // CGST amount for the others row, which sits under the same heading as interest,
                // late fee and penalty.
                get
                {
                    return this._othersCgst;
                }
                set
                {
                    // Setting the current value again makes no change and raises nothing.
                    if ((this._othersCgst.Equals(value) != true))
                    {
                        this._othersCgst = value;
                        this.OnPropertyChanged("OthersCgst");
                    }
                }
            }

            /// <summary>
            /// SGST amount for the others row.
            /// </summary>
            [DefaultValue(0)]
            public double? OthersSgst
            {
                get
                {
                    return this._othersSgst;
                }
                set
                {
                    // A change writes the field and then calls OnPropertyChanged with the literal
                    // name.
                    if ((this._othersSgst.Equals(value) != true))
                    {
                        this._othersSgst = value;
                        this.OnPropertyChanged("OthersSgst");
                    }
                }
            }

            /// <summary>
            /// IGST amount for the others row.
            /// </summary>
            [DefaultValue(0)]
            public double? OthersIgst
            {
                get
                {
                    return this._othersIgst;
                }
                set
                {
                    // Null and numbers follow the same rule: null differs from any number.
                    if ((this._othersIgst.Equals(value) != true))
                    {
                        this._othersIgst = value;
                        this.OnPropertyChanged("OthersIgst");
                    }
                }
            }

            /// <summary>
            /// Cess amount for the others row.
            /// </summary>
            [DefaultValue(0)]
            public double? OthersCess
            {
                get
                {
                    return this._othersCess;
                }
                set
                {
                    // No aggregate in this class reads this value.
                    if ((this._othersCess.Equals(value) != true))
                    {
                        this._othersCess = value;
                        this.OnPropertyChanged("OthersCess");
                    }
                }
            }

            // Total Amt. to be paid
            [DefaultValue(0)]
            public double? TotalAmtTobePaidCgst
            {
                // Stored total to be paid for CGST; it is not summed from the rate or liability
                // columns, so a caller must set it.
                get
                {
                    return this._totalAmtTobePaidCgst;
                }
                set
                {
                    // Because nothing recomputes it, editing a rate column leaves this total stale
                    // until it is assigned again.
                    if ((this._totalAmtTobePaidCgst.Equals(value) != true))
                    {
                        this._totalAmtTobePaidCgst = value;
                        this.OnPropertyChanged("TotalAmtTobePaidCgst");
                    }
                }
            }

            /// <summary>
            /// Stored total to be paid for SGST, kept independently like the CGST total.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmtTobePaidSgst
            {
                get
                {
                    return this._totalAmtTobePaidSgst;
                }
                set
                {
                    // Example: the field holds 1000.0 and 1000.0 is assigned again, so nothing
                    // happens.
                    if ((this._totalAmtTobePaidSgst.Equals(value) != true))
                    {
                        this._totalAmtTobePaidSgst = value;
                        this.OnPropertyChanged("TotalAmtTobePaidSgst");
                    }
                }
            }

            /// <summary>
            /// Stored total to be paid for IGST.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmtTobePaidIgst
            {
                get
                {
                    return this._totalAmtTobePaidIgst;
                }
                set
                {
                    // Only a differing value triggers a store and a notification.
                    if ((this._totalAmtTobePaidIgst.Equals(value) != true))
                    {
                        this._totalAmtTobePaidIgst = value;
                        this.OnPropertyChanged("TotalAmtTobePaidIgst");
                    }
                }
            }

            /// <summary>
            /// Stored total to be paid for Cess.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmtTobePaidCess
            {
                get
                {
                    return this._totalAmtTobePaidCess;
                }
                set
                {
                    // Same rule as the other totals; null remains distinct from zero.
                    if ((this._totalAmtTobePaidCess.Equals(value) != true))
                    {
                        this._totalAmtTobePaidCess = value;
                        this.OnPropertyChanged("TotalAmtTobePaidCess");
                    }
                }
            }

            // Total Amt. Paid
            [DefaultValue(0)]
            public double? TotalAmtPaidCgst
            {
                // Stored total paid for CGST; no difference against TotalAmtTobePaidCgst is
                // computed here.
                get
                {
                    return this._totalAmtPaidCgst;
                }
                set
                {
                    // Assigning 0.0 when the field holds -0.0 is treated as unchanged.
                    if ((this._totalAmtPaidCgst.Equals(value) != true))
                    {
                        this._totalAmtPaidCgst = value;
                        this.OnPropertyChanged("TotalAmtPaidCgst");
                    }
                }
            }

            /// <summary>
            /// Stored total paid for SGST.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmtPaidSgst
            {
                get
                {
                    return this._totalAmtPaidSgst;
                }
                set
                {
                    // A change replaces the value and then raises "TotalAmtPaidSgst".
                    if ((this._totalAmtPaidSgst.Equals(value) != true))
                    {
                        this._totalAmtPaidSgst = value;
                        this.OnPropertyChanged("TotalAmtPaidSgst");
                    }
                }
            }

            /// <summary>
            /// Stored total paid for IGST.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmtPaidIgst
            {
                get
                {
                    return this._totalAmtPaidIgst;
                }
                set
                {
                    // Exact comparison, so rounding differences in a caller's arithmetic appear as
                    // changes.
                    if ((this._totalAmtPaidIgst.Equals(value) != true))
                    {
                        this._totalAmtPaidIgst = value;
                        this.OnPropertyChanged("TotalAmtPaidIgst");
                    }
                }
            }

            /// <summary>
            /// Stored total paid for Cess.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmtPaidCess
            {
                get
                {
                    return this._totalAmtPaidCess;
                }
                set
                {
                    // Identical assignments do nothing.
                    if ((this._totalAmtPaidCess.Equals(value) != true))
                    {
                        this._totalAmtPaidCess = value;
                        this.OnPropertyChanged("TotalAmtPaidCess");
                    }
                }
            }

            // Un-reconciled payment of tax, charges,
            // Interest, fee or any other amount for earlier years
            [DefaultValue(0)]
            public double? UnReconciledPaymentCgst
            {
                // CGST column of the un-reconciled payments row, set directly rather than derived
                // from the totals above.
                get
                {
                    return this._unReconciledPaymentCgst;
                }
                set
                {
                    // Example: the field holds null and 15.0 is assigned, so 15.0 is stored and
                    // "UnReconciledPaymentCgst" is raised.
                    if ((this._unReconciledPaymentCgst.Equals(value) != true))
                    {
                        this._unReconciledPaymentCgst = value;
                        this.OnPropertyChanged("UnReconciledPaymentCgst");
                    }
                }
            }

            /// <summary>
            /// SGST column of the un-reconciled payments row.
            /// </summary>
            [DefaultValue(0)]
            public double? UnReconciledPaymentSgst
            {
                get
                {
                    return this._unReconciledPaymentSgst;
                }
                set
                {
                    // The same change check protects listeners from duplicate notifications.
                    if ((this._unReconciledPaymentSgst.Equals(value) != true))
                    {
                        this._unReconciledPaymentSgst = value;
                        this.OnPropertyChanged("UnReconciledPaymentSgst");
                    }
                }
            }

            /// <summary>
            /// IGST column of the un-reconciled payments row.
            /// </summary>
            [DefaultValue(0)]
            public double? UnReconciledPaymentIgst
            {
                get
                {
                    return this._unReconciledPaymentIgst;
                }
                set
                {
                    // A change to null is stored and notified like any other change.
                    if ((this._unReconciledPaymentIgst.Equals(value) != true))
                    {
                        this._unReconciledPaymentIgst = value;
                        this.OnPropertyChanged("UnReconciledPaymentIgst");
                    }
                }
            }

            /// <summary>
            /// Cess column of the un-reconciled payments row.
            /// </summary>
            [DefaultValue(0)]
            public double? UnReconciledPaymentCess
            {
                get
                {
                    return this._unReconciledPaymentCess;
                }
                set
                {
                    // No other property reads or updates this value.
                    if ((this._unReconciledPaymentCess.Equals(value) != true))
                    {
                        this._unReconciledPaymentCess = value;
                        this.OnPropertyChanged("UnReconciledPaymentCess");
                    }
                }
            }

            // Others
            [DefaultValue(0)]
            public double? Oth_EcomCgst
            {
                // CGST column of the final others row; its property and field names carry the
                // Oth_Ecom prefix.
                get
                {
                    return this._oth_EcomCgst;
                }
                set
                {
                    // Same compare, store and notify sequence as the rest of the class.
                    if ((this._oth_EcomCgst.Equals(value) != true))
                    {
                        this._oth_EcomCgst = value;
                        this.OnPropertyChanged("Oth_EcomCgst");
                    }
                }
            }

            /// <summary>
            /// SGST column of the final others row.
            /// </summary>
            [DefaultValue(0)]
            public double? Oth_EcomSgst
            {
                get
                {
                    return this._oth_EcomSgst;
                }
                set
                {
                    // Example: 42.0 assigned over 42.0 leaves the field alone and raises nothing.
                    if ((this._oth_EcomSgst.Equals(value) != true))
                    {
                        this._oth_EcomSgst = value;
                        this.OnPropertyChanged("Oth_EcomSgst");
                    }
                }
            }

            /// <summary>
            /// IGST column of the final others row, the one amount property whose backing field
            /// does not follow the underscore naming.
            /// </summary>
            [DefaultValue(0)]
            public double? Oth_EcomIgst
            {
                get
                {
                    return this.zip;
                }
                set
                {
                    // The comparison and assignment both use zip, so reads and writes stay
                    // consistent with each other.
                    if ((this.zip.Equals(value) != true))
                    {
                        this.zip = value;
                        this.OnPropertyChanged("Oth_EcomIgst");
                    }
                }
            }

            /// <summary>
            /// Cess column of the final others row.
            /// </summary>
            [DefaultValue(0)]
            public double? Oth_EcomCess
            {
                get
                {
                    return this._oth_EcomCess;
                }
                set
                {
                    // Last amount column; like the others it starts null.
                    if ((this._oth_EcomCess.Equals(value) != true))
                    {
                        this._oth_EcomCess = value;
                        this.OnPropertyChanged("Oth_EcomCess");
                    }
                }
            }

            /// <summary>
            /// Error text held on the row; no code here sets it, so it stays null until a caller
            /// assigns it.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return this._errorMessage;
                }
                set
                {
                    // Ordinal comparison is case-sensitive and null-aware: null against null is
                    // equal, while null against an empty string differs and notifies.
                    if ((string.Equals(this._errorMessage, value, StringComparison.Ordinal) != true))
                    {
                        this._errorMessage = value;
                        this.OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            /// <summary>
            /// Error code held alongside ErrorMessage; the two are set independently.
            /// </summary>
            public string ErrorCode
            {
                get
                {
                    return this._errorCode;
                }
                set
                {
                    // Example: the field holds "E1" and "e1" is assigned, so ordinal comparison
                    // sees a difference and "ErrorCode" is raised.
                    if ((string.Equals(this._errorCode, value, StringComparison.Ordinal) != true))
                    {
                        this._errorCode = value;
                        this.OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// Custom accessors make subscribe and unsubscribe lock-free and safe under concurrent
            /// calls on the shared delegate field.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Reads the current list, builds a combined list, and publishes it only if the
                // field still holds what was read. Example: two threads add A and B to an empty
                // list at the same time; one succeeds with A, and the other sees A instead of null
                // and retries, producing A plus B.
                add
                {
                    PropertyChangedEventHandler current = this._propertyChanged;
                    PropertyChangedEventHandler expected;
                    do
                    {
                        expected = current;
                        // Combining with a null list yields just the new handler, and combining a
                        // null handler leaves the list as it was.
                        PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(expected, value);
                        // CompareExchange returns the value it found, so a match with expected
                        // means the swap happened and the loop ends.
                        current = Interlocked.CompareExchange(ref this._propertyChanged, combined, expected);
                    }
                    while (current != expected);
                }
                // Mirrors add. Delegate.Remove drops the last matching entry, returns the list
                // unchanged when the handler is absent, and returns null when the only handler is
                // removed.
                remove
                {
                    PropertyChangedEventHandler current = this._propertyChanged;
                    PropertyChangedEventHandler expected;
                    do
                    {
                        expected = current;
                        // A handler added twice needs two removals to stop receiving
                        // notifications.
                        PropertyChangedEventHandler reduced = (PropertyChangedEventHandler)Delegate.Remove(expected, value);
                        current = Interlocked.CompareExchange(ref this._propertyChanged, reduced, expected);
                    }
                    while (current != expected);
                }
            }

            /// <summary>
            /// Public and virtual, so callers can raise a notification for any name and subclasses
            /// can change how it is raised.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The local copy keeps the null check and the invocation on the same delegate, so
                // a concurrent removal cannot turn it null in between; a handler removed after the
                // copy may still receive this one notification.
                PropertyChangedEventHandler handler = this._propertyChanged;
                if ((handler != null))
                {
                    // A new argument object is made on each raise, and handlers run synchronously
                    // with this row as sender.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Row for a reconciliation reason, stored in its own table and tied to the parent form
        /// only through the Gstr9CId value.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Table("FormGstr9CTable10ReasonsForReconcile")]
        public class Table10ReasonsForReconcile : INotifyPropertyChanged
        {

            /// <summary>
            /// Starts at 0 until assigned; the Key attribute on Id marks it as the primary key.
            /// </summary>
            private int id;

            /// <summary>
            /// Parent link value; it starts at 0 because an int cannot be null.
            /// </summary>
            private int gstr9CId;

            /// <summary>
            /// Reason number kept as text, so values are compared as strings rather than
            /// numerically.
            /// </summary>
            private string reasonNo;

            /// <summary>
            /// Free-text description of the reason.
            /// </summary>
            private string reasonsDescription;

            [Key]
            public int Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    // Integer comparison; assigning the current id returns early without
                    // notifying.
                    if ((this.id == value))
                    {
                        return;
                    }
                    this.id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required is placed on a non-nullable int, so an unset parent id simply reads as 0
            /// rather than missing.
            /// </summary>
            [Required()]
            public int Gstr9CId
            {
                get
                {
                    return this.gstr9CId;
                }
                set
                {
                    // Same early-return check as Id; only a different parent id is stored and
                    // announced.
                    if ((this.gstr9CId == value))
                    {
                        return;
                    }
                    this.gstr9CId = value;
                    this.OnPropertyChanged("Gstr9CId");
                }
            }

            public string ReasonNo
            {
                get
                {
                    return this.reasonNo;
                }
                set
                {
                    // Ordinal comparison: "2" and "02" differ, so changing between them stores the
                    // new text and notifies.
                    if ((string.Equals(this.reasonNo, value, System.StringComparison.Ordinal) != true))
                    {
                        this.reasonNo = value;
                        this.OnPropertyChanged("ReasonNo");
                    }
                }
            }

            public string ReasonsDescription
            {
                get
                {
                    return this.reasonsDescription;
                }
                set
                {
                    // Case-sensitive check; changing only letter case still counts as a change.
                    if ((string.Equals(this.reasonsDescription, value, System.StringComparison.Ordinal) != true))
                    {
                        this.reasonsDescription = value;
                        this.OnPropertyChanged("ReasonsDescription");
                    }
                }
            }

            /// <summary>
            /// The field: target puts NonSerialized on the compiler-generated delegate field behind
            /// this event.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises PropertyChanged with this row as sender when at least one handler is
            /// attached; with none attached it does nothing.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if ((this.PropertyChanged != null))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
