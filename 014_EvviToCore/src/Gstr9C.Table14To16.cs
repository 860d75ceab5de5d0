/*
 * Holds the figures for three tables of the Gstr9C statement as bindable records nested inside the
 * partial Gstr9C class. The Table 14 record keeps up to three nullable amounts per category
 * (Value, TotalItc and ElgItcAvailed), plus statement-level totals and error text. Tables 15 and
 * 16 are mapped to database tables by name, each with an Id key and a Gstr9CId link back to their
 * statement. Every setter follows one fixed order: compare the new value with the backing field,
 * return early when they are equal, store the value, then call OnPropertyChanged with the
 * property's own name. No setter computes or touches any other property, so totals, differences
 * and payables hold only what callers assign. The Table 14 and Table 15 records keep their change
 * handlers out of serialization, so listeners are not saved with the figures.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    #region FormGSTR9C
    public partial class Gstr9C : INotifyPropertyChanged
    {
        #region FormGSTR9C GetterSetter  

        public partial class Table14ReconciliationOfItcDeclInGstr9WithItcAvail : INotifyPropertyChanged
        {
            /// <summary>
            /// Each Table 14 figure is backed by a Nullable&lt;double&gt; field that starts as
            /// null. Only the matching property's setter writes it, so every change in this class
            /// passes through the compare-and-notify logic below.
            /// </summary>
            private Nullable<double> _goodsLostTotalItc;
            private Nullable<double> _goodsLostElgItcAvailed;
            private Nullable<double> _royaltiesValue;
            private Nullable<double> _royaltiesTotalItc;
            private Nullable<double> _royaltiesElgItcAvailed;
            private Nullable<double> _employeesCostValue;
            private Nullable<double> _employeesCostTotalItc;
            private Nullable<double> _employeesCostElgItcAvailed;
            /// <summary>
            /// Rent has only this TotalItc field and _rentElgItcAvailed further down. Unlike the
            /// other categories, this record has no Value figure for rent.
            /// </summary>
            private Nullable<double> _rentTotalItc;
            private Nullable<double> _conveyanceValue;
            private Nullable<double> _conveyanceTotalItc;
            private Nullable<double> _conveyanceElgItcAvailed;
            private Nullable<double> _bankChargesValue;
            private Nullable<double> _bankChargesTotalItc;
            private Nullable<double> _bankChargesElgItcAvailed;
            private Nullable<double> _entChargesValue;
            private Nullable<double> _entChargesTotalItc;
            private Nullable<double> _entChargesElgItcAvailed;
            private Nullable<double> _stationeryExpValue;
            private Nullable<double> _stationeryExpTotalItc;
            private Nullable<double> _stationeryExpElgItcAvailed;
            private Nullable<double> _repairMaintainanceValue;
            private Nullable<double> _rentElgItcAvailed;
            private Nullable<double> _repairMaintainanceTotalItc;
            private Nullable<double> _repairMaintainanceElgItcAvailed;
            private Nullable<double> _othMiscExpValue;
            private Nullable<double> _othMiscExpTotalItc;
            private Nullable<double> _othMiscExpElgItcAvailed;
            /// <summary>
            /// Capital goods and the two AnyOthExp slots use the same three-figure pattern of
            /// Value, TotalItc and ElgItcAvailed as the expense rows above them.
            /// </summary>
            private Nullable<double> _capitalGoodsValue;
            private Nullable<double> _capitalGoodsTotalItc;
            private Nullable<double> _capitalGoodsElgItcAvailed;
            private Nullable<double> _anyOthExp1Value;
            private Nullable<double> _anyOthExp1TotalItc;
            /// <summary>
            /// _goodsLostValue sits out of order among the fields. Position carries no meaning
            /// here, because each property reads and writes its own field by name.
            /// </summary>
            private Nullable<double> _goodsLostValue;
            private Nullable<double> _anyOthExp1ElgItcAvailed;
            private Nullable<double> _anyOthExp2Value;
            private Nullable<double> _anyOthExp2TotalItc;
            private Nullable<double> _anyOthExp2ElgItcAvailed;
            /// <summary>
            /// These three statement-level amounts are held once per record rather than once per
            /// category. Their setters behave exactly like the category setters.
            /// </summary>
            private Nullable<double> _totalAmtElgItcAvailed;
            private Nullable<double> _itcClaimedInGstr9;
            private Nullable<double> _unReconciledItc;
            /// <summary>
            /// Error text and code for this record are null until assigned. Their setters compare
            /// them with ordinal string equality.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;
            /// <summary>
            /// The attribute asks serializers that honour it to skip the handler list, so
            /// subscribers are not saved or restored along with the figures.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// DefaultValue(0) is only metadata for designers and serializers; the backing field
            /// still starts as null, so a new record reads null here until something assigns a
            /// number.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> RentTotalItc
            {
                // Returns the field as stored, with no rounding and no substitution for null. A
                // caller summing categories must handle null itself, for example with
                // GetValueOrDefault(), which turns null into 0.
                get
                {
                    return _rentTotalItc;
                }

                // Assigning through an object initializer also runs this setter. With no handler
                // attached yet, OnPropertyChanged finds none and the value is simply stored.
                set
                {
                    // Nullable.Equals treats two nulls as equal and a null against a value as
                    // different, so clearing an already empty field raises no event while clearing
                    // a filled one does.
                    if (Nullable.Equals(_rentTotalItc, value))
                    {
                        return;
                    }

                    // The field must be stored before OnPropertyChanged runs, because handlers
                    // usually read the property back and would otherwise see the old value.
                    _rentTotalItc = value;
                    OnPropertyChanged(nameof(RentTotalItc));
                }
            }

            /// <summary>
            /// Pairs with RentTotalItc, but the two are independent. A value of 500 here beside 300
            /// there is stored as given, with no check between them.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> RentElgItcAvailed
            {
                get
                {
                    return _rentElgItcAvailed;
                }

                set
                {
                    // Nullable.Equals compares the underlying doubles exactly, with no tolerance.
                    // 0.1 + 0.2 is held as 0.30000000000000004, which differs from 0.3, so
                    // assigning one after the other raises a change.
                    if (Nullable.Equals(_rentElgItcAvailed, value))
                    {
                        return;
                    }

                    _rentElgItcAvailed = value;
                    OnPropertyChanged(nameof(RentElgItcAvailed));
                }
            }

            /// <summary>
            /// The getter and setter follow the same compare, store and notify order as the rent
            /// figures; only the field and the raised name differ.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> GoodsLostValue
            {
                get
                {
                    return _goodsLostValue;
                }

                set
                {
                    // Double equality treats NaN as equal to NaN, so a second NaN assigned over a
                    // first one returns here without an event, even though NaN == NaN evaluates to
                    // false.
                    if (Nullable.Equals(_goodsLostValue, value))
                    {
                        return;
                    }

                    _goodsLostValue = value;
                    OnPropertyChanged(nameof(GoodsLostValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> GoodsLostTotalItc
            {
                get
                {
                    return _goodsLostTotalItc;
                }

                set
                {
                    // Equality also treats 0.0 and -0.0 as the same. Switching between them
                    // returns here, leaves the stored sign unchanged and raises nothing.
                    if (Nullable.Equals(_goodsLostTotalItc, value))
                    {
                        return;
                    }

                    _goodsLostTotalItc = value;
                    // nameof yields "GoodsLostTotalItc" at compile time, so renaming the property
                    // also renames the raised name, and bindings keyed by that name stay in step.
                    OnPropertyChanged(nameof(GoodsLostTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> GoodsLostElgItcAvailed
            {
                get
                {
                    return _goodsLostElgItcAvailed;
                }

                set
                {
                    if (Nullable.Equals(_goodsLostElgItcAvailed, value))
                    {
                        return;
                    }

                    _goodsLostElgItcAvailed = value;
                    // If a handler throws, the exception propagates out of this setter after the
                    // field has already been stored. The new value therefore stays in place even
                    // though the assignment appears to fail.
                    OnPropertyChanged(nameof(GoodsLostElgItcAvailed));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> RoyaltiesValue
            {
                get
                {
                    return _royaltiesValue;
                }

                set
                {
                    // A handler that assigns the same value back during the event returns here at
                    // once, because the field already holds it. Such a loop therefore stops after
                    // one round.
                    if (Nullable.Equals(_royaltiesValue, value))
                    {
                        return;
                    }

                    _royaltiesValue = value;
                    // Each successful set raises exactly one event, naming only this property. No
                    // other property, such as a total, is reported as changed alongside it.
                    OnPropertyChanged(nameof(RoyaltiesValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> RoyaltiesTotalItc
            {
                // Reading never raises an event; only setters call OnPropertyChanged.
                get
                {
                    return _royaltiesTotalItc;
                }

                set
                {
                    if (Nullable.Equals(_royaltiesTotalItc, value))
                    {
                        return;
                    }

                    _royaltiesTotalItc = value;
                    OnPropertyChanged(nameof(RoyaltiesTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> RoyaltiesElgItcAvailed
            {
                get
                {
                    return _royaltiesElgItcAvailed;
                }

                set
                {
                    // Worked trace: starting from null, setting 250 raises one change, setting 250
                    // again raises none, and setting null raises one more, leaving the field null.
                    if (Nullable.Equals(_royaltiesElgItcAvailed, value))
                    {
                        return;
                    }

                    _royaltiesElgItcAvailed = value;
                    OnPropertyChanged(nameof(RoyaltiesElgItcAvailed));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> EmployeesCostValue
            {
                get
                {
                    return _employeesCostValue;
                }

                set
                {
                    // The check is by value, not by reference. Two separately computed 1200.0
                    // values compare equal, so the second assignment is dropped.
                    if (Nullable.Equals(_employeesCostValue, value))
                    {
                        return;
                    }

                    _employeesCostValue = value;
                    OnPropertyChanged(nameof(EmployeesCostValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> EmployeesCostTotalItc
            {
                get
                {
                    return _employeesCostTotalItc;
                }

                set
                {
                    if (Nullable.Equals(_employeesCostTotalItc, value))
                    {
                        return;
                    }

                    _employeesCostTotalItc = value;
                    OnPropertyChanged(nameof(EmployeesCostTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> EmployeesCostElgItcAvailed
            {
                get
                {
                    return _employeesCostElgItcAvailed;
                }

                set
                {
                    if (Nullable.Equals(_employeesCostElgItcAvailed, value))
                    {
                        return;
                    }

                    // Handlers run synchronously on the thread that performs the assignment and
                    // finish before the setter returns.
                    _employeesCostElgItcAvailed = value;
                    OnPropertyChanged(nameof(EmployeesCostElgItcAvailed));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> ConveyanceValue
            {
                get
                {
                    return _conveyanceValue;
                }

                set
                {
                    // Going from a number back to null counts as a change here, so a listener can
                    // tell a cleared figure apart from one that was never touched.
                    if (Nullable.Equals(_conveyanceValue, value))
                    {
                        return;
                    }

                    _conveyanceValue = value;
                    OnPropertyChanged(nameof(ConveyanceValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> ConveyanceTotalItc
            {
                get
                {
                    return _conveyanceTotalItc;
                }

                set
                {
                    if (Nullable.Equals(_conveyanceTotalItc, value))
                    {
                        return;
                    }

                    _conveyanceTotalItc = value;
                    OnPropertyChanged(nameof(ConveyanceTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> ConveyanceElgItcAvailed
            {
                get
                {
                    return _conveyanceElgItcAvailed;
                }

                set
                {
                    if (Nullable.Equals(_conveyanceElgItcAvailed, value))
                    {
                        return;
                    }

                    _conveyanceElgItcAvailed = value;
                    OnPropertyChanged(nameof(ConveyanceElgItcAvailed));
                }
            }


            /// <summary>
            /// Bank charges, like every category, use three independent nullable amounts. Setting
            /// one never touches the other two.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> BankChargesValue
            {
                get
                {
                    return _bankChargesValue;
                }

                set
                {
                    if (Nullable.Equals(_bankChargesValue, value))
                    {
                        return;
                    }

                    _bankChargesValue = value;
                    OnPropertyChanged(nameof(BankChargesValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> BankChargesTotalItc
            {
                get
                {
                    return _bankChargesTotalItc;
                }

                set
                {
                    if (Nullable.Equals(_bankChargesTotalItc, value))
                    {
                        return;
                    }

                    // Storing before notifying also means that a handler which reads several
                    // figures sees this one already updated, while any others the caller has not
                    // yet assigned still hold their old values.
                    _bankChargesTotalItc = value;
                    OnPropertyChanged(nameof(BankChargesTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> BankChargesElgItcAvailed
            {
                get
                {
                    return _bankChargesElgItcAvailed;
                }

                set
                {
                    if (Nullable.Equals(_bankChargesElgItcAvailed, value))
                    {
                        return;
                    }

                    _bankChargesElgItcAvailed = value;
                    OnPropertyChanged(nameof(BankChargesElgItcAvailed));
                }
            }


            [DefaultValue(0)]
            public Nullable<double> EntChargesValue
            {
                get
                {
                    return _entChargesValue;
                }

                set
                {
                    // Same early-return rule: assigning the value already held costs one
                    // comparison and reaches no listener.
                    if (Nullable.Equals(_entChargesValue, value))
                    {
                        return;
                    }

                    _entChargesValue = value;
                    OnPropertyChanged(nameof(EntChargesValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> EntChargesTotalItc
            {
                get
                {
                    return _entChargesTotalItc;
                }

                set
                {
                    if (Nullable.Equals(_entChargesTotalItc, value))
                    {
                        return;
                    }

                    _entChargesTotalItc = value;
                    OnPropertyChanged(nameof(EntChargesTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> EntChargesElgItcAvailed
            {
                get
                {
                    return _entChargesElgItcAvailed;
                }

                set
                {
                    if (Nullable.Equals(_entChargesElgItcAvailed, value))
                    {
                        return;
                    }

                    _entChargesElgItcAvailed = value;
                    OnPropertyChanged(nameof(EntChargesElgItcAvailed));
                }
            }


            [DefaultValue(0)]
            public Nullable<double> StationeryExpValue
            {
                get
                {
                    return _stationeryExpValue;
                }

                set
                {
                    if (Nullable.Equals(_stationeryExpValue, value))
                    {
                        return;
                    }

                    _stationeryExpValue = value;
                    // The raised name is the exact property name, so a listener filtering on
                    // PropertyName must match "StationeryExpValue" letter for letter.
                    OnPropertyChanged(nameof(StationeryExpValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> StationeryExpTotalItc
            {
                get
                {
                    return _stationeryExpTotalItc;
                }

                set
                {
                    if (Nullable.Equals(_stationeryExpTotalItc, value))
                    {
                        return;
                    }

                    _stationeryExpTotalItc = value;
                    OnPropertyChanged(nameof(StationeryExpTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> StationeryExpElgItcAvailed
            {
                get
                {
                    return _stationeryExpElgItcAvailed;
                }

                set
                {
                    if (Nullable.Equals(_stationeryExpElgItcAvailed, value))
                    {
                        return;
                    }

                    _stationeryExpElgItcAvailed = value;
                    OnPropertyChanged(nameof(StationeryExpElgItcAvailed));
                }
            }


            /// <summary>
            /// The raised name is spelled RepairMaintainance, exactly as the property is declared,
            /// so any binding or mapping that refers to these figures must use that spelling.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> RepairMaintainanceValue
            {
                get
                {
                    return _repairMaintainanceValue;
                }

                set
                {
                    if (Nullable.Equals(_repairMaintainanceValue, value))
                    {
                        return;
                    }

                    _repairMaintainanceValue = value;
                    OnPropertyChanged(nameof(RepairMaintainanceValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> RepairMaintainanceTotalItc
            {
                get
                {
                    return _repairMaintainanceTotalItc;
                }

                set
                {
                    if (Nullable.Equals(_repairMaintainanceTotalItc, value))
                    {
                        return;
                    }

                    _repairMaintainanceTotalItc = value;
                    OnPropertyChanged(nameof(RepairMaintainanceTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> RepairMaintainanceElgItcAvailed
            {
                get
                {
                    return _repairMaintainanceElgItcAvailed;
                }

                set
                {
                    if (Nullable.Equals(_repairMaintainanceElgItcAvailed, value))
                    {
                        return;
                    }

                    _repairMaintainanceElgItcAvailed = value;
                    OnPropertyChanged(nameof(RepairMaintainanceElgItcAvailed));
                }
            }



            [DefaultValue(0)]
            public Nullable<double> OthMiscExpValue
            {
                get
                {
                    return _othMiscExpValue;
                }

                set
                {
                    // Over a record's life the field can hold three kinds of state: null, a
                    // number, or NaN. The equality check treats each as equal only to itself, as
                    // traced in the earlier setters.
                    if (Nullable.Equals(_othMiscExpValue, value))
                    {
                        return;
                    }

                    _othMiscExpValue = value;
                    OnPropertyChanged(nameof(OthMiscExpValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> OthMiscExpTotalItc
            {
                get
                {
                    return _othMiscExpTotalItc;
                }

                set
                {
                    if (Nullable.Equals(_othMiscExpTotalItc, value))
                    {
                        return;
                    }

                    _othMiscExpTotalItc = value;
                    OnPropertyChanged(nameof(OthMiscExpTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> OthMiscExpElgItcAvailed
            {
                get
                {
                    return _othMiscExpElgItcAvailed;
                }

                set
                {
                    if (Nullable.Equals(_othMiscExpElgItcAvailed, value))
                    {
                        return;
                    }

                    _othMiscExpElgItcAvailed = value;
                    OnPropertyChanged(nameof(OthMiscExpElgItcAvailed));
                }
            }

            /// <summary>
            /// Capital goods figures are stored and notified one at a time like the expense rows;
            /// nothing here groups them or raises a combined change.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> CapitalGoodsValue
            {
                get
                {
                    return _capitalGoodsValue;
                }

                set
                {
                    if (Nullable.Equals(_capitalGoodsValue, value))
                    {
                        return;
                    }

                    _capitalGoodsValue = value;
                    OnPropertyChanged(nameof(CapitalGoodsValue));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> CapitalGoodsTotalItc
            {
                get
                {
                    return _capitalGoodsTotalItc;
                }

                set
                {
                    if (Nullable.Equals(_capitalGoodsTotalItc, value))
                    {
                        return;
                    }

                    _capitalGoodsTotalItc = value;
                    OnPropertyChanged(nameof(CapitalGoodsTotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> CapitalGoodsElgItcAvailed
            {
                get
                {
                    return _capitalGoodsElgItcAvailed;
                }

                set
                {
                    if (Nullable.Equals(_capitalGoodsElgItcAvailed, value))
                    {
                        return;
                    }

                    _capitalGoodsElgItcAvailed = value;
                    OnPropertyChanged(nameof(CapitalGoodsElgItcAvailed));
                }
            }



            /// <summary>
            /// AnyOthExp1 and AnyOthExp2 are two parallel slots with identical behaviour. Nothing
            /// in this record ties either slot to a particular kind of expense.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> AnyOthExp1Value
            {
                get
                {
                    return _anyOthExp1Value;
                }

                set
                {
                    if (Nullable.Equals(_anyOthExp1Value, value))
                    {
                        return;
                    }

                    _anyOthExp1Value = value;
                    OnPropertyChanged(nameof(AnyOthExp1Value));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> AnyOthExp1TotalItc
            {
                get
                {
                    return _anyOthExp1TotalItc;
                }

                set
                {
                    if (Nullable.Equals(_anyOthExp1TotalItc, value))
                    {
                        return;
                    }

                    _anyOthExp1TotalItc = value;
                    OnPropertyChanged(nameof(AnyOthExp1TotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> AnyOthExp1ElgItcAvailed
            {
                get
                {
                    return _anyOthExp1ElgItcAvailed;
                }

                set
                {
                    if (Nullable.Equals(_anyOthExp1ElgItcAvailed, value))
                    {
                        return;
                    }

                    _anyOthExp1ElgItcAvailed = value;
                    OnPropertyChanged(nameof(AnyOthExp1ElgItcAvailed));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> AnyOthExp2Value
            {
                get
                {
                    return _anyOthExp2Value;
                }

                set
                {
                    // An assignment made before any handler subscribes is stored silently. A
                    // listener attached afterwards must read the current values itself, because
                    // earlier changes are not replayed.
                    if (Nullable.Equals(_anyOthExp2Value, value))
                    {
                        return;
                    }

                    _anyOthExp2Value = value;
                    OnPropertyChanged(nameof(AnyOthExp2Value));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> AnyOthExp2TotalItc
            {
                get
                {
                    return _anyOthExp2TotalItc;
                }

                set
                {
                    if (Nullable.Equals(_anyOthExp2TotalItc, value))
                    {
                        return;
                    }

                    _anyOthExp2TotalItc = value;
                    OnPropertyChanged(nameof(AnyOthExp2TotalItc));
                }
            }

            [DefaultValue(0)]
            public Nullable<double> AnyOthExp2ElgItcAvailed
            {
                get
                {
                    return _anyOthExp2ElgItcAvailed;
                }

                set
                {
                    if (Nullable.Equals(_anyOthExp2ElgItcAvailed, value))
                    {
                        return;
                    }

                    _anyOthExp2ElgItcAvailed = value;
                    OnPropertyChanged(nameof(AnyOthExp2ElgItcAvailed));
                }
            }

            /// <summary>
            /// A plain stored value, not a sum; changing any category's eligible credit does not
            /// update this total or raise a change for it.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TotalAmtElgItcAvailed
            {
                get
                {
                    return _totalAmtElgItcAvailed;
                }

                set
                {
                    // Assigning the same total twice raises a single change. A listener that
                    // recomputes on this event therefore runs once per distinct value.
                    if (Nullable.Equals(_totalAmtElgItcAvailed, value))
                    {
                        return;
                    }

                    _totalAmtElgItcAvailed = value;
                    OnPropertyChanged(nameof(TotalAmtElgItcAvailed));
                }
            }

            /// <summary>
            /// Credit as declared in the annual return; UnReconciledItc below is stored as given
            /// and is never computed from this and TotalAmtElgItcAvailed inside this class.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> ItcClaimedInGstr9
            {
                get
                {
                    return _itcClaimedInGstr9;
                }

                set
                {
                    // Like every figure in this record, null here means nothing has been entered.
                    // A claimed amount of 0 is stored as a real number and compares different from
                    // null.
                    if (Nullable.Equals(_itcClaimedInGstr9, value))
                    {
                        return;
                    }

                    _itcClaimedInGstr9 = value;
                    OnPropertyChanged(nameof(ItcClaimedInGstr9));
                }
            }

            /// <summary>
            /// Kept in step with the other figures only by whoever sets it; for example with 1000
            /// eligible and 900 claimed the caller would have to assign 100 itself.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> UnReconciledItc
            {
                get
                {
                    return _unReconciledItc;
                }

                set
                {
                    // Setting this figure raises a change only for UnReconciledItc itself. It does
                    // not announce a change to ItcClaimedInGstr9 or TotalAmtElgItcAvailed.
                    if (Nullable.Equals(_unReconciledItc, value))
                    {
                        return;
                    }

                    _unReconciledItc = value;
                    OnPropertyChanged(nameof(UnReconciledItc));
                }
            }


            /// <summary>
            /// Getter Setter For ErrorMessage
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                // The static string.Equals compares ordinally and case-sensitively and handles
                // null on either side. For example, "E01" followed by "e01" raises a change, while
                // null followed by null does not.
                set
                {
                    if (string.Equals(_errorMessage, value))
                    {
                        return;
                    }

                    _errorMessage = value;
                    OnPropertyChanged(nameof(ErrorMessage));
                }
            }

            /// <summary>
            /// Getter Setter For  ErrorCode
            /// </summary>
            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    // Setting ErrorCode and ErrorMessage together raises two separate events, one
                    // per property, in the order the caller assigns them.
                    if (string.Equals(_errorCode, value))
                    {
                        return;
                    }

                    _errorCode = value;
                    OnPropertyChanged(nameof(ErrorCode));
                }
            }

            /// <summary>
            /// The event is stored in the backing field _propertyChanged rather than a field-like event, so
            /// every handler added here is read back through _propertyChanged when OnPropertyChanged raises it.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Adding the same handler twice makes it run twice per change, because delegate
                // combination keeps duplicates.
                add { _propertyChanged += value; }
                // Each removal takes off one copy, the most recently added one. Removing a handler
                // that was never added leaves the list as it was and throws nothing.
                remove { _propertyChanged -= value; }
            }

            /// <summary>
            /// Raises PropertyChanged for the named property; it does nothing when no handler is
            /// attached, and being virtual lets a derived record add its own reaction to each
            /// change.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local first means a handler removed on another thread
                // between the null check and the call cannot turn the call into a null
                // dereference.
                PropertyChangedEventHandler handler = _propertyChanged;
                // The check covers both a fresh record and one whose last handler was removed,
                // since removing the last handler leaves the field null.
                if (handler != null)
                {
                    // The sender is this record and the args carry only the name. Handlers receive
                    // no old value, so they must read the property to see the new one.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Maps to the named table; each row is one reason for an unreconciled difference and
        /// belongs to a statement through Gstr9CId.
        /// </summary>
        [Table("FormGstr9CTable15ReasonsForReconcile")]
        public class Table15ReasonsForReconcile : INotifyPropertyChanged
        {
            /// <summary>
            /// The two ints start at 0 and the strings at null. As in the Table 14 record, only the
            /// matching setters write these fields.
            /// </summary>
            private int objId;
            private int objGstr9CId;
            private string reasonNo;
            private string reasonsDescription;

            #region Properties
            /// <summary>
            /// Key makes this the primary key; a new row keeps 0 here until the database assigns a
            /// value, and that assignment also goes through the setter and raises a change.
            /// </summary>
            [Key]
            public int Id
            {
                get { return objId; }
                set
                {
                    // This is plain int equality, so assigning the current Id again raises
                    // nothing. Unlike the Table 14 figures, there is no null state here.
                    if (objId == value)
                    {
                        return;
                    }

                    objId = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// Required on a non-nullable int never fails validation, since the value is never
            /// null; an unset link stays 0 rather than being rejected.
            /// </summary>
            [Required]
            public int Gstr9CId
            {
                get { return objGstr9CId; }
                set
                {
                    // A row is moved to another statement by assigning a different Gstr9CId. The
                    // change is raised like any other, and nothing here checks that the target
                    // statement exists.
                    if (objGstr9CId == value)
                    {
                        return;
                    }

                    objGstr9CId = value;
                    OnPropertyChanged(nameof(Gstr9CId));
                }
            }

            /// <summary>
            /// Kept as text, so reason numbers compare and sort as strings, for example "10" before
            /// "2".
            /// </summary>
            public string ReasonNo
            {
                get { return reasonNo; }
                set
                {
                    // The comparison is ordinal, so "1", " 1" and "01" count as different reason
                    // numbers, and switching between them raises a change each time.
                    if (string.Equals(reasonNo, value))
                    {
                        return;
                    }

                    reasonNo = value;
                    OnPropertyChanged(nameof(ReasonNo));
                }
            }

            /// <summary>
            /// Free text with no length limit set here, so the column size comes from the mapping
            /// conventions.
            /// </summary>
            public string ReasonsDescription
            {
                get { return reasonsDescription; }
                set
                {
                    // Comparing first means that writing back the text the row already holds
                    // raises no change, so a listener is not told about an edit that altered
                    // nothing.
                    if (string.Equals(reasonsDescription, value))
                    {
                        return;
                    }

                    reasonsDescription = value;
                    OnPropertyChanged(nameof(ReasonsDescription));
                }
            }

            #endregion

            /// <summary>
            /// The field target keeps the compiler-generated delegate field out of serialization,
            /// so bound views subscribed to the event are not dragged along when the record is
            /// serialized.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Same pattern as the Table 14 record: the handler list is copied to a local before
            /// the null check so a concurrent unsubscribe cannot leave a null delegate to invoke.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    // Handlers are called in the order they subscribed, each receiving this row as
                    // sender.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        [Table("FormGstr9CTable16TaxPayableOnUnReconciledDifferenceInItc")]
        public partial class Table16TaxPayableOnUnReconciledDifferenceInItc : INotifyPropertyChanged
        {
            /// <summary>
            /// Key and link start at 0, the six amounts at null and the error strings at null; each
            /// is written only by its own setter.
            /// </summary>
            private int objId;
            private int objGstr9CId;
            private Nullable<double> cgstPayable;
            private Nullable<double> sgstPayable;
            private Nullable<double> igstPayable;
            private Nullable<double> cessPayable;
            private Nullable<double> interestPayable;
            private Nullable<double> penaltyPayable;
            private string errorMessage;
            private string errorCode;

            #region Properties
            /// <summary>
            /// Primary key of the payable row; the same rule as the reasons table applies, with 0
            /// until the database assigns an id.
            /// </summary>
            [Key]
            public int Id
            {
                get { return objId; }
                set
                {
                    // Assigning the Id the row already has returns early, so reloading a row with
                    // the same key raises no change for Id.
                    if (objId == value)
                    {
                        return;
                    }

                    objId = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// Links this row to its statement; because the type is a non-nullable int, Required
            /// never fails and a missing link shows up as 0.
            /// </summary>
            [Required]
            public int Gstr9CId
            {
                get { return objGstr9CId; }
                set
                {
                    // The link is compared as a plain int, so assigning 0 to an unset row does
                    // nothing, while any other value raises one change.
                    if (objGstr9CId == value)
                    {
                        return;
                    }

                    objGstr9CId = value;
                    OnPropertyChanged(nameof(Gstr9CId));
                }
            }


            /// <summary>
            /// Each payable amount is a nullable double, so "not entered" (null) stays distinct
            /// from a real zero, and amounts carry binary floating-point rounding rather than exact
            /// paise.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> CgstPayable
            {
                // The amount is returned without rounding. A display or a total built from these
                // amounts must handle null and choose its own rounding.
                get
                {
                    return cgstPayable;
                }

                set
                {
                    // The five amount setters below follow the same compare, store and notify
                    // order. An equal value, including null over null, leaves both the field and
                    // the listeners untouched.
                    if (Nullable.Equals(cgstPayable, value))
                    {
                        return;
                    }

                    cgstPayable = value;
                    OnPropertyChanged(nameof(CgstPayable));
                }
            }


            [DefaultValue(0)]
            public Nullable<double> SgstPayable
            {
                get
                {
                    return sgstPayable;
                }

                set
                {
                    // Each tax head is independent: setting SgstPayable never changes CgstPayable
                    // or any other head.
                    if (Nullable.Equals(sgstPayable, value))
                    {
                        return;
                    }

                    sgstPayable = value;
                    OnPropertyChanged(nameof(SgstPayable));
                }
            }


            [DefaultValue(0)]
            public Nullable<double> IgstPayable
            {
                get
                {
                    return igstPayable;
                }

                set
                {
                    // Worked trace: setting 1500.5 raises one change. Setting 1500.50 afterwards
                    // gives the same double, so the setter returns here with no event.
                    if (Nullable.Equals(igstPayable, value))
                    {
                        return;
                    }

                    igstPayable = value;
                    OnPropertyChanged(nameof(IgstPayable));
                }
            }


            [DefaultValue(0)]
            public Nullable<double> CessPayable
            {
                get
                {
                    return cessPayable;
                }

                set
                {
                    // The comparison is exact, so an amount recalculated to 12.000000000000002
                    // after being stored as 12 counts as a change and is announced.
                    if (Nullable.Equals(cessPayable, value))
                    {
                        return;
                    }

                    cessPayable = value;
                    OnPropertyChanged(nameof(CessPayable));
                }
            }


            /// <summary>
            /// Stored as entered; nothing here works it out from the tax amounts above, so it
            /// changes only when it is assigned directly.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> InterestPayable
            {
                get
                {
                    return interestPayable;
                }

                set
                {
                    // Assigning null clears the figure and raises a change when it held a number.
                    // Listeners then read null, not 0.
                    if (Nullable.Equals(interestPayable, value))
                    {
                        return;
                    }

                    interestPayable = value;
                    OnPropertyChanged(nameof(InterestPayable));
                }
            }


            /// <summary>
            /// Stored as entered, like interest, and never updated when the tax heads change.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> PenaltyPayable
            {
                get
                {
                    return penaltyPayable;
                }

                set
                {
                    // A handler reacting to this change sees the new penalty already stored,
                    // because the field is written before OnPropertyChanged is called.
                    if (Nullable.Equals(penaltyPayable, value))
                    {
                        return;
                    }

                    penaltyPayable = value;
                    OnPropertyChanged(nameof(PenaltyPayable));
                }
            }

            /// <summary>
            /// Getter Setter For ErrorMessage
            /// </summary>
            public string ErrorMessage
            {
                get { return errorMessage; }
                // No equality short-circuit is skipped here: an unchanged string returns early, so
                // bound views refresh only on a real change.
                set
                {
                    if (string.Equals(errorMessage, value))
                    {
                        return;
                    }

                    errorMessage = value;
                    OnPropertyChanged(nameof(ErrorMessage));
                }
            }

            /// <summary>
            /// Getter Setter For  ErrorCode
            /// </summary>
            public string ErrorCode
            {
                get { return errorCode; }
                set
                {
                    // These ErrorCode and ErrorMessage fields belong to this payable row alone; an
                    // error set on the Table 14 record does not appear through them.
                    if (string.Equals(errorCode, value))
                    {
                        return;
                    }

                    errorCode = value;
                    // Raising the change after the code is stored lets a listener that reads
                    // ErrorCode and ErrorMessage together see the new code, along with whatever
                    // message was last set.
                    OnPropertyChanged(nameof(ErrorCode));
                }
            }

            #endregion

        }
        #endregion
    }
    #endregion
}
