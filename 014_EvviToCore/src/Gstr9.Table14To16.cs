/*
 * Defines three nested row types for a GSTR-9 return inside the partial Gstr9 class:
 * Table14DifferentialTaxPaid, Table15OtherInfoDemandsAndRefunds and
 * Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc. The Table15 and Table16 rows are mapped
 * through data-annotation [Table] attributes to FormGSTR9Table15 and FormGSTR9Table16, each with
 * an int Id and a Gstr9Id pointing to its parent return. Every property setter shown first
 * compares the incoming value with its backing field. On a change, it stores the new value and
 * then calls OnPropertyChanged, which raises PropertyChanged with the caller's member name. State
 * is held per instance only. The setters never derive one amount from another, so each amount
 * changes only when it is assigned directly.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace EvviTo.Core
{
    public partial class Gstr9 : INotifyPropertyChanged
    {
        public partial class Table14DifferentialTaxPaid : INotifyPropertyChanged
        {
            /// <summary>
            /// Nullable.Equals treats two nulls as equal and otherwise compares the wrapped
            /// doubles. Assigning null over null, or 5.0 over 5.0, returns before any event.
            /// Assigning 0.0 over null raises one, because a missing amount and zero are different
            /// values.
            /// </summary>
            public double? IgstDifference
            {
                get { return _igstDifference; }
                set
                {
                    if (Nullable.Equals(_igstDifference, value)) return;
                    _igstDifference = value;
                    // With no argument, CallerMemberName fills in "IgstDifference", so listeners
                    // receive the property's own name; renaming the property changes the name they
                    // see.
                    OnPropertyChanged();
                }
            }

            public double? CgstDifference
            {
                get { return _cgstDifference; }
                set
                {
                    // The comparison uses double.Equals semantics, under which NaN equals NaN.
                    // Assigning double.NaN twice in a row therefore raises the event only once.
                    if (Nullable.Equals(_cgstDifference, value)) return;
                    _cgstDifference = value;
                    OnPropertyChanged();
                }
            }

            public double? SgstDifference
            {
              get { return _sgstDifference; }
                set
                {
                    // double.Equals treats 0.0 and -0.0 as equal. Assigning -0.0 over a stored 0.0
                    // returns early, so the field keeps 0.0 and no event fires.
                    if (Nullable.Equals(_sgstDifference, value)) return;
                    _sgstDifference = value;
                    OnPropertyChanged();
                }
            }

            public double? CessDifference
            {
                get { return _cessDifference; }
                set
                {
                    // Cess follows the same rule as the three tax heads. A value of null means
                    // "not supplied" and is kept distinct from zero.
                    if (Nullable.Equals(_cessDifference, value)) return;
                    _cessDifference = value;
                    OnPropertyChanged();
                }
            }

            public double? InterestDifference
            {
                get { return _interestDifference; }
                set
                {
                    // The interest amount is compared and stored independently. Nothing here links
                    // it to the tax-head differences above.
                    if (Nullable.Equals(_interestDifference, value)) return;
                    _interestDifference = value;
                    OnPropertyChanged();
                }
            }

            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    // The ordinal comparison is case-sensitive, and null differs from an empty
                    // string. Changing ErrorMessage from null to "" raises an event, as does a
                    // change of letter case only.
                    if (string.Equals(_errorMessage, value, StringComparison.Ordinal)) return;
                    _errorMessage = value;
                    OnPropertyChanged();
                }
            }

            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    // ErrorCode follows the same ordinal rule as ErrorMessage. Setting the same
                    // code again is silent, so listeners can treat each event as a real change.
                    if (string.Equals(_errorCode, value, StringComparison.Ordinal)) return;
                    _errorCode = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// The explicit accessors combine subscribers into the _propertyChanged delegate field.
            /// Adding the same handler twice makes it run twice per change, and one remove drops
            /// only one of those copies.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }

            /// <summary>
            /// This is public and virtual, so a subclass can intercept every notification. Calling
            /// it with a null or empty name produces event args that the WPF-style binding
            /// convention reads as "all properties changed".
            /// </summary>
            public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                // Copying the delegate to a local first means a handler removed on another thread
                // between the null check and the call cannot cause a NullReferenceException.
                var handler = _propertyChanged;
                if (handler != null)
                {
                    // The sender is always this row, and a fresh PropertyChangedEventArgs is
                    // allocated for each raised change.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// The data-annotation Table attribute maps this row to the FormGSTR9Table15 table instead
        /// of a name derived from the class.
        /// </summary>
        [Table("FormGSTR9Table15")]
        public class Table15OtherInfoDemandsAndRefunds : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for the [Key] Id. It stays 0 on a new instance until a value is
            /// assigned.
            /// </summary>
            private int _id;

            /// <summary>
            /// The primary key for this table.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    // Plain int comparison. On a fresh instance, assigning 0 raises nothing, while
                    // the first nonzero key raises one event.
                    if (_id == value) return;
                    _id = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Backing field for the parent Gstr9 link. Because it is a non-nullable int,
            /// RequiredAttribute validation passes for every value, including 0, so it holds
            /// whatever parent id the caller assigns.
            /// </summary>
            private int _gstr9Id;

            /// <summary>
            /// Foreign key.
            /// </summary>
            [Required]
            public int Gstr9Id
            {
                get { return _gstr9Id; }
                set
                {
                    if (_gstr9Id == value) return;
                    _gstr9Id = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Backing field for ActionFlag, null until assigned.
            /// </summary>
            private string _actionFlag;

            public string ActionFlag
            {
                get { return _actionFlag; }
                set
                {
                    // Ordinal, case-sensitive comparison: "A" over "a" counts as a change and
                    // raises an event.
                    if (string.Equals(_actionFlag, value, StringComparison.Ordinal)) return;
                    _actionFlag = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Backing field for CheckSum, compared and stored as an opaque string.
            /// </summary>
            private string _checkSum;

            public string CheckSum
            {
                get { return _checkSum; }
                set
                {
                    // CheckSum is never computed from the amounts below. Editing an amount leaves
                    // it unchanged unless it is assigned separately.
                    if (string.Equals(_checkSum, value, StringComparison.Ordinal)) return;
                    _checkSum = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// This field opens the refund-claimed group, one nullable double per head (CGST, SGST,
            /// IGST, cess). Like every amount field here, it starts as null.
            /// </summary>
            private double? _refundClaimedCgst;

            /// <summary>
            /// DefaultValue(0) is metadata for serializers and designers and does not initialize
            /// the field. Because 0 is an int literal, the attribute carries an int 0, not a
            /// double.
            /// </summary>
            [DefaultValue(0)]
            public double? RefundClaimedCgst
            {
                get { return _refundClaimedCgst; }
                set
                {
                    // Same guard as the other amounts: assigning 100.5 over 100.5 returns early,
                    // while assigning null over 100.5 raises an event.
                    if (Nullable.Equals(_refundClaimedCgst, value)) return;
                    _refundClaimedCgst = value;
                    OnPropertyChanged();
                }
            }

            private double? _refundClaimedSgst;

            [DefaultValue(0)]
            public double? RefundClaimedSgst
            {
                get { return _refundClaimedSgst; }
                set
                {
                    if (Nullable.Equals(_refundClaimedSgst, value)) return;
                    _refundClaimedSgst = value;
                    OnPropertyChanged();
                }
            }

            private double? _refundClaimedIgst;

            [DefaultValue(0)]
            public double? RefundClaimedIgst
            {
                get { return _refundClaimedIgst; }
                set
                {
                    if (Nullable.Equals(_refundClaimedIgst, value)) return;
                    _refundClaimedIgst = value;
                    OnPropertyChanged();
                }
            }

            private double? _refundClaimedCess;

            [DefaultValue(0)]
            public double? RefundClaimedCess
            {
                get { return _refundClaimedCess; }
                set {
                    // This setter has its brace on the same line, but the compare, store and
                    // notify order is the same as everywhere else.
                    if (Nullable.Equals(_refundClaimedCess, value)) return;
                    _refundClaimedCess = value; 
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// This field opens the refund-sanctioned group, with one nullable value per head in
            /// the same four-head layout as the claimed group.
            /// </summary>
            private double? _refundSanctionedCgst;

            [DefaultValue(0)]
            public double? RefundSanctionedCgst
            {
                get { return _refundSanctionedCgst; }
                set
                {
                    // Setting a sanctioned amount does not touch the claimed, rejected or pending
                    // amounts for the same head. Each is an independent field.
                    if (Nullable.Equals(_refundSanctionedCgst, value)) return;
                    _refundSanctionedCgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _refundSanctionedSgst;

            [DefaultValue(0)]
            public double? RefundSanctionedSgst
            {
                get { return _refundSanctionedSgst; }
                set
                {
                    if (Nullable.Equals(_refundSanctionedSgst, value)) return;
                    _refundSanctionedSgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _refundSanctionedIgst;

            [DefaultValue(0)]
            public double? RefundSanctionedIgst
            {
                get { return _refundSanctionedIgst; }
                set
                {
                    if (Nullable.Equals(_refundSanctionedIgst, value)) return;
                    _refundSanctionedIgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _refundSanctionedCess;

            [DefaultValue(0)]
            public double? RefundSanctionedCess
            {
                get { return _refundSanctionedCess; }
                set
                {
                    if (Nullable.Equals(_refundSanctionedCess, value)) return;
                    _refundSanctionedCess = value; 
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// This field opens the refund-rejected group, again split into CGST, SGST, IGST and
            /// cess.
            /// </summary>
            private double? _refundRejectedCgst;

            [DefaultValue(0)]
            public double? RefundRejectedCgst
            {
                get { return _refundRejectedCgst; }
                set
                {
                    if (Nullable.Equals(_refundRejectedCgst, value)) return;
                    _refundRejectedCgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _refundRejectedSgst;

            [DefaultValue(0)]
            public double? RefundRejectedSgst
            {
                get { return _refundRejectedSgst; }
                set
                {
                    if (Nullable.Equals(_refundRejectedSgst, value)) return;
                    _refundRejectedSgst = value;
                    OnPropertyChanged();
                }
            }

            private double? _refundRejectedIgst;

            [DefaultValue(0)]
            public double? RefundRejectedIgst
            {
                get { return _refundRejectedIgst; }
                set
                {
                    if (Nullable.Equals(_refundRejectedIgst, value)) return;
                    _refundRejectedIgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _refundRejectedCess;

            [DefaultValue(0)]
            public double? RefundRejectedCess
            {
                get { return _refundRejectedCess; }
                set
                {
                    if (Nullable.Equals(_refundRejectedCess, value)) return;
                    _refundRejectedCess = value; 
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// This field opens the refund-pending group. It is stored, not computed: for example,
            /// claimed 100 with sanctioned 60 and rejected 10 leaves RefundPendingCgst at whatever
            /// was assigned, possibly null.
            /// </summary>
            private double? _refundPendingCgst;

            [DefaultValue(0)]
            public double? RefundPendingCgst
            {
                get { return _refundPendingCgst; }
                set
                {
                    if (Nullable.Equals(_refundPendingCgst, value)) return;
                    _refundPendingCgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _refundPendingSgst;

            [DefaultValue(0)]
            public double? RefundPendingSgst
            {
                get { return _refundPendingSgst; }
                set
                {
                    if (Nullable.Equals(_refundPendingSgst, value)) return;
                    _refundPendingSgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _refundPendingIgst;

            [DefaultValue(0)]
            public double? RefundPendingIgst
            {
                get { return _refundPendingIgst; }
                set
                {
                    if (Nullable.Equals(_refundPendingIgst, value)) return;
                    _refundPendingIgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _refundPendingCess;

            [DefaultValue(0)]
            public double? RefundPendingCess
            {
                get { return _refundPendingCess; }
                set
                {
                    if (Nullable.Equals(_refundPendingCess, value)) return;
                    _refundPendingCess = value; 
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// This field opens the tax-demand group. Besides the four tax heads, this group also
            /// carries interest, penalty and late fee.
            /// </summary>
            private double? _taxDemandCgst;

            [DefaultValue(0)]
            public double? TaxDemandCgst
            {
                get { return _taxDemandCgst; }
                set
                {
                    if (Nullable.Equals(_taxDemandCgst, value)) return;
                    _taxDemandCgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandSgst;

            [DefaultValue(0)]
            public double? TaxDemandSgst
            {
                get { return _taxDemandSgst; }
                set
                {
                    if (Nullable.Equals(_taxDemandSgst, value)) return;
                    _taxDemandSgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandIgst;

            [DefaultValue(0)]
            public double? TaxDemandIgst
            {
                get { return _taxDemandIgst; }
                set
                {
                    if (Nullable.Equals(_taxDemandIgst, value)) return;
                    _taxDemandIgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandCess;

            [DefaultValue(0)]
            public double? TaxDemandCess
            {
                get { return _taxDemandCess; }
                set
                {
                    if (Nullable.Equals(_taxDemandCess, value)) return;
                    _taxDemandCess = value; 
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Interest, penalty and late fee appear only in the three demand groups, not in the
            /// refund groups.
            /// </summary>
            private double? _taxDemandInterest;

            [DefaultValue(0)]
            public double? TaxDemandInterest
            {
                get { return _taxDemandInterest; }
                set
                {
                    if (Nullable.Equals(_taxDemandInterest, value)) return;
                    _taxDemandInterest = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandPenalty;

            [DefaultValue(0)]
            public double? TaxDemandPenalty
            {
                get { return _taxDemandPenalty; }
                set
                {
                    if (Nullable.Equals(_taxDemandPenalty, value)) return;
                    _taxDemandPenalty = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandLateFee;

            [DefaultValue(0)]
            public double? TaxDemandLateFee
            {
                get { return _taxDemandLateFee; }
                set
                {
                    if (Nullable.Equals(_taxDemandLateFee, value)) return;
                    _taxDemandLateFee = value; 
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// This field opens the demand-paid group, with the same seven components as the demand
            /// group.
            /// </summary>
            private double? _taxDemandPaidCgst;

            [DefaultValue(0)]
            public double? TaxDemandPaidCgst
            {
                get { return _taxDemandPaidCgst; }
                set
                {
                    // Assigning a paid amount does not recompute the matching pending amount. For
                    // example, TaxDemandCgst 500 and TaxDemandPaidCgst 200 leave
                    // TaxDemandPendingCgst as it was.
                    if (Nullable.Equals(_taxDemandPaidCgst, value)) return;
                    _taxDemandPaidCgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandPaidSgst;

            [DefaultValue(0)]
            public double? TaxDemandPaidSgst
            {
                get { return _taxDemandPaidSgst; }
                set
                {
                    if (Nullable.Equals(_taxDemandPaidSgst, value)) return;
                    _taxDemandPaidSgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandPaidIgst;

            [DefaultValue(0)]
            public double? TaxDemandPaidIgst
            {
                get { return _taxDemandPaidIgst; }
                set
                {
                    if (Nullable.Equals(_taxDemandPaidIgst, value)) return;
                    _taxDemandPaidIgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandPaidCess;

            [DefaultValue(0)]
            public double? TaxDemandPaidCess
            {
                get { return _taxDemandPaidCess; }
                set
                {
                    if (Nullable.Equals(_taxDemandPaidCess, value)) return;
                    _taxDemandPaidCess = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandPaidInterest;

            [DefaultValue(0)]
            public double? TaxDemandPaidInterest
            {
                get { return _taxDemandPaidInterest; }
                set
                {
                    if (Nullable.Equals(_taxDemandPaidInterest, value)) return;
                    _taxDemandPaidInterest = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandPaidPenalty;

            [DefaultValue(0)]
            public double? TaxDemandPaidPenalty
            {
                get { return _taxDemandPaidPenalty; }
                set
                {
                    if (Nullable.Equals(_taxDemandPaidPenalty, value)) return;
                    _taxDemandPaidPenalty = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandPaidLateFee;

            [DefaultValue(0)]
            public double? TaxDemandPaidLateFee
            {
                get { return _taxDemandPaidLateFee; }
                set
                {
                    if (Nullable.Equals(_taxDemandPaidLateFee, value)) return;
                    _taxDemandPaidLateFee = value; 
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// This field opens the demand-pending group, again seven independent stored
            /// components.
            /// </summary>
            private double? _taxDemandPendingCgst;

            [DefaultValue(0)]
            public double? TaxDemandPendingCgst
            {
                get { return _taxDemandPendingCgst; }
                set
                {
                    if (Nullable.Equals(_taxDemandPendingCgst, value)) return;
                    _taxDemandPendingCgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandPendingSgst;

            [DefaultValue(0)]
            public double? TaxDemandPendingSgst
            {
                get { return _taxDemandPendingSgst; }
                set
                {
                    if (Nullable.Equals(_taxDemandPendingSgst, value)) return;
                    _taxDemandPendingSgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandPendingIgst;

            [DefaultValue(0)]
            public double? TaxDemandPendingIgst
            {
                get { return _taxDemandPendingIgst; }
                set
                {
                    if (Nullable.Equals(_taxDemandPendingIgst, value)) return;
                    _taxDemandPendingIgst = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandPendingCess;

            [DefaultValue(0)]
            public double? TaxDemandPendingCess
            {
                get { return _taxDemandPendingCess; }
                set
                {
                    if (Nullable.Equals(_taxDemandPendingCess, value)) return;
                    _taxDemandPendingCess = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandPendingInterest;

            [DefaultValue(0)]
            public double? TaxDemandPendingInterest
            {
                get { return _taxDemandPendingInterest; }
                set
                {
                    if (Nullable.Equals(_taxDemandPendingInterest, value)) return;
                    _taxDemandPendingInterest = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandPendingPenalty;

            [DefaultValue(0)]
            public double? TaxDemandPendingPenalty
            {
                get { return _taxDemandPendingPenalty; }
                set
                {
                    if (Nullable.Equals(_taxDemandPendingPenalty, value)) return;
                    _taxDemandPendingPenalty = value; 
                    OnPropertyChanged();
                }
            }

            private double? _taxDemandPendingLateFee;

            [DefaultValue(0)]
            public double? TaxDemandPendingLateFee
            {
                get { return _taxDemandPendingLateFee; }
                set
                {
                    if (Nullable.Equals(_taxDemandPendingLateFee, value)) return;
                    _taxDemandPendingLateFee = value; 
                    OnPropertyChanged();
                }
            }
            
            /// <summary>
            /// Backing field for ErrorMessage, null until assigned.
            /// </summary>
            private string _errorMessage;
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    if (string.Equals(_errorMessage, value, StringComparison.Ordinal)) return;
                    _errorMessage = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Backing field for ErrorCode, null until assigned.
            /// </summary>
            private string _errorCode;

            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (string.Equals(_errorCode, value, StringComparison.Ordinal)) return;
                    _errorCode = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// The field: target applies NonSerialized to the compiler-generated delegate backing
            /// this field-like event. Runtime serialization then skips the subscriber list and the
            /// objects it references.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// This mirrors the Table14 version but reads the field-like event directly, so
            /// subclasses can override it the same way.
            /// </summary>
            public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                // The local copy guards against the last handler being removed between the null
                // check and the invocation.
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

        }

        [Table("FormGSTR9Table16")]
        public partial class Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc : INotifyPropertyChanged
        {
            /// <summary>
            /// Key and parent-link fields for the FormGSTR9Table16 row. Both default to 0 until
            /// assigned.
            /// </summary>
            private int _id;
            private int _gstr9Id;
            /// <summary>
            /// ActionFlag and CheckSum backing strings are held as opaque values and start as null.
            /// </summary>
            private string _actionFlag;
            private string _checkSum;
            /// <summary>
            /// Three nullable value fields: nil-rated, exempted and non-GST. They have no per-head
            /// split, unlike the reverse-charge and capital-goods groups below.
            /// </summary>
            private double? _taxExemptedValueNilRatedGst;
            private double? _taxExemptedValueExempted;
            private double? _taxExemptedValueNonGst;
            /// <summary>
            /// Reverse-charge amounts split into IGST, CGST, SGST and cess, each starting null
            /// rather than zero.
            /// </summary>
            private double? _inwardSuppliesLiableReverseChargeIgst;
            private double? _inwardSuppliesLiableReverseChargeCgst;
            private double? _inwardSuppliesLiableReverseChargeSgst;
            private double? _inwardSuppliesLiableReverseChargeCess;
            /// <summary>
            /// Deemed-supply capital-goods amounts are ordered CGST, SGST, IGST, cess, which
            /// differs from the IGST-first order of the reverse-charge fields above.
            /// </summary>
            private double? _deemedSupplyCapitalGoodsUponReversalCgst;
            private double? _deemedSupplyCapitalGoodsUponReversalSgst;
            private double? _deemedSupplyCapitalGoodsUponReversalIgst;
            private double? _deemedSupplyCapitalGoodsUponReversalCess;
            /// <summary>
            /// Error strings for this row. Like the other fields, they are instance state only.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;
            /// <summary>
            /// The delegate field is excluded from runtime serialization, so serializing a row does
            /// not drag its subscribers along.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;
        }
    }
}
