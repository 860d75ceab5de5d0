/*
 * Defines change-notifying data classes nested inside the partial Gstr9C class.
 * ItcCashBalanceDetails and TaxPayableAndOffsetLiability carry data-annotation table, key and
 * display metadata. Every property setter follows one path: it compares the incoming value with
 * its private backing field, returns early when they are equal, and otherwise stores the value and
 * calls OnPropertyChanged with the property's name as a string.
 * Table16TaxPayableOnUnReconciledDifferenceInItc holds only the notification plumbing. The other
 * two classes hold plain amounts that no code here cross-checks or totals. Each instance keeps its
 * own state, and setters may be called in any order.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.API;


namespace EvviTo.Core
{
    public partial class Gstr9C:INotifyPropertyChanged
    {
        #region Table16
        public partial class Table16TaxPayableOnUnReconciledDifferenceInItc : INotifyPropertyChanged
        {


            #region Notify Property Changed
            /// <summary>
            /// The field target applies NonSerialized to the compiler-generated delegate field
            /// behind the event, so binary serialization of this object skips its subscribers
            /// instead of trying to serialize every listener attached to it.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises PropertyChanged with this instance as sender and the given name. The name is
            /// passed through unchecked, so a misspelled string still raises the event, but
            /// bindings listening for the real property name will not react. Derived classes may
            /// override it to add work around the notification.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local first means that a subscriber removed on another
                // thread between the null test and the call cannot turn the invocation into a
                // NullReferenceException.
                PropertyChangedEventHandler handler = PropertyChanged;
                // With no subscribers nothing happens. Otherwise a fresh PropertyChangedEventArgs
                // is allocated for each raise, and handlers run synchronously on the caller's
                // thread in subscription order.
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion Notify Property Changed
        }
        #endregion Table16
        #region ITC Cash Balance
        /// <summary>
        /// The Table attribute maps this class to the named table for any data-annotation-aware
        /// mapper, so renaming the string changes which table rows are read from and written to.
        /// </summary>
        [Table("FormGstr9CITCCashBalanceDetails")]
        public class ItcCashBalanceDetails : INotifyPropertyChanged
        {
            #region Properties
            /// <summary>
            /// Backing field for Id. The setter below guards it, so assigning the current value is
            /// a silent no-op.
            /// </summary>
            private int _Id;
            /// <summary>
            /// Key marks Id as the primary key. On a new instance it starts at 0 until it is
            /// assigned or filled in by storage.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _Id; }
                set
                {
                    // The early return suppresses notifications for unchanged values. For example,
                    // Id 5 set to 5 raises nothing, while 5 set to 6 stores 6 and raises "Id"
                    // once.
                    if (_Id == value)
                        return;

                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }
            private int _Gstr9CId;
            /// <summary>
            /// Required on a non-nullable int always passes validation, because 0 is still a value.
            /// An instance whose Gstr9CId was never set therefore validates with 0.
            /// </summary>
            [Required]
            public int Gstr9CId
            {
                get { return _Gstr9CId; }
                set
                {
                    if (_Gstr9CId == value)
                        return;

                    _Gstr9CId = value;
                    OnPropertyChanged("Gstr9CId");
                }
            }
            /// <summary>
            /// The setter compares with StringComparison.Ordinal, which is case-sensitive and
            /// culture-independent.
            /// </summary>
            private string _GSTIN;
            public string GSTIN
            {
                get { return _GSTIN; }
                set
                {
                    // Two nulls count as equal, but null and "" do not, so setting "" on a fresh
                    // instance raises "GSTIN". Changing "ab" to "AB" also raises the event,
                    // because the case differs.
                    if (string.Equals(_GSTIN, value, StringComparison.Ordinal))
                        return;

                    _GSTIN = value;
                    OnPropertyChanged("GSTIN");
                }
            }
            /// <summary>
            /// The balance date is kept as free text, not a DateTime. Nothing here parses or checks
            /// its format, so any string, including null, is accepted and notified.
            /// </summary>
            private string _BalanceAsOnDate;
            public string BalanceAsOnDate
            {
                get { return _BalanceAsOnDate; }
                set
                {
                    if (string.Equals(_BalanceAsOnDate, value, StringComparison.Ordinal))
                        return;

                    _BalanceAsOnDate = value;
                    OnPropertyChanged("BalanceAsOnDate");
                }
            }
            /// <summary>
            /// Nullable amount in which null means no value at all, distinct from 0. Sums or
            /// comparisons done elsewhere have to decide how to treat null.
            /// </summary>
            private double? _Cash_IgstTotalBalance;

            /// <summary>
            /// DefaultValue is descriptive metadata only and does not initialize the field. A new
            /// instance reports null here, not 0, until something assigns it.
            /// </summary>
            [DefaultValue(0)]
            public double? Cash_IgstTotalBalance
            {
                get { return _Cash_IgstTotalBalance; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and a null and a value as
                    // different, so setting 0 on a fresh instance raises the event. It uses
                    // double.Equals, so NaN set twice raises only once, and 0.0 followed by -0.0
                    // raises nothing.
                    if (Nullable.Equals(_Cash_IgstTotalBalance, value))
                        return;

                    _Cash_IgstTotalBalance = value;
                    OnPropertyChanged("Cash_IgstTotalBalance");
                }
            }
            /// <summary>
            /// The four *TotalBalance properties are stored values, independent of the
            /// per-component amounts below. No code in this class recomputes a total when a
            /// component changes.
            /// </summary>
            private double? _Cash_CgstTotalBalance;
            [DefaultValue(0)]
            public double? Cash_CgstTotalBalance
            {
                get { return _Cash_CgstTotalBalance; }
                set
                {
                    if (Nullable.Equals(_Cash_CgstTotalBalance, value))
                        return;

                    _Cash_CgstTotalBalance = value;
                    OnPropertyChanged("Cash_CgstTotalBalance");
                }
            }
            private double? _Cash_SgstTotalBalance;
            [DefaultValue(0)]
            public double? Cash_SgstTotalBalance
            {
                get { return _Cash_SgstTotalBalance; }
                set
                {
                    if (Nullable.Equals(_Cash_SgstTotalBalance, value))
                        return;

                    _Cash_SgstTotalBalance = value;
                    OnPropertyChanged("Cash_SgstTotalBalance");
                }
            }
            private double? _Cash_CessTotalBalance;
            [DefaultValue(0)]
            public double? Cash_CessTotalBalance
            {
                get { return _Cash_CessTotalBalance; }
                set
                {
                    if (Nullable.Equals(_Cash_CessTotalBalance, value))
                        return;

                    _Cash_CessTotalBalance = value;
                    OnPropertyChanged("Cash_CessTotalBalance");
                }
            }
            /// <summary>
            /// Starts a grid of four heads (Igst, Cgst, Sgst, Cess) by five components (Tax,
            /// Interest, Penality, Fee, Other), which gives twenty nullable amounts with identical
            /// setter logic.
            /// </summary>
            private double? _Cash_IgstTax;
            [DefaultValue(0)]
            public double? Cash_IgstTax
            {
                get { return _Cash_IgstTax; }
                set
                {
                    if (Nullable.Equals(_Cash_IgstTax, value))
                        return;

                    _Cash_IgstTax = value;
                    OnPropertyChanged("Cash_IgstTax");
                }
            }
            /// <summary>
            /// Same equality guard as the other amounts. Changing 10.5 to 10.5 raises nothing, and
            /// changing it to null raises "Cash_IgstInterest".
            /// </summary>
            private double? _Cash_IgstInterest;
            [DefaultValue(0)]
            public double? Cash_IgstInterest
            {
                get { return _Cash_IgstInterest; }
                set
                {
                    if (Nullable.Equals(_Cash_IgstInterest, value))
                        return;

                    _Cash_IgstInterest = value;
                    OnPropertyChanged("Cash_IgstInterest");
                }
            }
            private double? _Cash_IgstPenality;
            [DefaultValue(0)]
            public double? Cash_IgstPenality
            {
                get { return _Cash_IgstPenality; }
                set
                {
                    if (Nullable.Equals(_Cash_IgstPenality, value))
                        return;

                    _Cash_IgstPenality = value;
                    OnPropertyChanged("Cash_IgstPenality");
                }
            }
            private double? _Cash_IgstFee;
            [DefaultValue(0)]
            public double? Cash_IgstFee
            {
                get { return _Cash_IgstFee; }
                set
                {
                    if (Nullable.Equals(_Cash_IgstFee, value))
                        return;

                    _Cash_IgstFee = value;
                    OnPropertyChanged("Cash_IgstFee");
                }
            }
            private double? _Cash_IgstOther;
            [DefaultValue(0)]
            public double? Cash_IgstOther
            {
                get { return _Cash_IgstOther; }
                set
                {
                    if (Nullable.Equals(_Cash_IgstOther, value))
                        return;

                    _Cash_IgstOther = value;
                    OnPropertyChanged("Cash_IgstOther");
                }
            }
            /// <summary>
            /// The Cgst components follow, in the same component order as the Igst block above.
            /// </summary>
            private double? _Cash_CgstTax;
            [DefaultValue(0)]
            public double? Cash_CgstTax
            {
                get { return _Cash_CgstTax; }
                set
                {
                    if (Nullable.Equals(_Cash_CgstTax, value))
                        return;

                    _Cash_CgstTax = value;
                    OnPropertyChanged("Cash_CgstTax");
                }
            }
            private double? _Cash_CgstInterest;
            [DefaultValue(0)]
            public double? Cash_CgstInterest
            {
                get { return _Cash_CgstInterest; }
                set
                {
                    if (Nullable.Equals(_Cash_CgstInterest, value))
                        return;

                    _Cash_CgstInterest = value;
                    OnPropertyChanged("Cash_CgstInterest");
                }
            }
            /// <summary>
            /// The notification string must match the property name exactly as spelled here,
            /// "Cash_CgstPenality", or bound views will not refresh.
            /// </summary>
            private double? _Cash_CgstPenality;
            [DefaultValue(0)]
            public double? Cash_CgstPenality
            {
                get { return _Cash_CgstPenality; }
                set
                {
                    if (Nullable.Equals(_Cash_CgstPenality, value))
                        return;

                    _Cash_CgstPenality = value;
                    OnPropertyChanged("Cash_CgstPenality");
                }
            }
            private double? _Cash_CgstFee;
            [DefaultValue(0)]
            public double? Cash_CgstFee
            {
                get { return _Cash_CgstFee; }
                set
                {
                    if (Nullable.Equals(_Cash_CgstFee, value))
                        return;

                    _Cash_CgstFee = value;
                    OnPropertyChanged("Cash_CgstFee");
                }
            }
            private double? _Cash_CgstOther;
            [DefaultValue(0)]
            public double? Cash_CgstOther
            {
                get { return _Cash_CgstOther; }
                set
                {
                    if (Nullable.Equals(_Cash_CgstOther, value))
                        return;

                    _Cash_CgstOther = value;
                    OnPropertyChanged("Cash_CgstOther");
                }
            }
            /// <summary>
            /// The Sgst components follow, using the same five-component pattern and guard.
            /// </summary>
            private double? _Cash_SgstTax;
            [DefaultValue(0)]
            public double? Cash_SgstTax
            {
                get { return _Cash_SgstTax; }
                set
                {
                    if (Nullable.Equals(_Cash_SgstTax, value))
                        return;

                    _Cash_SgstTax = value;
                    OnPropertyChanged("Cash_SgstTax");
                }
            }
            private double? _Cash_SgstInterest;
            [DefaultValue(0)]
            public double? Cash_SgstInterest
            {
                get { return _Cash_SgstInterest; }
                set
                {
                    if (Nullable.Equals(_Cash_SgstInterest, value))
                        return;

                    _Cash_SgstInterest = value;
                    OnPropertyChanged("Cash_SgstInterest");
                }
            }
            private double? _Cash_SgstPenality;
            [DefaultValue(0)]
            public double? Cash_SgstPenality
            {
                get { return _Cash_SgstPenality; }
                set
                {
                    if (Nullable.Equals(_Cash_SgstPenality, value))
                        return;

                    _Cash_SgstPenality = value;
                    OnPropertyChanged("Cash_SgstPenality");
                }
            }
            private double? _Cash_SgstFee;
            [DefaultValue(0)]
            public double? Cash_SgstFee
            {
                get { return _Cash_SgstFee; }
                set
                {
                    if (Nullable.Equals(_Cash_SgstFee, value))
                        return;

                    _Cash_SgstFee = value;
                    OnPropertyChanged("Cash_SgstFee");
                }
            }
            private double? _Cash_SgstOther;
            [DefaultValue(0)]
            public double? Cash_SgstOther
            {
                get { return _Cash_SgstOther; }
                set
                {
                    if (Nullable.Equals(_Cash_SgstOther, value))
                        return;

                    _Cash_SgstOther = value;
                    OnPropertyChanged("Cash_SgstOther");
                }
            }
            /// <summary>
            /// The Cess components follow, which completes the grid. The Cess total above is not
            /// derived from these five values.
            /// </summary>
            private double? _Cash_CessTax;
            [DefaultValue(0)]
            public double? Cash_CessTax
            {
                get { return _Cash_CessTax; }
                set
                {
                    if (Nullable.Equals(_Cash_CessTax, value))
                        return;

                    _Cash_CessTax = value;
                    OnPropertyChanged("Cash_CessTax");
                }
            }
            private double? _Cash_CessInterest;
            [DefaultValue(0)]
            public double? Cash_CessInterest
            {
                get { return _Cash_CessInterest; }
                set
                {
                    if (Nullable.Equals(_Cash_CessInterest, value))
                        return;

                    _Cash_CessInterest = value;
                    OnPropertyChanged("Cash_CessInterest");
                }
            }
            private double? _Cash_CessPenality;
            [DefaultValue(0)]
            public double? Cash_CessPenality
            {
                get { return _Cash_CessPenality; }
                set
                {
                    if (Nullable.Equals(_Cash_CessPenality, value))
                        return;

                    _Cash_CessPenality = value;
                    OnPropertyChanged("Cash_CessPenality");
                }
            }
            private double? _Cash_CessFee;
            [DefaultValue(0)]
            public double? Cash_CessFee
            {
                get { return _Cash_CessFee; }
                set
                {
                    if (Nullable.Equals(_Cash_CessFee, value))
                        return;

                    _Cash_CessFee = value;
                    OnPropertyChanged("Cash_CessFee");
                }
            }
            /// <summary>
            /// Last amount in the class. Adding a new amount means copying this field, guard and
            /// notification trio, with the string matching the new property name.
            /// </summary>
            private double? _Cash_CessOther;
            [DefaultValue(0)]
            public double? Cash_CessOther
            {
                get { return _Cash_CessOther; }
                set
                {
                    if (Nullable.Equals(_Cash_CessOther, value))
                        return;

                    _Cash_CessOther = value;
                    OnPropertyChanged("Cash_CessOther");
                }
            }
            #endregion
            #region Notify Property Changed
            /// <summary>
            /// Same event plumbing as the Table16 class. Because of the attribute, subscribers are
            /// excluded from binary serialization of a cash balance row.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises PropertyChanged for this row. Every setter in this class routes through here
            /// after storing its new value.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Local copy so that a concurrent unsubscribe between the check and the call
                // cannot leave a null delegate to invoke.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion Notify Property Changed
        }
        #endregion ITC Cash Balance
        #region Table17 TaxPayableAndOffsetLiability 
        [Table("FormGstr9CTaxPayableAndOffsetLiability")]
        public partial class TaxPayableAndOffsetLiability : INotifyPropertyChanged
        {
            #region Properties
            /// <summary>
            /// Primary key backing field for a liability row. The guarded setter raises "Id" only
            /// when the value actually changes.
            /// </summary>
            private int _Id;
            [Key]
            public int Id
            {
                get { return _Id; }
                set
                {
                    if (_Id == value)
                        return;

                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }
            /// <summary>
            /// Integer reference held by each liability row. It has no Required attribute and no
            /// validation here, so 0 is stored like any other value.
            /// </summary>
            private int _Gstr9CId;

            public int Gstr9CId
            {
                get { return _Gstr9CId; }
                set
                {
                    if (_Gstr9CId == value)
                        return;

                    _Gstr9CId = value;
                    OnPropertyChanged("Gstr9CId");
                }
            }
            /// <summary>
            /// Stored and notified as given. No range or uniqueness check is made in this class, so
            /// duplicate values across rows are accepted.
            /// </summary>
            private int _LiabilityId;
            public int LiabilityId
            {
                get { return _LiabilityId; }
                set
                {
                    if (_LiabilityId == value)
                        return;

                    _LiabilityId = value;
                    OnPropertyChanged("LiabilityId");
                }
            }
            /// <summary>
            /// Plain integer code. Any value, including 0 or a negative number, is accepted without
            /// mapping or validation.
            /// </summary>
            private int _TransactionCode;
            public int TransactionCode
            {
                get { return _TransactionCode; }
                set
                {
                    if (_TransactionCode == value)
                        return;

                    _TransactionCode = value;
                    OnPropertyChanged("TransactionCode");
                }
            }

            /// <summary>
            /// Nullable transaction date, with null meaning the date is not set.
            /// </summary>
            private DateTime? _TransactionDate;
            /// <summary>
            /// DisplayFormat affects only how bound views render the value, as
            /// day-month-four-digit-year. The stored DateTime keeps its full time part.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]

            public DateTime? TransactionDate
            {
                get { return _TransactionDate; }
                set
                {
                    // The lifted == on DateTime? is true when both are null and, when both have
                    // values, compares ticks only and ignores Kind. A new value that differs from
                    // the old one only in Kind is therefore not stored and raises no event.
                    if (_TransactionDate == value)
                        return;

                    _TransactionDate = value;
                    OnPropertyChanged("TransactionDate");
                }
            }
            /// <summary>
            /// The Cgst block pairs a Payable and a Paid amount for each of Tax, Interest, Penalty,
            /// Fees and Other, followed by a Total pair. All of them are nullable with the same
            /// equality guard.
            /// </summary>
            private double? _CgstTaxPayable;
            [DefaultValue(0)]
            public double? CgstTaxPayable
            {
                get { return _CgstTaxPayable; }
                set
                {
                    // A change from null to 0 counts as a change and raises "CgstTaxPayable". A
                    // change from 0.0 to -0.0 does not.
                    if (Nullable.Equals(_CgstTaxPayable, value))
                        return;

                    _CgstTaxPayable = value;
                    OnPropertyChanged("CgstTaxPayable");
                }
            }
            /// <summary>
            /// Paid is stored independently of Payable. Nothing here limits Paid to Payable, so a
            /// paid amount above the payable one is kept as given.
            /// </summary>
            private double? _CgstTaxPaid;
            [DefaultValue(0)]
            public double? CgstTaxPaid
            {
                get { return _CgstTaxPaid; }
                set
                {
                    if (Nullable.Equals(_CgstTaxPaid, value))
                        return;

                    _CgstTaxPaid = value;
                    OnPropertyChanged("CgstTaxPaid");
                }
            }
            private double? _CgstInterestPayable;
            [DefaultValue(0)]
            public double? CgstInterestPayable
            {
                get { return _CgstInterestPayable; }
                set
                {
                    if (Nullable.Equals(_CgstInterestPayable, value))
                        return;

                    _CgstInterestPayable = value;
                    OnPropertyChanged("CgstInterestPayable");
                }
            }
            /// <summary>
            /// The string passed to OnPropertyChanged is "CgstIntrestPaid", matching this
            /// property's spelling rather than the Sgst counterpart's. Any rename must change the
            /// property and the string together.
            /// </summary>
            private double? _CgstIntrestPaid;
            [DefaultValue(0)]
            public double? CgstIntrestPaid
            {
                get { return _CgstIntrestPaid; }
                set
                {
                    if (Nullable.Equals(_CgstIntrestPaid, value))
                        return;

                    _CgstIntrestPaid = value;
                    OnPropertyChanged("CgstIntrestPaid");
                }
            }
            private double? _CgstPenaltyPayable;
            [DefaultValue(0)]
            public double? CgstPenaltyPayable
            {
                get { return _CgstPenaltyPayable; }
                set
                {
                    if (Nullable.Equals(_CgstPenaltyPayable, value))
                        return;

                    _CgstPenaltyPayable = value;
                    OnPropertyChanged("CgstPenaltyPayable");
                }
            }
            private double? _CgstPenaltyPaid;
            [DefaultValue(0)]
            public double? CgstPenaltyPaid
            {
                get { return _CgstPenaltyPaid; }
                set
                {
                    if (Nullable.Equals(_CgstPenaltyPaid, value))
                        return;

                    _CgstPenaltyPaid = value;
                    OnPropertyChanged("CgstPenaltyPaid");
                }
            }
            /// <summary>
            /// Fees pair for Cgst. The same guard and notification pattern is used as for tax,
            /// interest and penalty.
            /// </summary>
            private double? _CgstFeesPayable;
            [DefaultValue(0)]
            public double? CgstFeesPayable
            {
                get { return _CgstFeesPayable; }
                set
                {
                    if (Nullable.Equals(_CgstFeesPayable, value))
                        return;

                    _CgstFeesPayable = value;
                    OnPropertyChanged("CgstFeesPayable");
                }
            }
            private double? _CgstFeesPaid;
            [DefaultValue(0)]
            public double? CgstFeesPaid
            {
                get { return _CgstFeesPaid; }
                set
                {
                    if (Nullable.Equals(_CgstFeesPaid, value))
                        return;

                    _CgstFeesPaid = value;
                    OnPropertyChanged("CgstFeesPaid");
                }
            }
            /// <summary>
            /// Other pair for Cgst, which holds any Cgst amount outside the four named components.
            /// </summary>
            private double? _CgstOtherPayable;
            [DefaultValue(0)]
            public double? CgstOtherPayable
            {
                get { return _CgstOtherPayable; }
                set
                {
                    if (Nullable.Equals(_CgstOtherPayable, value))
                        return;

                    _CgstOtherPayable = value;
                    OnPropertyChanged("CgstOtherPayable");
                }
            }
            private double? _CgstOtherPaid;
            [DefaultValue(0)]
            public double? CgstOtherPaid
            {
                get { return _CgstOtherPaid; }
                set
                {
                    if (Nullable.Equals(_CgstOtherPaid, value))
                        return;

                    _CgstOtherPaid = value;
                    OnPropertyChanged("CgstOtherPaid");
                }
            }
            /// <summary>
            /// Total payable is a stored value, not a computed one. Setting the Cgst components
            /// does not update it, so whoever fills this row must keep it consistent.
            /// </summary>
            private double? _CgstTotalPayable;
            [DefaultValue(0)]
            public double? CgstTotalPayable
            {
                get { return _CgstTotalPayable; }
                set
                {
                    if (Nullable.Equals(_CgstTotalPayable, value))
                        return;

                    _CgstTotalPayable = value;
                    OnPropertyChanged("CgstTotalPayable");
                }
            }
            /// <summary>
            /// Total paid is likewise stored directly. For example, Cgst paid amounts of 100 and 20
            /// leave this at null or whatever was last assigned, not 120.
            /// </summary>
            private double? _CgstTotalPaid;
            [DefaultValue(0)]
            public double? CgstTotalPaid
            {
                get { return _CgstTotalPaid; }
                set
                {
                    if (Nullable.Equals(_CgstTotalPaid, value))
                        return;

                    _CgstTotalPaid = value;
                    OnPropertyChanged("CgstTotalPaid");
                }
            }
            #endregion
            #region SGST
            /// <summary>
            /// The Sgst block repeats the Cgst payable/paid pattern for Tax, Interest and Penalty,
            /// with identical nullable equality guards and name-string notifications.
            /// </summary>
            private double? _SgstTaxPayable;
            [DefaultValue(0)]
            public double? SgstTaxPayable
            {
                get { return _SgstTaxPayable; }
                set
                {
                    if (Nullable.Equals(_SgstTaxPayable, value))
                        return;

                    _SgstTaxPayable = value;
                    OnPropertyChanged("SgstTaxPayable");
                }
            }
            private double? _SgstTaxPaid;
            [DefaultValue(0)]
            public double? SgstTaxPaid
            {
                get { return _SgstTaxPaid; }
                set
                {
                    if (Nullable.Equals(_SgstTaxPaid, value))
                        return;

                    _SgstTaxPaid = value;
                    OnPropertyChanged("SgstTaxPaid");
                }
            }
            /// <summary>
            /// Interest payable for Sgst. Setting it raises "SgstInterestPayable" only when the
            /// value differs from the stored one.
            /// </summary>
            private double? _SgstInterestPayable;
            [DefaultValue(0)]
            public double? SgstInterestPayable
            {
                get { return _SgstInterestPayable; }
                set
                {
                    if (Nullable.Equals(_SgstInterestPayable, value))
                        return;

                    _SgstInterestPayable = value;
                    OnPropertyChanged("SgstInterestPayable");
                }
            }
            /// <summary>
            /// Interest paid for Sgst. The notification string follows this property's spelling
            /// exactly.
            /// </summary>
            private double? _SgstInterestPaid;
            [DefaultValue(0)]
            public double? SgstInterestPaid
            {
                get { return _SgstInterestPaid; }
                set
                {
                    if (Nullable.Equals(_SgstInterestPaid, value))
                        return;

                    _SgstInterestPaid = value;
                    OnPropertyChanged("SgstInterestPaid");
                }
            }
            /// <summary>
            /// Penalty payable for Sgst. It follows the same pattern: assigning the current value,
            /// including null over null, raises nothing.
            /// </summary>
            private double? _SgstPenaltyPayable;
            [DefaultValue(0)]
            public double? SgstPenaltyPayable
            {
                get { return _SgstPenaltyPayable; }
                set
                {
                    if (Nullable.Equals(_SgstPenaltyPayable, value))
                        return;

                    // The new value is stored before the event is raised, so handlers that read
                    // SgstPenaltyPayable during the notification see the updated amount.
                    _SgstPenaltyPayable = value;
                    OnPropertyChanged("SgstPenaltyPayable");
                }
            }
            #endregion
        }
        #endregion
    }
}
