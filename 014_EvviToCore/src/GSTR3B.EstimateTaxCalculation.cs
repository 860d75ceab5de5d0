/*
 * Holds one row of an estimated GSTR-3B tax computation. For IGST, CGST, SGST and cess it keeps
 * the amount payable, the parts settled from credit heads or in cash, interest, fees and balances,
 * plus a separate reverse-charge set and stored totals. Mapped amounts are nullable doubles tied
 * to Entity Framework columns. The NotMapped set-off, post-set-off and utilised totals are plain
 * doubles kept only in memory. Every setter compares the new value with the stored one and returns
 * if they are equal; otherwise it stores the value and calls OnPropertyChanged with the property's
 * name, which raises PropertyChanged through the private handler field. No property computes or
 * checks another, so whatever fills the object must keep the figures consistent.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace EvviTo.Core
{
    public partial class GSTR3B : INotifyPropertyChanged
    {
        public partial class EstimateTaxCalculation : INotifyPropertyChanged
        {
            /// <summary>
            /// Each backing field here is read and written by one property below. The nullable
            /// fields back mapped columns and start as null.
            /// </summary>
            private double? _cGSTPaidCash;
            private double? _cGSTInterestPaidCash;
            private double? _cGSTFeesPaidCash;
            private double? _cGSTBalancePayable;
            /// <summary>
            /// vgh backs SGSTPaidThroughItcIGST and vgi backs SGSTPaidThroughItcSGST. The event
            /// name comes from the string literal in each setter, not from the field, so listeners
            /// never see these field names.
            /// </summary>
            private double? vgh;
            private double? vgi;
            private double? _sGSTPaidCash;
            private double? _sGSTInterestPaidCash;
            private double? _sGSTFeesPaidCash;
            private double? _iGSTPaidThroughItcSGST;
            private double? _sGSTBalancePayable;
            private double? _cessPayable;
            private double? _cessPaidThroughItcCess;
            private double? _cessPaidCash;
            private double? _cessInterestPaidCash;
            private double? _cessBalancePayable;
            private double? _iTCIGSTRemBalance;
            private double? _iTCCGSTRemBalance;
            private double? _iTCSGSTRemBalance;
            private double? _iTCCessRemBalance;
            private double? _cashRemBalance;
            private double? _revIGSTPayable;
            private double? _revIGSTPaidInCash;
            private double? _revCGSTPayable;
            private double? _revCGSTPaidInCash;
            private double? _iGSTPaidCash;
            private double? _revSGSTPayable;
            private double? _revSGSTPaidInCash;
            private double? _revCessPayable;
            private double? _revCessPaidInCash;
            private double? _revIGSTBalTaxPayable;
            private double? _revCGSTBalTaxPayable;
            private double? _revSGSTBalTaxPayable;
            private double? _revCessBalTaxPayable;
            private double? _totalIGST;
            private double? _iGSTInterestPaidCash;
            private double? _totalCGST;
            private double? _totalSGST;
            private double? _totalCess;
            private double? _grossTotal;
            private double? _totalLiability;
            /// <summary>
            /// These non-nullable fields back the NotMapped totals. A new instance holds 0 in each,
            /// and the getters return 0 until a setter changes it.
            /// </summary>
            private double _totalItcIgstSetOff;
            private double _totalItcCgstSetOff;
            private double _totalItcSgstSetOff;
            private double _totalItcCessSetOff;
            private double? _iGSTBalancePayable;
            private double _totalItcIgstBalanceAfterSetOff;
            private double _totalItcCgstBalanceAfterSetOff;
            private double _totalItcSgstBalanceAfterSetOff;
            private double _totalItcCessBalanceAfterSetOff;
            private double _totalItcIgstUtilizedInReturn;
            private double _totalItcCgstUtilizedInReturn;
            private double _totalItcSgstUtilizedInReturn;
            /// <summary>
            /// via backs TotalItcCessUtilizedInReturn and, like the other NotMapped fields, starts
            /// at 0.
            /// </summary>
            private double via;
            /// <summary>
            /// Holds the combined delegate that the add and remove accessors of PropertyChanged
            /// update. NonSerialized keeps it out of formatter-based serialization, so a
            /// deserialized copy starts with a null list and no subscribers.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChangedHandlers;
            /// <summary>
            /// vfz, vga and vgb back CGSTPayable, CGSTPaidThroughItcIGST and
            /// CGSTPaidThroughItcCGST, in that order.
            /// </summary>
            private double? vfz;
            private double? vga;
            private double? vgb;
            /// <summary>
            /// Every mapped amount below is a nullable double. Null means no value was entered,
            /// which is different from 0. A column left null stays null in the database instead of
            /// being stored as zero.
            /// </summary>
            public double? IGSTPaidThroughItcSGST
            {
                get { return _iGSTPaidThroughItcSGST; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and null versus 0 as different.
                    // Clearing a field or setting it to 0 therefore still raises a change event,
                    // while writing the same value again does not. Doubles are compared exactly,
                    // so 0.1 + 0.2 does not match 0.3 and would raise an event.
                    if (Nullable.Equals(_iGSTPaidThroughItcSGST, value)) return;
                    _iGSTPaidThroughItcSGST = value;
                    // Every setter raises the event only after the field is stored. Handlers that
                    // read the property back will see the new value.
                    OnPropertyChanged("IGSTPaidThroughItcSGST");
                }
            }
            /// <summary>
            /// Nullable.Equals compares the two doubles with Equals, under which NaN equals NaN.
            /// Writing NaN twice therefore raises one event here, unlike the NotMapped setters
            /// further down, which compare with ==.
            /// </summary>
            public double? IGSTPaidCash
            {
                get { return _iGSTPaidCash; }
                set
                {
                    if (Nullable.Equals(_iGSTPaidCash, value)) return;
                    _iGSTPaidCash = value;
                    OnPropertyChanged("IGSTPaidCash");
                }
            }
            /// <summary>
            /// If a handler throws, the exception leaves the setter after the field has already
            /// been stored, so the new value stays in place.
            /// </summary>
            public double? IGSTInterestPaidCash
            {
                get { return _iGSTInterestPaidCash; }
                set
                {
                    if (Nullable.Equals(_iGSTInterestPaidCash, value)) return;
                    _iGSTInterestPaidCash = value;
                    OnPropertyChanged("IGSTInterestPaidCash");
                }
            }
            /// <summary>
            /// Stored as given. Nothing stops the balance from being negative or from differing
            /// from the payable minus the paid amounts.
            /// </summary>
            public double? IGSTBalancePayable
            {
                get { return _iGSTBalancePayable; }
                set
                {
                    if (Nullable.Equals(_iGSTBalancePayable, value)) return;
                    _iGSTBalancePayable = value;
                    OnPropertyChanged("IGSTBalancePayable");
                }
            }
            /// <summary>
            /// The CGST block repeats the IGST pattern: amount payable, parts settled from each
            /// credit head, cash, interest, fees and balance. Each amount is a separate column, and
            /// none is derived from another inside this class.
            /// </summary>
            public double? CGSTPayable
            {
                // The getter, the equality check and the assignment all use vfz. If one of them
                // named another field, the property would report one value while storing another.
                get { return vfz; }
                set
                {
                    if (Nullable.Equals(vfz, value)) return;
                    vfz = value;
                    // The literal must match the property name exactly. With any other string,
                    // listeners that filter on CGSTPayable would not refresh.
                    OnPropertyChanged("CGSTPayable");
                }
            }
            public double? CGSTPaidThroughItcIGST
            {
                get { return vga; }
                set
                {
                    // Same compare-then-store sequence on vga. Writing 0 to a new instance raises
                    // the event, because the field starts as null and null differs from 0.
                    if (Nullable.Equals(vga, value)) return;
                    vga = value;
                    OnPropertyChanged("CGSTPaidThroughItcIGST");
                }
            }
            public double? CGSTPaidThroughItcCGST
            {
                get { return vgb; }
                set
                {
                    if (Nullable.Equals(vgb, value)) return;
                    vgb = value;
                    OnPropertyChanged("CGSTPaidThroughItcCGST");
                }
            }
            /// <summary>
            /// Holds the tax paid in cash only. Interest and fees paid in cash have their own
            /// columns just below.
            /// </summary>
            public double? CGSTPaidCash
            {
                get { return _cGSTPaidCash; }
                set
                {
                    if (Nullable.Equals(_cGSTPaidCash, value)) return;
                    _cGSTPaidCash = value;
                    OnPropertyChanged("CGSTPaidCash");
                }
            }
            public double? CGSTInterestPaidCash
            {
                get { return _cGSTInterestPaidCash; }
                set
                {
                    if (Nullable.Equals(_cGSTInterestPaidCash, value)) return;
                    _cGSTInterestPaidCash = value;
                    OnPropertyChanged("CGSTInterestPaidCash");
                }
            }
            /// <summary>
            /// Among these properties, only CGST and SGST have a fees column. IGST and cess have
            /// none.
            /// </summary>
            public double? CGSTFeesPaidCash
            {
                get { return _cGSTFeesPaidCash; }
                set
                {
                    if (Nullable.Equals(_cGSTFeesPaidCash, value)) return;
                    _cGSTFeesPaidCash = value;
                    OnPropertyChanged("CGSTFeesPaidCash");
                }
            }
            public double? CGSTBalancePayable
            {
                get { return _cGSTBalancePayable; }
                set
                {
                    if (Nullable.Equals(_cGSTBalancePayable, value)) return;
                    _cGSTBalancePayable = value;
                    OnPropertyChanged("CGSTBalancePayable");
                }
            }
            /// <summary>
            /// The SGST block follows the same layout as CGST. Any column added to one block needs
            /// its twin here, or the two heads will no longer line up in the table.
            /// </summary>
            public double? SGSTPayable
            {
                get { return _sGSTPayable; }
                set
                {
                    if (Nullable.Equals(_sGSTPayable, value)) return;
                    _sGSTPayable = value;
                    OnPropertyChanged("SGSTPayable");
                }
            }
            /// <summary>
            /// Reads and writes vgh but raises the event as SGSTPaidThroughItcIGST, so a listener
            /// keyed on the field name would never match.
            /// </summary>
            public double? SGSTPaidThroughItcIGST
            {
                get { return vgh; }
                set
                {
                    if (Nullable.Equals(vgh, value)) return;
                    vgh = value;
                    OnPropertyChanged("SGSTPaidThroughItcIGST");
                }
            }
            public double? SGSTPaidThroughItcSGST
            {
                get { return vgi; }
                set
                {
                    // vgi follows the same sequence. Setting it to the value it already holds,
                    // null included, does nothing and raises no event.
                    if (Nullable.Equals(vgi, value)) return;
                    vgi = value;
                    OnPropertyChanged("SGSTPaidThroughItcSGST");
                }
            }
            public double? SGSTPaidCash
            {
                get { return _sGSTPaidCash; }
                set
                {
                    if (Nullable.Equals(_sGSTPaidCash, value)) return;
                    _sGSTPaidCash = value;
                    OnPropertyChanged("SGSTPaidCash");
                }
            }
            public double? SGSTInterestPaidCash
            {
                get { return _sGSTInterestPaidCash; }
                set
                {
                    if (Nullable.Equals(_sGSTInterestPaidCash, value)) return;
                    _sGSTInterestPaidCash = value;
                    OnPropertyChanged("SGSTInterestPaidCash");
                }
            }
            public double? SGSTFeesPaidCash
            {
                get { return _sGSTFeesPaidCash; }
                set
                {
                    if (Nullable.Equals(_sGSTFeesPaidCash, value)) return;
                    _sGSTFeesPaidCash = value;
                    OnPropertyChanged("SGSTFeesPaidCash");
                }
            }
            public double? SGSTBalancePayable
            {
                get { return _sGSTBalancePayable; }
                set
                {
                    if (Nullable.Equals(_sGSTBalancePayable, value)) return;
                    _sGSTBalancePayable = value;
                    OnPropertyChanged("SGSTBalancePayable");
                }
            }
            /// <summary>
            /// Cess has no paid-through-IGST or paid-through-SGST columns. Its only credit source
            /// shown here is the cess credit.
            /// </summary>
            public double? CessPayable
            {
                get { return _cessPayable; }
                set
                {
                    if (Nullable.Equals(_cessPayable, value)) return;
                    _cessPayable = value;
                    OnPropertyChanged("CessPayable");
                }
            }
            /// <summary>
            /// Cess settled from the cess credit. This and CessPaidCash are the only two payment
            /// columns for cess.
            /// </summary>
            public double? CessPaidThroughItcCess
            {
                get { return _cessPaidThroughItcCess; }
                set
                {
                    if (Nullable.Equals(_cessPaidThroughItcCess, value)) return;
                    _cessPaidThroughItcCess = value;
                    OnPropertyChanged("CessPaidThroughItcCess");
                }
            }
            public double? CessPaidCash
            {
                get { return _cessPaidCash; }
                set
                {
                    if (Nullable.Equals(_cessPaidCash, value)) return;
                    _cessPaidCash = value;
                    OnPropertyChanged("CessPaidCash");
                }
            }
            /// <summary>
            /// Cess has interest paid in cash but, unlike CGST and SGST, no fees column.
            /// </summary>
            public double? CessInterestPaidCash
            {
                get { return _cessInterestPaidCash; }
                set
                {
                    if (Nullable.Equals(_cessInterestPaidCash, value)) return;
                    _cessInterestPaidCash = value;
                    OnPropertyChanged("CessInterestPaidCash");
                }
            }
            public double? CessBalancePayable
            {
                get { return _cessBalancePayable; }
                set
                {
                    if (Nullable.Equals(_cessBalancePayable, value)) return;
                    _cessBalancePayable = value;
                    OnPropertyChanged("CessBalancePayable");
                }
            }
            /// <summary>
            /// Remaining credit balances per head, plus the cash balance. They are stored as given;
            /// this class does not check them against the payable and paid amounts.
            /// </summary>
            public double? ITCIGSTRemBalance
            {
                // Unlike the NotMapped balances after set-off, these remaining balances are
                // columns, so they keep their null or set value when the row is loaded again.
                get { return _iTCIGSTRemBalance; }
                set
                {
                    if (Nullable.Equals(_iTCIGSTRemBalance, value)) return;
                    _iTCIGSTRemBalance = value;
                    OnPropertyChanged("ITCIGSTRemBalance");
                }
            }
            public double? ITCCGSTRemBalance
            {
                get { return _iTCCGSTRemBalance; }
                set
                {
                    if (Nullable.Equals(_iTCCGSTRemBalance, value)) return;
                    _iTCCGSTRemBalance = value;
                    OnPropertyChanged("ITCCGSTRemBalance");
                }
            }
            public double? ITCSGSTRemBalance
            {
                get { return _iTCSGSTRemBalance; }
                set
                {
                    if (Nullable.Equals(_iTCSGSTRemBalance, value)) return;
                    _iTCSGSTRemBalance = value;
                    OnPropertyChanged("ITCSGSTRemBalance");
                }
            }
            public double? ITCCessRemBalance
            {
                get { return _iTCCessRemBalance; }
                set
                {
                    if (Nullable.Equals(_iTCCessRemBalance, value)) return;
                    _iTCCessRemBalance = value;
                    OnPropertyChanged("ITCCessRemBalance");
                }
            }
            /// <summary>
            /// The cash balance is a single figure, not one per head.
            /// </summary>
            public double? CashRemBalance
            {
                get { return _cashRemBalance; }
                set
                {
                    if (Nullable.Equals(_cashRemBalance, value)) return;
                    _cashRemBalance = value;
                    OnPropertyChanged("CashRemBalance");
                }
            }
            /// <summary>
            /// Reverse-charge amounts are kept apart from the forward-charge ones above. Each head
            /// has a payable, a cash-paid and a balance column here, with no credit-paid column.
            /// </summary>
            public double? RevIGSTPayable
            {
                // A reverse-charge IGST payable of 100 with 100 paid in cash shows a balance of 0
                // only if the caller writes 0 into RevIGSTBalTaxPayable. Left untouched, that
                // balance stays null.
                get { return _revIGSTPayable; }
                set
                {
                    if (Nullable.Equals(_revIGSTPayable, value)) return;
                    _revIGSTPayable = value;
                    OnPropertyChanged("RevIGSTPayable");
                }
            }
            public double? RevIGSTPaidInCash
            {
                get { return _revIGSTPaidInCash; }
                set
                {
                    if (Nullable.Equals(_revIGSTPaidInCash, value)) return;
                    _revIGSTPaidInCash = value;
                    OnPropertyChanged("RevIGSTPaidInCash");
                }
            }
            public double? RevCGSTPayable
            {
                get { return _revCGSTPayable; }
                set
                {
                    if (Nullable.Equals(_revCGSTPayable, value)) return;
                    _revCGSTPayable = value;
                    OnPropertyChanged("RevCGSTPayable");
                }
            }
            public double? RevCGSTPaidInCash
            {
                get { return _revCGSTPaidInCash; }
                set
                {
                    if (Nullable.Equals(_revCGSTPaidInCash, value)) return;
                    _revCGSTPaidInCash = value;
                    OnPropertyChanged("RevCGSTPaidInCash");
                }
            }
            public double? RevSGSTPayable
            {
                get { return _revSGSTPayable; }
                set
                {
                    if (Nullable.Equals(_revSGSTPayable, value)) return;
                    _revSGSTPayable = value;
                    OnPropertyChanged("RevSGSTPayable");
                }
            }
            public double? RevSGSTPaidInCash
            {
                get { return _revSGSTPaidInCash; }
                set
                {
                    if (Nullable.Equals(_revSGSTPaidInCash, value)) return;
                    _revSGSTPaidInCash = value;
                    OnPropertyChanged("RevSGSTPaidInCash");
                }
            }
            public double? RevCessPayable
            {
                get { return _revCessPayable; }
                set
                {
                    if (Nullable.Equals(_revCessPayable, value)) return;
                    _revCessPayable = value;
                    OnPropertyChanged("RevCessPayable");
                }
            }
            public double? RevCessPaidInCash
            {
                get { return _revCessPaidInCash; }
                set
                {
                    if (Nullable.Equals(_revCessPaidInCash, value)) return;
                    _revCessPaidInCash = value;
                    OnPropertyChanged("RevCessPaidInCash");
                }
            }
            /// <summary>
            /// The reverse-charge balances are columns of their own, set separately from the
            /// forward-charge balances such as IGSTBalancePayable.
            /// </summary>
            public double? RevIGSTBalTaxPayable
            {
                get { return _revIGSTBalTaxPayable; }
                set
                {
                    if (Nullable.Equals(_revIGSTBalTaxPayable, value)) return;
                    _revIGSTBalTaxPayable = value;
                    OnPropertyChanged("RevIGSTBalTaxPayable");
                }
            }
            public double? RevCGSTBalTaxPayable
            {
                get { return _revCGSTBalTaxPayable; }
                set
                {
                    if (Nullable.Equals(_revCGSTBalTaxPayable, value)) return;
                    _revCGSTBalTaxPayable = value;
                    OnPropertyChanged("RevCGSTBalTaxPayable");
                }
            }
            public double? RevSGSTBalTaxPayable
            {
                get { return _revSGSTBalTaxPayable; }
                set
                {
                    if (Nullable.Equals(_revSGSTBalTaxPayable, value)) return;
                    _revSGSTBalTaxPayable = value;
                    OnPropertyChanged("RevSGSTBalTaxPayable");
                }
            }
            public double? RevCessBalTaxPayable
            {
                get { return _revCessBalTaxPayable; }
                set
                {
                    if (Nullable.Equals(_revCessBalTaxPayable, value)) return;
                    _revCessBalTaxPayable = value;
                    OnPropertyChanged("RevCessBalTaxPayable");
                }
            }
            /// <summary>
            /// These totals are stored values, not computed properties. Whatever fills the other
            /// amounts must also set these, or they will disagree with the figures they summarise.
            /// </summary>
            public double? TotalIGST
            {
                // Writing any head's amounts does not touch TotalIGST. It changes, and raises its
                // event, only when it is set directly.
                get { return _totalIGST; }
                set
                {
                    if (Nullable.Equals(_totalIGST, value)) return;
                    _totalIGST = value;
                    OnPropertyChanged("TotalIGST");
                }
            }
            public double? TotalCGST
            {
                get { return _totalCGST; }
                set
                {
                    if (Nullable.Equals(_totalCGST, value)) return;
                    _totalCGST = value;
                    OnPropertyChanged("TotalCGST");
                }
            }
            public double? TotalSGST
            {
                get { return _totalSGST; }
                set
                {
                    if (Nullable.Equals(_totalSGST, value)) return;
                    _totalSGST = value;
                    OnPropertyChanged("TotalSGST");
                }
            }
            public double? TotalCess
            {
                get { return _totalCess; }
                set
                {
                    if (Nullable.Equals(_totalCess, value)) return;
                    _totalCess = value;
                    OnPropertyChanged("TotalCess");
                }
            }
            /// <summary>
            /// Setting TotalIGST, TotalCGST, TotalSGST or TotalCess leaves GrossTotal unchanged, so
            /// each total needs its own write.
            /// </summary>
            public double? GrossTotal
            {
                get { return _grossTotal; }
                set
                {
                    if (Nullable.Equals(_grossTotal, value)) return;
                    _grossTotal = value;
                    OnPropertyChanged("GrossTotal");
                }
            }
            /// <summary>
            /// TotalLiability is a separate column from GrossTotal. Neither is calculated from the
            /// other in this class.
            /// </summary>
            public double? TotalLiability
            {
                get { return _totalLiability; }
                set
                {
                    if (Nullable.Equals(_totalLiability, value)) return;
                    _totalLiability = value;
                    OnPropertyChanged("TotalLiability");
                }
            }

            /// <summary>
            /// NotMapped properties have no column. Their values exist only in memory and reset to
            /// 0 when the row is loaded again. They are plain double, not nullable, so "not set"
            /// cannot be told apart from 0.
            /// </summary>
            [NotMapped]
            public double TotalItcIgstSetOff
            {
                get { return _totalItcIgstSetOff; }
                set
                {
                    // This is a plain double comparison, unlike the Nullable.Equals used for
                    // mapped columns. NaN never equals itself, so setting NaN raises the event on
                    // every write.
                    if (_totalItcIgstSetOff == value) return;
                    _totalItcIgstSetOff = value;
                    OnPropertyChanged("TotalItcIgstSetOff");
                }
            }
            [NotMapped]
            public double TotalItcCgstSetOff
            {
                // Same plain == check as TotalItcIgstSetOff. Writing 0 to a new instance raises
                // nothing, because the field already holds 0.
                get { return _totalItcCgstSetOff; }
                set
                {
                    if (_totalItcCgstSetOff == value) return;
                    _totalItcCgstSetOff = value;
                    OnPropertyChanged("TotalItcCgstSetOff");
                }
            }
            [NotMapped]
            public double TotalItcSgstSetOff
            {
                get { return _totalItcSgstSetOff; }
                set
                {
                    if (_totalItcSgstSetOff == value) return;
                    _totalItcSgstSetOff = value;
                    OnPropertyChanged("TotalItcSgstSetOff");
                }
            }
            [NotMapped]
            public double TotalItcCessSetOff
            {
                get { return _totalItcCessSetOff; }
                set
                {
                    if (_totalItcCessSetOff == value) return;
                    _totalItcCessSetOff = value;
                    OnPropertyChanged("TotalItcCessSetOff");
                }
            }
            /// <summary>
            /// Balance after set-off is held separately from the set-off total. Nothing here keeps
            /// the two in step; the caller sets both.
            /// </summary>
            [NotMapped]
            public double TotalItcIgstBalanceAfterSetOff
            {
                get { return _totalItcIgstBalanceAfterSetOff; }
                set
                {
                    if (_totalItcIgstBalanceAfterSetOff == value) return;
                    _totalItcIgstBalanceAfterSetOff = value;
                    OnPropertyChanged("TotalItcIgstBalanceAfterSetOff");
                }
            }
            [NotMapped]
            public double TotalItcCgstBalanceAfterSetOff
            {
                // Kept apart from TotalItcCgstSetOff. Setting one does not change the other or
                // raise the other's event.
                get { return _totalItcCgstBalanceAfterSetOff; }
                set
                {
                    if (_totalItcCgstBalanceAfterSetOff == value) return;
                    _totalItcCgstBalanceAfterSetOff = value;
                    OnPropertyChanged("TotalItcCgstBalanceAfterSetOff");
                }
            }
            [NotMapped]
            public double TotalItcSgstBalanceAfterSetOff
            {
                get { return _totalItcSgstBalanceAfterSetOff; }
                set
                {
                    if (_totalItcSgstBalanceAfterSetOff == value) return;
                    _totalItcSgstBalanceAfterSetOff = value;
                    OnPropertyChanged("TotalItcSgstBalanceAfterSetOff");
                }
            }
            [NotMapped]
            public double TotalItcCessBalanceAfterSetOff
            {
                get { return _totalItcCessBalanceAfterSetOff; }
                set
                {
                    if (_totalItcCessBalanceAfterSetOff == value) return;
                    _totalItcCessBalanceAfterSetOff = value;
                    OnPropertyChanged("TotalItcCessBalanceAfterSetOff");
                }
            }
            /// <summary>
            /// The amounts used in the return are likewise in memory only. They are recomputed per
            /// session, not read from storage.
            /// </summary>
            [NotMapped]
            public double TotalItcIgstUtilizedInReturn
            {
                // Nothing in this class reads these utilised amounts back; they are written and
                // read only through the properties.
                get { return _totalItcIgstUtilizedInReturn; }
                set
                {
                    if (_totalItcIgstUtilizedInReturn == value) return;
                    _totalItcIgstUtilizedInReturn = value;
                    OnPropertyChanged("TotalItcIgstUtilizedInReturn");
                }
            }
            [NotMapped]
            public double TotalItcCgstUtilizedInReturn
            {
                get { return _totalItcCgstUtilizedInReturn; }
                set
                {
                    if (_totalItcCgstUtilizedInReturn == value) return;
                    _totalItcCgstUtilizedInReturn = value;
                    OnPropertyChanged("TotalItcCgstUtilizedInReturn");
                }
            }
            [NotMapped]
            public double TotalItcSgstUtilizedInReturn
            {
                get { return _totalItcSgstUtilizedInReturn; }
                set
                {
                    if (_totalItcSgstUtilizedInReturn == value) return;
                    _totalItcSgstUtilizedInReturn = value;
                    OnPropertyChanged("TotalItcSgstUtilizedInReturn");
                }
            }
            [NotMapped]
            public double TotalItcCessUtilizedInReturn
            {
                // Reads via. Because the type is plain double, a null cannot be stored here, and
                // every value written must be a number or NaN.
                get { return via; }
                set
                {
                    if (via == value) return;
                    via = value;
                    OnPropertyChanged("TotalItcCessUtilizedInReturn");
                }
            }

            /// <summary>
            /// Explicit add and remove accessors route subscriptions to a private delegate field.
            /// That lets the field itself be marked or handled apart from the event.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // += combines delegates, so a handler subscribed twice runs twice per change. -=
                // removes one occurrence, and removing a handler that was never added leaves the
                // list unchanged.
                add { _propertyChangedHandlers += value; }
                remove { _propertyChangedHandlers -= value; }
            }

            /// <summary>
            /// This is virtual so a derived type can hook every change notification in one place.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The delegate is copied to a local first. If the last handler unsubscribes on
                // another thread between the null check and the call, the local copy still holds
                // the list, so no NullReferenceException is thrown.
                PropertyChangedEventHandler handler = _propertyChangedHandlers;
                // Handlers run synchronously, in the order they subscribed, before the calling
                // setter returns. Each call builds a new PropertyChangedEventArgs with this
                // instance as the sender.
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
