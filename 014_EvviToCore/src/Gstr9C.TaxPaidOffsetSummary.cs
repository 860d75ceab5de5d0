/*
 * Holds three nested classes of Gstr9C that carry tax amounts and raise INotifyPropertyChanged
 * notifications. Every property setter follows one path. It compares the incoming value with its
 * backing field and returns early when they are equal. Otherwise it stores the value and calls the
 * class's OnPropertyChanged with the property's name, which invokes the subscribed handlers.
 * TaxPaidOffsetSummary and AuditorRecommendationOnAdditionalLiability carry Table, Key and
 * Required attributes for mapping to storage. Amounts are nullable doubles, so a value that was
 * never set reads as null rather than zero, and no property shown computes its value from another.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace EvviTo.Core
{
    public partial class Gstr9C : INotifyPropertyChanged
    {
        public partial class TaxPayableAndOffsetLiability : INotifyPropertyChanged
        {
            /// <summary>
            /// Each nullable double backs one SGST property below. Null means "not entered" and
            /// stays distinct from an explicit 0, so consumers must handle both.
            /// </summary>
            private double? _sgstTotalPaid;
            /// <summary>
            /// Marked NonSerialized so field-based serialization of the object leaves out the
            /// subscribed handlers and stores only the amounts. After such a round trip the field
            /// is null, which OnPropertyChanged tolerates.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            private double? _sgstPenaltyPaid;
            private double? _sgstFeesPayable;
            private double? _sgstFeesPaid;
            private double? _sgstOtherPayable;
            private double? _sgstOtherPaid;
            private double? _sgstTotalPayable;
            /// <summary>
            /// DefaultValue is metadata for designers and serializers only; it does not initialise
            /// _sgstPenaltyPaid, which starts as null until a value is assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPenaltyPaid
            {
                get => _sgstPenaltyPaid;
                set
                {
                    // Equals(object, object) boxes both nullables. Null against null counts as
                    // equal, so assigning null to an unset property raises nothing. Double
                    // equality treats NaN as equal to NaN and 0.0 as equal to -0.0. For example,
                    // assigning -0.0 over a stored 0.0 returns here, so the stored value keeps its
                    // sign and no event fires.
                    if (Equals(_sgstPenaltyPaid, value)) return;
                    _sgstPenaltyPaid = value;
                    // Raised only after the field is written, so a handler that reads
                    // SgstPenaltyPaid back sees the new value.
                    OnPropertyChanged(nameof(SgstPenaltyPaid));
                }
            }

            [DefaultValue(0)]
            public double? SgstFeesPayable
            {
                get => _sgstFeesPayable;
                set
                {
                    if (Equals(_sgstFeesPayable, value)) return;
                    _sgstFeesPayable = value;
                    OnPropertyChanged(nameof(SgstFeesPayable));
                }
            }

            [DefaultValue(0)]
            public double? SgstFeesPaid
            {
                get => _sgstFeesPaid;
                set
                {
                    if (Equals(_sgstFeesPaid, value)) return;
                    _sgstFeesPaid = value;
                    OnPropertyChanged(nameof(SgstFeesPaid));
                }
            }

            [DefaultValue(0)]
            public double? SgstOtherPayable
            {
                get => _sgstOtherPayable;
                set
                {
                    if (Equals(_sgstOtherPayable, value)) return;
                    _sgstOtherPayable = value;
                    OnPropertyChanged(nameof(SgstOtherPayable));
                }
            }

            [DefaultValue(0)]
            public double? SgstOtherPaid
            {
                get => _sgstOtherPaid;
                set
                {
                    if (Equals(_sgstOtherPaid, value)) return;
                    _sgstOtherPaid = value;
                    OnPropertyChanged(nameof(SgstOtherPaid));
                }
            }

            [DefaultValue(0)]
            public double? SgstTotalPayable
            {
                get => _sgstTotalPayable;
                set
                {
                    // Totals are stored as given. Changing SgstFeesPayable or SgstOtherPayable
                    // neither recomputes SgstTotalPayable nor raises a notification for it, so
                    // callers must keep a total consistent with its parts themselves.
                    if (Equals(_sgstTotalPayable, value)) return;
                    _sgstTotalPayable = value;
                    OnPropertyChanged(nameof(SgstTotalPayable));
                }
            }

            [DefaultValue(0)]
            public double? SgstTotalPaid
            {
                get => _sgstTotalPaid;
                set
                {
                    // Same equality guard as the other setters: repeating an assignment raises no
                    // event, so a two-way binding that writes the value back does not trigger
                    // another notification.
                    if (Equals(_sgstTotalPaid, value)) return;
                    _sgstTotalPaid = value;
                    OnPropertyChanged(nameof(SgstTotalPaid));
                }
            }

            /// <summary>
            /// These accessors route subscriptions to _propertyChanged. OnPropertyChanged reads that same
            /// delegate, so a handler added here is the one invoked.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add => _propertyChanged += value;
                // Removing a handler that was never added leaves the delegate unchanged. Removing
                // the last handler sets _propertyChanged to null, which the null-conditional call
                // in OnPropertyChanged handles.
                remove => _propertyChanged -= value;
            }

            /// <summary>
            /// Public and virtual, so any caller can raise a notification for any name, and a
            /// derived class can override it to add work around every setter's notification. By the
            /// INotifyPropertyChanged convention, a null or empty name tells listeners that all
            /// properties may have changed.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate into a local means that a handler removed on another thread
                // between the null check and the call cannot turn the invocation into a
                // NullReferenceException.
                var handler = _propertyChanged;
                handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Maps this entity to the named table. Id is the key, and Gstr9CId is marked Required for
        /// validation.
        /// </summary>
        [Table("FormGstr9CTaxPaidOffsetSummary")]
        public class TaxPaidOffsetSummary : INotifyPropertyChanged
        {
            private int _id;
            /// <summary>
            /// Id and Gstr9CId are plain ints that start at 0. On a new instance, assigning Id = 0
            /// raises nothing, while assigning Id = 7 raises one notification for "Id".
            /// </summary>
            [Key]
            public int Id
            {
                get => _id;
                set
                {
                    if (_id == value) return;
                    _id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            private int _gstr9CId;
            [Required]
            public int Gstr9CId
            {
                get => _gstr9CId;
                set
                {
                    if (_gstr9CId == value) return;
                    _gstr9CId = value;
                    OnPropertyChanged(nameof(Gstr9CId));
                }
            }

            /// <summary>
            /// A null DebitId and an empty DebitId are different values here: going from null to ""
            /// raises a notification.
            /// </summary>
            private string _debitId;
            public string DebitId
            {
                get => _debitId;
                set
                {
                    // The comparison is ordinal and case-sensitive, so changing only the letter
                    // case of DebitId counts as a change and is both stored and notified.
                    if (string.Equals(_debitId, value, StringComparison.Ordinal)) return;
                    _debitId = value;
                    OnPropertyChanged(nameof(DebitId));
                }
            }

            private int _liabilityId;
            public int LiabilityId
            {
                get => _liabilityId;
                set
                {
                    // Direct integer comparison. The same 0-start rule applies as for Id: a fresh
                    // instance ignores LiabilityId = 0.
                    if (_liabilityId == value) return;
                    _liabilityId = value;
                    OnPropertyChanged(nameof(LiabilityId));
                }
            }

            private int _transactionCode;
            public int TransactionCode
            {
                get => _transactionCode;
                set
                {
                    // TransactionCode is stored as given. No range or value check is made before
                    // storing, so any int, including negative values, is accepted.
                    if (_transactionCode == value) return;
                    _transactionCode = value;
                    OnPropertyChanged(nameof(TransactionCode));
                }
            }

            private DateTime? _transactionDate;
            /// <summary>
            /// DisplayFormat only affects how UI or formatting layers that honour it render the
            /// date: a two-digit day, a two-digit month and a four-digit year, separated by
            /// hyphens. The stored DateTime and its time of day are unchanged.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? TransactionDate
            {
                get => _transactionDate;
                set
                {
                    // DateTime equality compares ticks and ignores DateTimeKind. Assigning a value
                    // with the same ticks but a different Kind therefore returns here, so the old
                    // Kind is kept and no event fires. Null against null is also equal.
                    if (Equals(_transactionDate, value)) return;
                    _transactionDate = value;
                    OnPropertyChanged(nameof(TransactionDate));
                }
            }

            private double? _cgstTaxPaid;
            /// <summary>
            /// The six CGST amounts (tax, interest, penalty, fees, other, total) mirror the six
            /// SGST amounts further down. Each pair shares the same guard-store-notify pattern.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstTaxPaid
            {
                get => _cgstTaxPaid;
                set
                {
                    if (Equals(_cgstTaxPaid, value)) return;
                    _cgstTaxPaid = value;
                    OnPropertyChanged(nameof(CgstTaxPaid));
                }
            }

            private double? _cgstInterestPaid;
            [DefaultValue(0)]
            public double? CgstInterestPaid
            {
                get => _cgstInterestPaid;
                set
                {
                    if (Equals(_cgstInterestPaid, value)) return;
                    _cgstInterestPaid = value;
                    OnPropertyChanged(nameof(CgstInterestPaid));
                }
            }

            private double? _cgstPenaltyPaid;
            [DefaultValue(0)]
            public double? CgstPenaltyPaid
            {
                get => _cgstPenaltyPaid;
                set
                {
                    if (Equals(_cgstPenaltyPaid, value)) return;
                    _cgstPenaltyPaid = value;
                    OnPropertyChanged(nameof(CgstPenaltyPaid));
                }
            }

            private double? _cgstFeesPaid;
            [DefaultValue(0)]
            public double? CgstFeesPaid
            {
                get => _cgstFeesPaid;
                set
                {
                    if (Equals(_cgstFeesPaid, value)) return;
                    _cgstFeesPaid = value;
                    OnPropertyChanged(nameof(CgstFeesPaid));
                }
            }

            private double? _cgstOtherPaid;
            [DefaultValue(0)]
            public double? CgstOtherPaid
            {
                get => _cgstOtherPaid;
                set
                {
                    if (Equals(_cgstOtherPaid, value)) return;
                    _cgstOtherPaid = value;
                    OnPropertyChanged(nameof(CgstOtherPaid));
                }
            }

            private double? _cgstTotalPaid;
            [DefaultValue(0)]
            public double? CgstTotalPaid
            {
                get => _cgstTotalPaid;
                set
                {
                    // CgstTotalPaid is not derived from the CGST parts above. For example, setting
                    // CgstTaxPaid to 100 and CgstInterestPaid to 5 leaves CgstTotalPaid at
                    // whatever was last assigned, possibly null.
                    if (Equals(_cgstTotalPaid, value)) return;
                    _cgstTotalPaid = value;
                    OnPropertyChanged(nameof(CgstTotalPaid));
                }
            }

            private double? _sgstTaxPaid;
            [DefaultValue(0)]
            public double? SgstTaxPaid
            {
                get => _sgstTaxPaid;
                set
                {
                    // The SGST group repeats the CGST layout field for field. A change to one tax
                    // head never touches or notifies the matching property of the other head.
                    if (Equals(_sgstTaxPaid, value)) return;
                    _sgstTaxPaid = value;
                    OnPropertyChanged(nameof(SgstTaxPaid));
                }
            }

            private double? _sgstInterestPaid;
            [DefaultValue(0)]
            public double? SgstInterestPaid
            {
                get => _sgstInterestPaid;
                set
                {
                    if (Equals(_sgstInterestPaid, value)) return;
                    _sgstInterestPaid = value;
                    OnPropertyChanged(nameof(SgstInterestPaid));
                }
            }

            private double? _sgstPenaltyPaid;
            [DefaultValue(0)]
            public double? SgstPenaltyPaid
            {
                get => _sgstPenaltyPaid;
                set
                {
                    if (Equals(_sgstPenaltyPaid, value)) return;
                    _sgstPenaltyPaid = value;
                    OnPropertyChanged(nameof(SgstPenaltyPaid));
                }
            }

            private double? _sgstFeesPaid;
            [DefaultValue(0)]
            public double? SgstFeesPaid
            {
                get => _sgstFeesPaid;
                set
                {
                    if (Equals(_sgstFeesPaid, value)) return;
                    _sgstFeesPaid = value;
                    OnPropertyChanged(nameof(SgstFeesPaid));
                }
            }

            private double? _sgstOtherPaid;
            [DefaultValue(0)]
            public double? SgstOtherPaid
            {
                get => _sgstOtherPaid;
                set
                {
                    if (Equals(_sgstOtherPaid, value)) return;
                    _sgstOtherPaid = value;
                    OnPropertyChanged(nameof(SgstOtherPaid));
                }
            }

            private double? _sgstTotalPaid;
            [DefaultValue(0)]
            public double? SgstTotalPaid
            {
                get => _sgstTotalPaid;
                set
                {
                    // Like every other setter, this one notifies only its own name. A listener
                    // that displays a total must subscribe to the parts too if it needs to react
                    // to them.
                    if (Equals(_sgstTotalPaid, value)) return;
                    _sgstTotalPaid = value;
                    OnPropertyChanged(nameof(SgstTotalPaid));
                }
            }

            /// <summary>
            /// The field: target puts NonSerialized on the compiler-generated delegate field behind
            /// this event. Subscribers are then left out of field-based serialization, just as the
            /// explicit field does in TaxPayableAndOffsetLiability.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                // The local copy keeps the null check and the invocation on one delegate instance,
                // even if handlers change concurrently.
                var handler = PropertyChanged;
                handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [Table("FormGstr9CAuditorRecommendationOnAdditionalLiability")]
        public partial class AuditorRecommendationOnAdditionalLiability : INotifyPropertyChanged
        {
            /// <summary>
            /// Mapped to its own table with Id as the key. Its amounts come in groups of five per
            /// bucket: a value followed by CGST, SGST, IGST and cess paid by cash, each a nullable
            /// double.
            /// </summary>
            private int _id;
            [Key]
            public int Id
            {
                get => _id;
                set
                {
                    if (_id == value) return;
                    _id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            private int _gstr9CId;
            [Required]
            public int Gstr9CId
            {
                get => _gstr9CId;
                set
                {
                    // Gstr9CId is an int, so it can never be null. An unassigned instance holds 0
                    // and raises nothing if 0 is assigned.
                    if (_gstr9CId == value) return;
                    _gstr9CId = value;
                    OnPropertyChanged(nameof(Gstr9CId));
                }
            }

            /// <summary>
            /// Value5Percent begins the first bucket. The four properties after it hold the
            /// per-head cash amounts for the same bucket and are set independently; none is
            /// computed from Value5Percent.
            /// </summary>
            private double? _value5Percent;
            [DefaultValue(0)]
            public double? Value5Percent
            {
                get => _value5Percent;
                set
                {
                    if (Equals(_value5Percent, value)) return;
                    _value5Percent = value;
                    OnPropertyChanged(nameof(Value5Percent));
                }
            }

            private double? _cgstPaidByCash5Percent;
            [DefaultValue(0)]
            public double? CgstPaidByCash5Percent
            {
                get => _cgstPaidByCash5Percent;
                set
                {
                    if (Equals(_cgstPaidByCash5Percent, value)) return;
                    _cgstPaidByCash5Percent = value;
                    OnPropertyChanged(nameof(CgstPaidByCash5Percent));
                }
            }

            private double? _sgstPaidByCash5Percent;
            [DefaultValue(0)]
            public double? SgstPaidByCash5Percent
            {
                get => _sgstPaidByCash5Percent;
                set
                {
                    if (Equals(_sgstPaidByCash5Percent, value)) return;
                    _sgstPaidByCash5Percent = value;
                    OnPropertyChanged(nameof(SgstPaidByCash5Percent));
                }
            }

            private double? _igstPaidByCash5Percent;
            [DefaultValue(0)]
            public double? IgstPaidByCash5Percent
            {
                get => _igstPaidByCash5Percent;
                set
                {
                    if (Equals(_igstPaidByCash5Percent, value)) return;
                    _igstPaidByCash5Percent = value;
                    OnPropertyChanged(nameof(IgstPaidByCash5Percent));
                }
            }

            private double? _cessPaidByCash5Percent;
            [DefaultValue(0)]
            public double? CessPaidByCash5Percent
            {
                get => _cessPaidByCash5Percent;
                set
                {
                    if (Equals(_cessPaidByCash5Percent, value)) return;
                    _cessPaidByCash5Percent = value;
                    OnPropertyChanged(nameof(CessPaidByCash5Percent));
                }
            }

            /// <summary>
            /// The 6Percent bucket repeats the 5Percent layout. Each property notifies only its own
            /// name, so the CGST, SGST, IGST and cess entries of a bucket can be changed one at a
            /// time.
            /// </summary>
            private double? _value6Percent;
            [DefaultValue(0)]
            public double? Value6Percent
            {
                get => _value6Percent;
                set
                {
                    if (Equals(_value6Percent, value)) return;
                    _value6Percent = value;
                    OnPropertyChanged(nameof(Value6Percent));
                }
            }

            private double? _cgstPaidByCash6Percent;
            [DefaultValue(0)]
            public double? CgstPaidByCash6Percent
            {
                get => _cgstPaidByCash6Percent;
                set
                {
                    if (Equals(_cgstPaidByCash6Percent, value)) return;
                    _cgstPaidByCash6Percent = value;
                    OnPropertyChanged(nameof(CgstPaidByCash6Percent));
                }
            }

            private double? _sgstPaidByCash6Percent;
            [DefaultValue(0)]
            public double? SgstPaidByCash6Percent
            {
                get => _sgstPaidByCash6Percent;
                set
                {
                    if (Equals(_sgstPaidByCash6Percent, value)) return;
                    _sgstPaidByCash6Percent = value;
                    OnPropertyChanged(nameof(SgstPaidByCash6Percent));
                }
            }

            /// <summary>
            /// The remaining backing fields keep the same five-per-bucket order for each suffix: a
            /// value, then CGST, SGST, IGST and cess. The suffixes include rate-named buckets
            /// followed by Interest, LateFee, Penalty, Others and ErroneousRefund. Like the fields
            /// above, each starts as null.
            /// </summary>
            private double? _igstPaidByCash6Percent;
            private double? _cessPaidByCash6Percent;
            private double? _value7Percent;
            private double? _cgstPaidByCash7Percent;
            private double? _sgstPaidByCash7Percent;
            private double? _igstPaidByCash7Percent;
            private double? _cessPaidByCash7Percent;
            private double? _value8Percent;
            private double? _cgstPaidByCash8Percent;
            private double? _sgstPaidByCash8Percent;
            private double? _igstPaidByCash8Percent;
            private double? _cessPaidByCash8Percent;
            private double? _value9Percent;
            private double? _cgstPaidByCash9Percent;
            private double? _sgstPaidByCash9Percent;
            private double? _igstPaidByCash9Percent;
            private double? _cessPaidByCash9Percent;
            private double? _value10Percent;
            private double? _cgstPaidByCash10Percent;
            private double? _sgstPaidByCash10Percent;
            private double? _igstPaidByCash10Percent;
            private double? _cessPaidByCash10Percent;
            private double? _value12Percent;
            private double? _cgstPaidByCash12Percent;
            private double? _sgstPaidByCash12Percent;
            private double? _igstPaidByCash12Percent;
            private double? _cessPaidByCash12Percent;
            private double? _value14Percent;
            private double? _cgstPaidByCash14Percent;
            private double? _sgstPaidByCash14Percent;
            private double? _igstPaidByCash14Percent;
            private double? _cessPaidByCash14Percent;
            private double? _value18Percent;
            private double? _cgstPaidByCash18Percent;
            private double? _sgstPaidByCash18Percent;
            private double? _igstPaidByCash18Percent;
            private double? _cessPaidByCash18Percent;
            private double? _value28Percent;
            private double? _cgstPaidByCash28Percent;
            private double? _sgstPaidByCash28Percent;
            private double? _igstPaidByCash28Percent;
            private double? _cessPaidByCash28Percent;
            private double? _value3Percent;
            private double? _cgstPaidByCash3Percent;
            private double? _sgstPaidByCash3Percent;
            private double? _igstPaidByCash3Percent;
            private double? _cessPaidByCash3Percent;
            private double? _value025Percent;
            private double? _cgstPaidByCash025Percent;
            private double? _sgstPaidByCash025Percent;
            private double? _igstPaidByCash025Percent;
            private double? _cessPaidByCash025Percent;
            private double? _value01Percent;
            private double? _cgstPaidByCash01Percent;
            private double? _sgstPaidByCash01Percent;
            private double? _igstPaidByCash01Percent;
            private double? _cessPaidByCash01Percent;
            /// <summary>
            /// The non-rate buckets from Interest onward follow the rate buckets with the same
            /// five-field shape, so code that walks buckets by name can treat them uniformly.
            /// </summary>
            private double? _valueInterest;
            private double? _cgstPaidByCashInterest;
            private double? _sgstPaidByCashInterest;
            private double? _igstPaidByCashInterest;
            private double? _cessPaidByCashInterest;
            private double? _valueLateFee;
            private double? _cgstPaidByCashLateFee;
            private double? _sgstPaidByCashLateFee;
            private double? _igstPaidByCashLateFee;
            private double? _cessPaidByCashLateFee;
            private double? _valuePenalty;
            private double? _cgstPaidByCashPenalty;
            private double? _sgstPaidByCashPenalty;
            private double? _igstPaidByCashPenalty;
            private double? _cessPaidByCashPenalty;
            private double? _valueOthers;
            private double? _cgstPaidByCashOthers;
            private double? _sgstPaidByCashOthers;
            private double? _igstPaidByCashOthers;
            private double? _cessPaidByCashOthers;
            private double? _valueErroneousRefund;
            private double? _cgstPaidByCashErroneousRefund;
            private double? _sgstPaidByCashErroneousRefund;
            private double? _igstPaidByCashErroneousRefund;
            private double? _cessPaidByCashErroneousRefund;
            /// <summary>
            /// The clause fields are nullable strings that start as null. Null and empty text are
            /// different values, and nothing here trims or length-checks them.
            /// </summary>
            private string _additionalClausePertainingToLateDeclarationGstr7937;
            private string _additionalClausePertainingToClaimOfNotReversedItc;
            private string _additionalClausePertainingToReversalOfItcOn56Percent;
            private string _additionalClausePertainingToTdsGstr7CreditMismatchProvisions;
            private string _additionalClausePertainingToMissingReconciliationStatements;
            private string _additionalClausePertainingToNonCreationOfEWb;
            private string _additionalClausePertainingToRcmItcUtilized;
            private string _additionalClausePertainingToAdvanceRuling;
            private string _additionalClausePertainingToMissingComputationOfExchangeRateFluctuation;
            private string _additionalClauseTouchingUponManualHandlingOfCertainWorkingFiles;
            private string _additionalClausePertainingToItcForGstr2B;
            private string _otherAdditionalClauseTaxpayerLiableToPay;
            /// <summary>
            /// Four free-text remark slots, numbered one to four, with no ordering or dependency
            /// between them in the code shown.
            /// </summary>
            private string _additionalRemarks1;
            private string _additionalRemarks2;
            private string _additionalRemarks3;
            private string _additionalRemarks4;

            /// <summary>
            /// As in TaxPaidOffsetSummary, NonSerialized is applied to the generated delegate
            /// field, so field-based serialization keeps only the data values.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Called by each setter after its field is written, with the property name from
            /// nameof. Renaming a property therefore updates the notified name as well.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                var handler = PropertyChanged;
                // With no subscribers the delegate is null and the call does nothing. With
                // several, they run in subscription order on the calling thread, and an exception
                // from one stops the rest.
                handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
