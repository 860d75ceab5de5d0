/*
 * Defines two change-notifying data holders nested in GSTR3B. ITCCashBalanceDetails carries cash
 * amounts for IGST, CGST, SGST and cess, split into tax, interest, penality, fee and other, plus
 * total cash, ITC and provisional ITC balances for each head. EstimateTaxCalculation is mapped to
 * the FormGstr3bEstimateTaxCalculation table and holds one filing period's opening, available and
 * payable amounts. Each setter works the same way: it compares the new value with the stored one
 * and returns early when they are equal. Otherwise it stores the value and raises a notification
 * named after the property, so bound listeners see the new value.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace EvviTo.Core
{

    public partial class GSTR3B : INotifyPropertyChanged
    {
        public partial class ITCCashBalanceDetails : INotifyPropertyChanged
        {
            /// <summary>
            /// Cash amounts are kept for each tax head and each kind of charge. Every field is
            /// nullable, so null means no value has been set, and that is a different state from a
            /// stored 0.
            /// </summary>
            private double? _cash_IgstTax;
            private double? _cash_IgstInterest;
            private double? _cash_IgstPenality;
            private double? _cash_IgstFee;
            private double? _cash_IgstOther;
            private double? _cash_CgstTax;
            private double? _cash_CgstInterest;
            private double? _cash_CgstPenality;
            private double? _cash_CgstFee;
            /// <summary>
            /// Holds the PropertyChanged subscribers. NonSerialized keeps serializers that honour
            /// the attribute from writing out the listener list together with the amounts.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            private double? _cash_CgstOther;
            private double? _cash_SgstTax;
            private double? _cash_SgstInterest;
            private double? _cash_SgstPenality;
            private double? _cash_SgstFee;
            private double? _cash_SgstOther;
            private double? _cash_CessTax;
            private double? _cash_CessInterest;
            private double? _cash_CessPenality;
            private double? _cash_CessFee;
            private double? _cash_CessOther;
            /// <summary>
            /// ITC balances per head. The CGST ITC balance is kept in ver, which the
            /// Itc_CgstBalance property reads and writes.
            /// </summary>
            private double? _itc_IgstBalance;
            private double? ver;
            private double? _itc_SgstBalance;
            private double? _itc_CessBalance;
            private double? _itc_ProvisionalIgstBalance;
            private double? _itc_ProvisionalCgstBalance;
            private double? _itc_ProvisionalSgstBalance;
            private double? _itc_ProvisionalCessBalance;
            /// <summary>
            /// Total cash balance per head. Each is exposed through one of the four
            /// Cash_*TotalBalance properties below.
            /// </summary>
            private double? _cash_IgstTotalBalance;
            private double? _cash_CgstTotalBalance;
            private double? _cash_SgstTotalBalance;
            private double? _cash_CessTotalBalance;
            /// <summary>
            /// The explicit add and remove accessors route every subscription into
            /// _propertyChanged. That makes the NonSerialized field above the only store of
            /// listeners for this class.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }

            /// <summary>
            /// Raises PropertyChanged with the given name and does nothing when no handler is
            /// subscribed. Each setter calls it only after the new value is stored, so a handler
            /// that reads the property back sees the updated value. Because the method is virtual,
            /// a derived class can override it to run extra work on every change.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (_propertyChanged != null)
                    _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            /// <summary>
            /// Like every setter in this class, the equality test uses lifted double? comparison.
            /// Null equals null, and null never equals a number, so a change from 0 to null raises
            /// an event. NaN never equals NaN, so assigning NaN again raises the event each time.
            /// </summary>
            public double? Cash_IgstTotalBalance
            {
                get { return this._cash_IgstTotalBalance; }
                set
                {
                    // Returning early on an unchanged value keeps bindings from getting redundant
                    // events. For example, setting 150.0 twice in a row raises one notification,
                    // not two.
                    if (_cash_IgstTotalBalance == value)
                        return;
                    this._cash_IgstTotalBalance = value;
                    // The string must match the property name exactly, because listeners such as
                    // data bindings match on it. If the property is renamed and this literal is
                    // not, updates to it stop reaching listeners.
                    OnPropertyChanged("Cash_IgstTotalBalance");
                }
            }

            /// <summary>
            /// Total cash balance for CGST. It follows the same compare, store and notify steps as
            /// the IGST total above.
            /// </summary>
            public double? Cash_CgstTotalBalance
            {
                get { return this._cash_CgstTotalBalance; }
                set
                {
                    if (_cash_CgstTotalBalance == value)
                        return;
                    this._cash_CgstTotalBalance = value;
                    OnPropertyChanged("Cash_CgstTotalBalance");
                }
            }

            /// <summary>
            /// Total cash balance for SGST. An assignment of the same value, including null to
            /// null, raises no event.
            /// </summary>
            public double? Cash_SgstTotalBalance
            {
                get { return this._cash_SgstTotalBalance; }
                set
                {
                    if (_cash_SgstTotalBalance == value)
                        return;
                    this._cash_SgstTotalBalance = value;
                    OnPropertyChanged("Cash_SgstTotalBalance");
                }
            }

            /// <summary>
            /// Total cash balance for cess, the last of the four per-head totals.
            /// </summary>
            public double? Cash_CessTotalBalance
            {
                get { return this._cash_CessTotalBalance; }
                set
                {
                    if (_cash_CessTotalBalance == value)
                        return;
                    this._cash_CessTotalBalance = value;
                    OnPropertyChanged("Cash_CessTotalBalance");
                }
            }

            /// <summary>
            /// Cash_IgstTax through Cash_CessOther expose twenty fields: five kinds of charge for
            /// each of four heads. All of them use the same setter pattern.
            /// </summary>
            public double? Cash_IgstTax
            {
                get { return this._cash_IgstTax; }
                set
                {
                    if (_cash_IgstTax == value)
                        return;
                    this._cash_IgstTax = value;
                    OnPropertyChanged("Cash_IgstTax");
                }
            }

            /// <summary>
            /// IGST interest paid or held in cash. The notification name is Cash_IgstInterest.
            /// </summary>
            public double? Cash_IgstInterest
            {
                get { return this._cash_IgstInterest; }
                set
                {
                    if (_cash_IgstInterest == value)
                        return;
                    this._cash_IgstInterest = value;
                    OnPropertyChanged("Cash_IgstInterest");
                }
            }

            /// <summary>
            /// The spelling Penality is also part of the notification name, so bindings must use
            /// Cash_IgstPenality exactly as written.
            /// </summary>
            public double? Cash_IgstPenality
            {
                get { return this._cash_IgstPenality; }
                set
                {
                    if (_cash_IgstPenality == value)
                        return;
                    this._cash_IgstPenality = value;
                    OnPropertyChanged("Cash_IgstPenality");
                }
            }

            public double? Cash_IgstFee
            {
                get { return this._cash_IgstFee; }
                set
                {
                    if (_cash_IgstFee == value)
                        return;
                    this._cash_IgstFee = value;
                    OnPropertyChanged("Cash_IgstFee");
                }
            }

            public double? Cash_IgstOther
            {
                get { return this._cash_IgstOther; }
                set
                {
                    if (_cash_IgstOther == value)
                        return;
                    this._cash_IgstOther = value;
                    OnPropertyChanged("Cash_IgstOther");
                }
            }

            /// <summary>
            /// The CGST group starts here with the same five kinds as IGST, in the same order.
            /// </summary>
            public double? Cash_CgstTax
            {
                get { return this._cash_CgstTax; }
                set
                {
                    if (_cash_CgstTax == value)
                        return;
                    this._cash_CgstTax = value;
                    OnPropertyChanged("Cash_CgstTax");
                }
            }

            public double? Cash_CgstInterest
            {
                get { return this._cash_CgstInterest; }
                set
                {
                    if (_cash_CgstInterest == value)
                        return;
                    this._cash_CgstInterest = value;
                    OnPropertyChanged("Cash_CgstInterest");
                }
            }

            public double? Cash_CgstPenality
            {
                get { return this._cash_CgstPenality; }
                set
                {
                    if (_cash_CgstPenality == value)
                        return;
                    this._cash_CgstPenality = value;
                    OnPropertyChanged("Cash_CgstPenality");
                }
            }

            public double? Cash_CgstFee
            {
                get { return this._cash_CgstFee; }
                set
                {
                    if (_cash_CgstFee == value)
                        return;
                    this._cash_CgstFee = value;
                    OnPropertyChanged("Cash_CgstFee");
                }
            }

            public double? Cash_CgstOther
            {
                get { return this._cash_CgstOther; }
                set
                {
                    if (_cash_CgstOther == value)
                        return;
                    this._cash_CgstOther = value;
                    OnPropertyChanged("Cash_CgstOther");
                }
            }

            /// <summary>
            /// The SGST group mirrors the IGST and CGST groups property for property.
            /// </summary>
            public double? Cash_SgstTax
            {
                get { return this._cash_SgstTax; }
                set
                {
                    if (_cash_SgstTax == value)
                        return;
                    this._cash_SgstTax = value;
                    OnPropertyChanged("Cash_SgstTax");
                }
            }

            public double? Cash_SgstInterest
            {
                get { return this._cash_SgstInterest; }
                set
                {
                    if (_cash_SgstInterest == value)
                        return;
                    this._cash_SgstInterest = value;
                    OnPropertyChanged("Cash_SgstInterest");
                }
            }

            public double? Cash_SgstPenality
            {
                get { return this._cash_SgstPenality; }
                set
                {
                    if (_cash_SgstPenality == value)
                        return;
                    this._cash_SgstPenality = value;
                    OnPropertyChanged("Cash_SgstPenality");
                }
            }

            public double? Cash_SgstFee
            {
                get { return this._cash_SgstFee; }
                set
                {
                    if (_cash_SgstFee == value)
                        return;
                    this._cash_SgstFee = value;
                    OnPropertyChanged("Cash_SgstFee");
                }
            }

            public double? Cash_SgstOther
            {
                get { return this._cash_SgstOther; }
                set
                {
                    if (_cash_SgstOther == value)
                        return;
                    this._cash_SgstOther = value;
                    OnPropertyChanged("Cash_SgstOther");
                }
            }

            /// <summary>
            /// The cess group completes the twenty cash properties.
            /// </summary>
            public double? Cash_CessTax
            {
                get { return this._cash_CessTax; }
                set
                {
                    if (_cash_CessTax == value)
                        return;
                    this._cash_CessTax = value;
                    OnPropertyChanged("Cash_CessTax");
                }
            }

            public double? Cash_CessInterest
            {
                get { return this._cash_CessInterest; }
                set
                {
                    if (_cash_CessInterest == value)
                        return;
                    this._cash_CessInterest = value;
                    OnPropertyChanged("Cash_CessInterest");
                }
            }

            public double? Cash_CessPenality
            {
                get { return this._cash_CessPenality; }
                set
                {
                    if (_cash_CessPenality == value)
                        return;
                    this._cash_CessPenality = value;
                    OnPropertyChanged("Cash_CessPenality");
                }
            }

            public double? Cash_CessFee
            {
                get { return this._cash_CessFee; }
                set
                {
                    if (_cash_CessFee == value)
                        return;
                    this._cash_CessFee = value;
                    OnPropertyChanged("Cash_CessFee");
                }
            }

            public double? Cash_CessOther
            {
                get { return this._cash_CessOther; }
                set
                {
                    if (_cash_CessOther == value)
                        return;
                    this._cash_CessOther = value;
                    OnPropertyChanged("Cash_CessOther");
                }
            }

            /// <summary>
            /// ITC balances per head. Unlike the cash fields, they are not split into interest, fee
            /// or other.
            /// </summary>
            public double? Itc_IgstBalance
            {
                get { return this._itc_IgstBalance; }
                set
                {
                    if (_itc_IgstBalance == value)
                        return;
                    this._itc_IgstBalance = value;
                    OnPropertyChanged("Itc_IgstBalance");
                }
            }

            /// <summary>
            /// The event name is Itc_CgstBalance, not ver. Listeners subscribe by the property
            /// name, while the stored value lives in ver.
            /// </summary>
            public double? Itc_CgstBalance
            {
                get { return this.ver; }
                set
                {
                    if (ver == value)
                        return;
                    this.ver = value;
                    OnPropertyChanged("Itc_CgstBalance");
                }
            }

            public double? Itc_SgstBalance
            {
                get { return this._itc_SgstBalance; }
                set
                {
                    if (_itc_SgstBalance == value)
                        return;
                    this._itc_SgstBalance = value;
                    OnPropertyChanged("Itc_SgstBalance");
                }
            }

            public double? Itc_CessBalance
            {
                get { return this._itc_CessBalance; }
                set
                {
                    if (_itc_CessBalance == value)
                        return;
                    this._itc_CessBalance = value;
                    OnPropertyChanged("Itc_CessBalance");
                }
            }

            /// <summary>
            /// Provisional ITC balances, one per head. They are kept apart from the Itc_*Balance
            /// values and notified under their own names.
            /// </summary>
            public double? Itc_ProvisionalIgstBalance
            {
                get { return this._itc_ProvisionalIgstBalance; }
                set
                {
                    if (_itc_ProvisionalIgstBalance == value)
                        return;
                    this._itc_ProvisionalIgstBalance = value;
                    OnPropertyChanged("Itc_ProvisionalIgstBalance");
                }
            }


            /// <summary>
            /// Provisional CGST balance. Setting it leaves Itc_CgstBalance and ver unchanged.
            /// </summary>
            public double? Itc_ProvisionalCgstBalance
            {
                get { return this._itc_ProvisionalCgstBalance; }
                set
                {
                    if (_itc_ProvisionalCgstBalance == value)
                        return;
                    this._itc_ProvisionalCgstBalance = value;
                    OnPropertyChanged("Itc_ProvisionalCgstBalance");
                }
            }


            /// <summary>
            /// Provisional SGST balance, with the same compare, store and notify setter.
            /// </summary>
            public double? Itc_ProvisionalSgstBalance
            {
                get { return this._itc_ProvisionalSgstBalance; }
                set
                {
                    if (_itc_ProvisionalSgstBalance == value)
                        return;
                    this._itc_ProvisionalSgstBalance = value;
                    OnPropertyChanged("Itc_ProvisionalSgstBalance");
                }
            }


            /// <summary>
            /// Last of the provisional balances. Setting it to the same value, including null to
            /// null, raises nothing.
            /// </summary>
            public double? Itc_ProvisionalCessBalance
            {
                get { return this._itc_ProvisionalCessBalance; }
                set
                {
                    if (_itc_ProvisionalCessBalance == value)
                        return;
                    this._itc_ProvisionalCessBalance = value;
                    OnPropertyChanged("Itc_ProvisionalCessBalance");
                }
            }
        }

        [Table("FormGstr3bEstimateTaxCalculation")]
        public partial class EstimateTaxCalculation : INotifyPropertyChanged
        {
            /// <summary>
            /// Id is the table key and Gstr3BId is a required link to a GSTR3B record. Both are
            /// plain int, so an unset value reads as 0, not null.
            /// </summary>
            private int _id, _gstr3BId;
            /// <summary>
            /// The filing period is a free-form string. Its setter compares values ordinally.
            /// </summary>
            private string _filingPeriod;
            /// <summary>
            /// Opening cash and opening ITC balances per head. These are exposed in the Opening
            /// Balance values region.
            /// </summary>
            private double? _cashIGSTBalance, _cashCGSTBalance, _cashSGSTBalance, _cashCessBalance, _openingITCIGSTBalance, _openingITCCGSTBalance, _openingITCSGSTBalance, _openingITCCessBalance;
            /// <summary>
            /// Available ITC and ITC balances per head. These are exposed in the Total Values
            /// region.
            /// </summary>
            private double? _availITCIGSTBalance, _availITCCGSTBalance, _availITCSGSTBalance, _availITCCessBalance, _iTCIGSTBalance, _iTCCGSTBalance, _iTCSGSTBalance, _iTCCessBalance;
            /// <summary>
            /// Fields named for each head's payable amount and the ITC heads set against it. The
            /// IGST payable and its two paid-through-ITC fields have properties below.
            /// </summary>
            private double? _iGSTPayable, _iGSTPaidThroughItcIGST, _iGSTPaidThroughItcCGST, _cGSTPayable, _cGSTPaidThroughItcCGST, _cGSTPaidThroughItcIGST;
            private double? _sGSTPayable, _sGSTPaidThroughItcSGST, _sGSTPaidThroughItcIGST, _cESSPayable, _cESSPaidThroughItcCESS;
            /// <summary>
            /// Interest and late fee per head. The next lines add the tax, interest and late fee
            /// paid in cash, and the pending payable per head.
            /// </summary>
            private double? _iGSTInterest, _cGSTInterest, _sGSTInterest, _cESSInterest, _iGSTLateFee, _cGSTLateFee, _sGSTLateFee, _cESSLateFee;
            private double? _iGSTTaxPaidInCash, _cGSTTaxPaidInCash, _sGSTTaxPaidInCash, _cESSTaxPaidInCash, _iGSTInterestPaidInCash, _cGSTInterestPaidInCash, _sGSTInterestPaidInCash, _cESSInterestPaidInCash;
            private double? _iGSTLateFeePaidInCash, _cGSTLateFeePaidInCash, _sGSTLateFeePaidInCash, _cESSLateFeePaidInCash, _iGSTPendingPayable, _cGSTPendingPayable, _sGSTPendingPayable, _cESSPendingPayable;
            /// <summary>
            /// Closing cash and ITC balances per head, then cash required per head and two IGST
            /// totals paid using ITC.
            /// </summary>
            private double? _closingCashIGSTBalance, _closingCashCGSTBalance, _closingCashSGSTBalance, _closingCashCessBalance, _closingITCIGSTBalance, _closingITCCGSTBalance, _closingITCSGSTBalance, _closingITCCessBalance;
            private double? _iGSTCashRequired, _cGSTCashRequired, _sGSTCashRequired, _cESSCashRequired, _totIGSTPaidUsingItcIGCST, _totIGSTPaidUsingItcCGST;
            /// <summary>
            /// These totals and cash-paid amounts are plain double, not nullable. They start at 0
            /// and cannot hold null, unlike the fields above.
            /// </summary>
            private double _totCGSTPayable, _totCGSTPaidByItc, _totCgstPendingPayable, _totSGSTPayable, _totSGSTPaidByItc, _totSgstPendingPayable;
            private double _totCESSPayable, _totCESSPaidByItc, _cashIGSTPaid, _cashCGSTPaid, _cashSGSTPaid, _cashCESSPaid;

            /// <summary>
            /// Holds PropertyChanged subscribers. NonSerialized keeps them out of serialized
            /// output.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            /// <summary>
            /// Key marks Id as the primary key of the table named in the Table attribute.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id == value)
                        return;
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required marks Gstr3BId for validation and schema mapping. As a non-nullable int it
            /// always has a value, which is 0 when never assigned.
            /// </summary>
            [Required]
            public int Gstr3BId
            {
                get { return _gstr3BId; }
                set
                {
                    if (_gstr3BId == value)
                        return;
                    _gstr3BId = value;
                    OnPropertyChanged("Gstr3BId");
                }
            }

            public string FilingPeriod
            {
                get { return _filingPeriod; }
                set
                {
                    // The comparison is ordinal, so case counts and culture is ignored. Changing
                    // "ab" to "Ab" raises FilingPeriod, and null to null does not.
                    if (string.Equals(_filingPeriod, value, StringComparison.Ordinal)) return;
                    _filingPeriod = value;
                    OnPropertyChanged("FilingPeriod");
                }
            }

            #region "Opening Balance values"

            /// <summary>
            /// The four Cash*Balance properties hold opening cash per head. Null here means no
            /// value was set, which is different from a zero balance.
            /// </summary>
            public double? CashIGSTBalance
            {
                get { return _cashIGSTBalance; }
                set
                {
                    if (_cashIGSTBalance == value)
                        return;
                    _cashIGSTBalance = value;
                    OnPropertyChanged("CashIGSTBalance");
                }
            }

            public double? CashCGSTBalance
            {
                get { return _cashCGSTBalance; }
                set
                {
                    if (_cashCGSTBalance == value)
                        return;
                    _cashCGSTBalance = value;
                    OnPropertyChanged("CashCGSTBalance");
                }
            }

            public double? CashSGSTBalance
            {
                get { return _cashSGSTBalance; }
                set
                {
                    if (_cashSGSTBalance == value)
                        return;
                    _cashSGSTBalance = value;
                    OnPropertyChanged("CashSGSTBalance");
                }
            }

            public double? CashCessBalance
            {
                get { return _cashCessBalance; }
                set
                {
                    if (_cashCessBalance == value)
                        return;
                    _cashCessBalance = value;
                    OnPropertyChanged("CashCessBalance");
                }
            }

            /// <summary>
            /// Opening ITC balances per head. They are separate from the cash balances above and
            /// from the AvailITC* and ITC* figures in Total Values.
            /// </summary>
            public double? OpeningITCIGSTBalance
            {
                get { return _openingITCIGSTBalance; }
                set
                {
                    if (_openingITCIGSTBalance == value)
                        return;
                    _openingITCIGSTBalance = value;
                    OnPropertyChanged("OpeningITCIGSTBalance");
                }
            }

            public double? OpeningITCCGSTBalance
            {
                get { return _openingITCCGSTBalance; }
                set
                {
                    if (_openingITCCGSTBalance == value)
                        return;
                    _openingITCCGSTBalance = value;
                    OnPropertyChanged("OpeningITCCGSTBalance");
                }
            }

            public double? OpeningITCSGSTBalance
            {
                get { return _openingITCSGSTBalance; }
                set
                {
                    if (_openingITCSGSTBalance == value)
                        return;
                    _openingITCSGSTBalance = value;
                    OnPropertyChanged("OpeningITCSGSTBalance");
                }
            }

            public double? OpeningITCCessBalance
            {
                get { return _openingITCCessBalance; }
                set
                {
                    if (_openingITCCessBalance == value)
                        return;
                    _openingITCCessBalance = value;
                    OnPropertyChanged("OpeningITCCessBalance");
                }
            }
            #endregion

            #region "Total Values"
            /// <summary>
            /// AvailITC* and ITC* are two separate per-head ITC figures. Setting one never changes
            /// or notifies the other.
            /// </summary>
            public double? AvailITCIGSTBalance
            {
                get { return _availITCIGSTBalance; }
                set
                {
                    if (_availITCIGSTBalance == value)
                        return;
                    _availITCIGSTBalance = value;
                    OnPropertyChanged("AvailITCIGSTBalance");
                }
            }

            public double? AvailITCCGSTBalance
            {
                get { return _availITCCGSTBalance; }
                set
                {
                    if (_availITCCGSTBalance == value)
                        return;
                    _availITCCGSTBalance = value;
                    OnPropertyChanged("AvailITCCGSTBalance");
                }
            }

            public double? AvailITCSGSTBalance
            {
                get { return _availITCSGSTBalance; }
                set
                {
                    if (_availITCSGSTBalance == value)
                        return;
                    _availITCSGSTBalance = value;
                    OnPropertyChanged("AvailITCSGSTBalance");
                }
            }

            public double? AvailITCCessBalance
            {
                get { return _availITCCessBalance; }
                set
                {
                    if (_availITCCessBalance == value)
                        return;
                    _availITCCessBalance = value;
                    OnPropertyChanged("AvailITCCessBalance");
                }
            }

            /// <summary>
            /// ITC balance for IGST. Its notification name is ITCIGSTBalance, with the
            /// capitalisation of the property.
            /// </summary>
            public double? ITCIGSTBalance
            {
                get { return _iTCIGSTBalance; }
                set
                {
                    if (_iTCIGSTBalance == value)
                        return;
                    _iTCIGSTBalance = value;
                    OnPropertyChanged("ITCIGSTBalance");
                }
            }

            public double? ITCCGSTBalance
            {
                get { return _iTCCGSTBalance; }
                set
                {
                    if (_iTCCGSTBalance == value)
                        return;
                    _iTCCGSTBalance = value;
                    OnPropertyChanged("ITCCGSTBalance");
                }
            }

            public double? ITCSGSTBalance
            {
                get { return _iTCSGSTBalance; }
                set
                {
                    if (_iTCSGSTBalance == value)
                        return;
                    _iTCSGSTBalance = value;
                    OnPropertyChanged("ITCSGSTBalance");
                }
            }

            public double? ITCCessBalance
            {
                get { return _iTCCessBalance; }
                set
                {
                    if (_iTCCessBalance == value)
                        return;
                    _iTCCessBalance = value;
                    OnPropertyChanged("ITCCessBalance");
                }
            }

            /// <summary>
            /// IGSTPayable and the two IGSTPaidThroughItc* properties are each stored on their own,
            /// with no cross-check between them. Keeping the paid parts in line with the payable is
            /// left to the caller, which must set all three.
            /// </summary>
            public double? IGSTPayable
            {
                get { return _iGSTPayable; }
                set
                {
                    if (_iGSTPayable == value)
                        return;
                    _iGSTPayable = value;
                    OnPropertyChanged("IGSTPayable");
                }
            }

            /// <summary>
            /// IGST met from IGST ITC. It follows the same compare, store and notify setter.
            /// </summary>
            public double? IGSTPaidThroughItcIGST
            {
                get { return _iGSTPaidThroughItcIGST; }
                set
                {
                    if (_iGSTPaidThroughItcIGST == value)
                        return;
                    _iGSTPaidThroughItcIGST = value;
                    OnPropertyChanged("IGSTPaidThroughItcIGST");
                }
            }

            /// <summary>
            /// A change from 0 to null, or back, raises IGSTPaidThroughItcCGST. Lifted comparison
            /// treats null as unequal to any number.
            /// </summary>
            public double? IGSTPaidThroughItcCGST
            {
                get { return _iGSTPaidThroughItcCGST; }
                set
                {
                    if (_iGSTPaidThroughItcCGST == value)
                        return;
                    _iGSTPaidThroughItcCGST = value;
                    OnPropertyChanged("IGSTPaidThroughItcCGST");
                }
            }
            #endregion
        }
    }
}
