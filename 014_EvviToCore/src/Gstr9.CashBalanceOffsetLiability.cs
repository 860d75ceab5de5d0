/*
 * Declares data holders nested inside Gstr9 that report every value change: a cash-balance record
 * with a total and a tax, interest, penalty, fee and other split for IGST, CGST, SGST and cess,
 * and a record pairing payable and paid amounts for CGST and SGST with a transaction code and
 * date. Each setter compares the incoming value with its backing field, returns on a match, and
 * otherwise stores it and calls OnPropertyChanged with the property name as a string.
 * OnPropertyChanged reads the private delegate that the explicit event accessors maintain and
 * invokes it. Table, Key and Required attributes map the records to storage, and no member
 * computes one amount from another.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr9 : INotifyPropertyChanged
    {
        #region TABLE 18
        public partial class Table18HsnInSupplySummary : INotifyPropertyChanged
        {
            /// <summary>
            /// Marked NonSerialized so that a serializer honouring the attribute writes no event
            /// subscribers (often UI objects) along with the data.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// Explicit accessors keep subscriptions in the private field above, so
            /// OnPropertyChanged can read and invoke that delegate directly.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { this.propertyChanged += value; }
                remove { this.propertyChanged -= value; }
            }

            /// <summary>
            /// Virtual, so a derived type can add work to every change notification; the base
            /// version only raises the event.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copies the delegate into a local first, so an unsubscribe on another thread
                // between the null test and the call cannot leave a null to invoke.
                PropertyChangedEventHandler handler = this.propertyChanged;
                // Handlers run synchronously on the thread that called the setter, and an
                // exception thrown by a handler reaches that caller after the field has already
                // been updated.
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region TABLE 9B
        /// <summary>
        /// Maps the class to the named table, so the database table name is independent of the
        /// class name; renaming one does not rename the other.
        /// </summary>
        [Table("FormGstr9ITCCashBalanceDetails")]
        public class ItcCashBalanceDetails : INotifyPropertyChanged
        {
            /// <summary>
            /// The four non-amount fields hold the row key, the link number, the tax identifier and
            /// a balance date kept as text; they start at 0 or null.
            /// </summary>
            private int id;
            private int gstr9Id;
            private string gSTIN;
            private string balanceAsOnDate;
            /// <summary>
            /// Four stored totals, one per tax head; no code here keeps them equal to the sum of
            /// the matching five component fields below.
            /// </summary>
            private double? cash_IgstTotalBalance;
            private double? cash_CgstTotalBalance;
            private double? cash_SgstTotalBalance;
            private double? cash_CessTotalBalance;
            /// <summary>
            /// Twenty component fields, five for each of IGST, CGST, SGST and cess, all nullable,
            /// so "no value" (null) stays distinct from a zero amount.
            /// </summary>
            private double? cash_IgstTax;
            private double? cash_IgstInterest;
            private double? cash_IgstPenality;
            private double? cash_IgstFee;
            private double? cash_IgstOther;
            private double? cash_CgstTax;
            private double? cash_CgstInterest;
            private double? cash_CgstPenality;
            private double? cash_CgstFee;
            private double? cash_CgstOther;
            private double? cash_SgstTax;
            private double? cash_SgstInterest;
            private double? cash_SgstPenality;
            private double? cash_SgstFee;
            private double? cash_SgstOther;
            private double? cash_CessTax;
            private double? cash_CessInterest;
            private double? cash_CessPenality;
            private double? cash_CessFee;
            private double? cash_CessOther;

            /// <summary>
            /// Excludes the subscriber list from serialization, as in the class above, so copies of
            /// this record start without listeners.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// Marks the primary key for the data-annotation based mapping; as an int it starts at
            /// 0 on a new instance until the store or caller assigns it.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return this.id;
                }

                set
                {
                    // Returning on an equal value stops a redundant notification, which also keeps
                    // two-way bindings from bouncing the same value back and forth.
                    if (this.id == value)
                    {
                        return;
                    }

                    this.id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required on a non-nullable int always passes validation, because the value can never
            /// be null; a Gstr9Id of 0 is accepted.
            /// </summary>
            [Required]
            public int Gstr9Id
            {
                get
                {
                    return this.gstr9Id;
                }

                set
                {
                    if (this.gstr9Id == value)
                    {
                        return;
                    }

                    this.gstr9Id = value;
                    this.OnPropertyChanged("Gstr9Id");
                }
            }

            public string GSTIN
            {
                get
                {
                    return this.gSTIN;
                }

                set
                {
                    // Ordinal comparison is case-sensitive and culture-free: changing "ab12" to
                    // "AB12" raises the event, null to null does not, and null to the empty string
                    // does, since they differ.
                    if (string.Equals(this.gSTIN, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.gSTIN = value;
                    this.OnPropertyChanged("GSTIN");
                }
            }

            public string BalanceAsOnDate
            {
                get
                {
                    return this.balanceAsOnDate;
                }

                set
                {
                    // The date is held as free text and compared ordinally, so two spellings of
                    // the same day count as a change and raise the event.
                    if (string.Equals(this.balanceAsOnDate, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.balanceAsOnDate = value;
                    this.OnPropertyChanged("BalanceAsOnDate");
                }
            }

            /// <summary>
            /// DefaultValue is metadata only, for designers and serializers; it does not assign the
            /// field, so a new instance still returns null here, not 0.
            /// </summary>
            [DefaultValue(0)]
            public double? Cash_IgstTotalBalance
            {
                get
                {
                    return this.cash_IgstTotalBalance;
                }

                set
                {
                    // Lifted equality on double?: null == null is true and returns early, null ==
                    // 0 is false so setting 0 over null notifies, and 5.0 == 5.0 returns without
                    // an event.
                    if (this.cash_IgstTotalBalance == value)
                    {
                        return;
                    }

                    this.cash_IgstTotalBalance = value;
                    // The string must match the property name exactly; a renamed property with an
                    // old string would leave bound views listening for a name that is never
                    // raised.
                    this.OnPropertyChanged("Cash_IgstTotalBalance");
                }
            }

            [DefaultValue(0)]
            public double? Cash_CgstTotalBalance
            {
                get
                {
                    return this.cash_CgstTotalBalance;
                }

                set
                {
                    if (this.cash_CgstTotalBalance == value)
                    {
                        return;
                    }

                    this.cash_CgstTotalBalance = value;
                    this.OnPropertyChanged("Cash_CgstTotalBalance");
                }
            }

            [DefaultValue(0)]
            public double? Cash_SgstTotalBalance
            {
                get
                {
                    return this.cash_SgstTotalBalance;
                }

                set
                {
                    if (this.cash_SgstTotalBalance == value)
                    {
                        return;
                    }

                    this.cash_SgstTotalBalance = value;
                    this.OnPropertyChanged("Cash_SgstTotalBalance");
                }
            }

            [DefaultValue(0)]
            public double? Cash_CessTotalBalance
            {
                get
                {
                    return this.cash_CessTotalBalance;
                }

                set
                {
                    if (this.cash_CessTotalBalance == value)
                    {
                        return;
                    }

                    this.cash_CessTotalBalance = value;
                    // Updates only this total; subscribers that need a consistent total must
                    // recompute it themselves, since changing a component never raises
                    // Cash_CessTotalBalance.
                    this.OnPropertyChanged("Cash_CessTotalBalance");
                }
            }


            /// <summary>
            /// From here on, each property stores one component for one tax head independently of
            /// the stored totals.
            /// </summary>
            [DefaultValue(0)]
            public double? Cash_IgstTax
            {
                get
                {
                    return this.cash_IgstTax;
                }

                set
                {
                    // NaN never equals itself, so assigning double.NaN twice still raises the
                    // event both times, unlike any ordinary number.
                    if (this.cash_IgstTax == value)
                    {
                        return;
                    }

                    this.cash_IgstTax = value;
                    this.OnPropertyChanged("Cash_IgstTax");
                }
            }

            [DefaultValue(0)]
            public double? Cash_IgstInterest
            {
                get
                {
                    return this.cash_IgstInterest;
                }

                set
                {
                    if (this.cash_IgstInterest == value)
                    {
                        return;
                    }

                    this.cash_IgstInterest = value;
                    this.OnPropertyChanged("Cash_IgstInterest");
                }
            }

            [DefaultValue(0)]
            public double? Cash_IgstPenality
            {
                get
                {
                    return this.cash_IgstPenality;
                }

                set
                {
                    if (this.cash_IgstPenality == value)
                    {
                        return;
                    }

                    this.cash_IgstPenality = value;
                    this.OnPropertyChanged("Cash_IgstPenality");
                }
            }

            [DefaultValue(0)]
            public double? Cash_IgstFee
            {
                get
                {
                    return this.cash_IgstFee;
                }

                set
                {
                    if (this.cash_IgstFee == value)
                    {
                        return;
                    }

                    this.cash_IgstFee = value;
                    this.OnPropertyChanged("Cash_IgstFee");
                }
            }

            [DefaultValue(0)]
            public double? Cash_IgstOther
            {
                get
                {
                    return this.cash_IgstOther;
                }

                set
                {
                    if (this.cash_IgstOther == value)
                    {
                        return;
                    }

                    this.cash_IgstOther = value;
                    this.OnPropertyChanged("Cash_IgstOther");
                }
            }

            /// <summary>
            /// CGST components follow the same five-way split and equality rules as IGST; only the
            /// field and the event name differ.
            /// </summary>
            [DefaultValue(0)]
            public double? Cash_CgstTax
            {
                get
                {
                    return this.cash_CgstTax;
                }

                set
                {
                    if (this.cash_CgstTax == value)
                    {
                        return;
                    }

                    this.cash_CgstTax = value;
                    this.OnPropertyChanged("Cash_CgstTax");
                }
            }

            [DefaultValue(0)]
            public double? Cash_CgstInterest
            {
                get
                {
                    return this.cash_CgstInterest;
                }

                set
                {
                    if (this.cash_CgstInterest == value)
                    {
                        return;
                    }

                    this.cash_CgstInterest = value;
                    this.OnPropertyChanged("Cash_CgstInterest");
                }
            }

            [DefaultValue(0)]
            public double? Cash_CgstPenality
            {
                get
                {
                    return this.cash_CgstPenality;
                }

                set
                {
                    if (this.cash_CgstPenality == value)
                    {
                        return;
                    }

                    this.cash_CgstPenality = value;
                    this.OnPropertyChanged("Cash_CgstPenality");
                }
            }

            [DefaultValue(0)]
            public double? Cash_CgstFee
            {
                get
                {
                    return this.cash_CgstFee;
                }

                set
                {
                    if (this.cash_CgstFee == value)
                    {
                        return;
                    }

                    this.cash_CgstFee = value;
                    this.OnPropertyChanged("Cash_CgstFee");
                }
            }

            [DefaultValue(0)]
            public double? Cash_CgstOther
            {
                get
                {
                    return this.cash_CgstOther;
                }

                set
                {
                    if (this.cash_CgstOther == value)
                    {
                        return;
                    }

                    this.cash_CgstOther = value;
                    this.OnPropertyChanged("Cash_CgstOther");
                }
            }

            /// <summary>
            /// SGST components repeat the pattern; for example, setting Cash_SgstTax from 10.5 to
            /// 10.5 returns early, while 10.5 to 11 stores and notifies.
            /// </summary>
            [DefaultValue(0)]
            public double? Cash_SgstTax
            {
                get
                {
                    return this.cash_SgstTax;
                }

                set
                {
                    if (this.cash_SgstTax == value)
                    {
                        return;
                    }

                    this.cash_SgstTax = value;
                    this.OnPropertyChanged("Cash_SgstTax");
                }
            }

            [DefaultValue(0)]
            public double? Cash_SgstInterest
            {
                get
                {
                    return this.cash_SgstInterest;
                }

                set
                {
                    if (this.cash_SgstInterest == value)
                    {
                        return;
                    }

                    this.cash_SgstInterest = value;
                    this.OnPropertyChanged("Cash_SgstInterest");
                }
            }

            [DefaultValue(0)]
            public double? Cash_SgstPenality
            {
                get
                {
                    return this.cash_SgstPenality;
                }

                set
                {
                    if (this.cash_SgstPenality == value)
                    {
                        return;
                    }

                    this.cash_SgstPenality = value;
                    this.OnPropertyChanged("Cash_SgstPenality");
                }
            }

            [DefaultValue(0)]
            public double? Cash_SgstFee
            {
                get
                {
                    return this.cash_SgstFee;
                }

                set
                {
                    if (this.cash_SgstFee == value)
                    {
                        return;
                    }

                    this.cash_SgstFee = value;
                    this.OnPropertyChanged("Cash_SgstFee");
                }
            }

            [DefaultValue(0)]
            public double? Cash_SgstOther
            {
                get
                {
                    return this.cash_SgstOther;
                }

                set
                {
                    if (this.cash_SgstOther == value)
                    {
                        return;
                    }

                    this.cash_SgstOther = value;
                    this.OnPropertyChanged("Cash_SgstOther");
                }
            }
            /// <summary>
            /// Cess components close the set of twenty; each notifies under its own name only.
            /// </summary>
            [DefaultValue(0)]
            public double? Cash_CessTax
            {
                get
                {
                    return this.cash_CessTax;
                }

                set
                {
                    if (this.cash_CessTax == value)
                    {
                        return;
                    }

                    this.cash_CessTax = value;
                    this.OnPropertyChanged("Cash_CessTax");
                }
            }

            [DefaultValue(0)]
            public double? Cash_CessInterest
            {
                get
                {
                    return this.cash_CessInterest;
                }

                set
                {
                    if (this.cash_CessInterest == value)
                    {
                        return;
                    }

                    this.cash_CessInterest = value;
                    this.OnPropertyChanged("Cash_CessInterest");
                }
            }

            [DefaultValue(0)]
            public double? Cash_CessPenality
            {
                get
                {
                    return this.cash_CessPenality;
                }

                set
                {
                    if (this.cash_CessPenality == value)
                    {
                        return;
                    }

                    this.cash_CessPenality = value;
                    this.OnPropertyChanged("Cash_CessPenality");
                }
            }

            [DefaultValue(0)]
            public double? Cash_CessFee
            {
                get
                {
                    return this.cash_CessFee;
                }

                set
                {
                    if (this.cash_CessFee == value)
                    {
                        return;
                    }

                    this.cash_CessFee = value;
                    this.OnPropertyChanged("Cash_CessFee");
                }
            }

            [DefaultValue(0)]
            public double? Cash_CessOther
            {
                get
                {
                    return this.cash_CessOther;
                }

                set
                {
                    if (this.cash_CessOther == value)
                    {
                        return;
                    }

                    this.cash_CessOther = value;
                    this.OnPropertyChanged("Cash_CessOther");
                }
            }

            /// <summary>
            /// Same accessor arrangement as the nested class above: the backing delegate is
            /// private, and only the methods of this class invoke it.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { this.propertyChanged += value; }
                remove { this.propertyChanged -= value; }
            }

            /// <summary>
            /// Every setter of this class funnels through here, so an override sees each effective
            /// change exactly once, with the property name.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Local copy before the null test, for the same reason as above: a listener
                // removed concurrently cannot cause a null invocation.
                PropertyChangedEventHandler handler = this.propertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Table 9D
        [Table("FormGstr9TaxPayableAndOffsetLiability")]
        public partial class TaxPayableAndOffsetLiability: INotifyPropertyChanged
        {
            /// <summary>
            /// Fields for the payable/paid record: key and link numbers, a transaction code and
            /// optional date, then nullable amounts grouped by tax head.
            /// </summary>
            private int id;
            private int gstr9Id;
            private int liabilityId;
            private int transactionCode;
            private DateTime? transactionDate;
            private double? cgstTaxPayable;
            private double? cgstTaxPaid;
            private double? cgstInterestPayable;
            private double? cgstIntrestPaid;
            private double? cgstPenaltyPayable;
            private double? cgstPenaltyPaid;
            private double? cgstFeesPayable;
            private double? cgstFeesPaid;
            private double? cgstOtherPayable;
            private double? cgstOtherPaid;
            /// <summary>
            /// The CGST totals are stored values like the others; setting the tax, interest,
            /// penalty, fees or other pairs leaves these two unchanged.
            /// </summary>
            private double? cgstTotalPayable;
            private double? cgstTotalPaid;
            private double? sgstTaxPayable;
            private double? sgstTaxPaid;
            private double? sgstInterestPayable;
            private double? sgstInterestPaid;

            /// <summary>
            /// Primary key for the table named on this class; it starts at 0 on a new instance.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return this.id;
                }

                set
                {
                    if (this.id == value)
                    {
                        return;
                    }

                    this.id = value;
                    this.OnPropertyChanged("Id");
                }
            }
            /// <summary>
            /// Unlike the cash-balance class this carries no Required attribute, though as an int
            /// it can never be null.
            /// </summary>
            public int Gstr9Id
            {
                get
                {
                    return this.gstr9Id;
                }

                set
                {
                    if (this.gstr9Id == value)
                    {
                        return;
                    }

                    this.gstr9Id = value;
                    this.OnPropertyChanged("Gstr9Id");
                }
            }

            /// <summary>
            /// A plain int with no range check; any value, including 0 or a negative number, is
            /// stored and notified.
            /// </summary>
            public int LiabilityId
            {
                get
                {
                    return this.liabilityId;
                }

                set
                {
                    if (this.liabilityId == value)
                    {
                        return;
                    }

                    this.liabilityId = value;
                    this.OnPropertyChanged("LiabilityId");
                }
            }
            /// <summary>
            /// Stored as a raw int; the setter gives no meaning to particular codes and accepts any
            /// value.
            /// </summary>
            public int TransactionCode
            {
                get
                {
                    return this.transactionCode;
                }

                set
                {
                    if (this.transactionCode == value)
                    {
                        return;
                    }

                    this.transactionCode = value;
                    this.OnPropertyChanged("TransactionCode");
                }
            }

            /// <summary>
            /// The format shows day, month and four-digit year joined by hyphens, with day and
            /// month padded to two digits; it affects only display and editing templates, not the
            /// stored value.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> TransactionDate
            {
                get
                {
                    return this.transactionDate;
                }

                set
                {
                    // Nullable DateTime equality compares ticks only, so two values at the same
                    // instant but with different DateTimeKind count as equal and raise no event.
                    if (this.transactionDate == value)
                    {
                        return;
                    }

                    this.transactionDate = value;
                    this.OnPropertyChanged("TransactionDate");
                }
            }

            /// <summary>
            /// Payable and Paid are separate nullable fields; nothing here enforces Paid not
            /// exceeding Payable or derives one from the other.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstTaxPayable
            {
                get
                {
                    return this.cgstTaxPayable;
                }

                set
                {
                    if (this.cgstTaxPayable == value)
                    {
                        return;
                    }

                    this.cgstTaxPayable = value;
                    this.OnPropertyChanged("CgstTaxPayable");
                }
            }

            [DefaultValue(0)]
            public double? CgstTaxPaid
            {
                get
                {
                    return this.cgstTaxPaid;
                }

                set
                {
                    if (this.cgstTaxPaid == value)
                    {
                        return;
                    }

                    this.cgstTaxPaid = value;
                    this.OnPropertyChanged("CgstTaxPaid");
                }
            }
            [DefaultValue(0)]
            public double? CgstInterestPayable
            {
                get
                {
                    return this.cgstInterestPayable;
                }

                set
                {
                    if (this.cgstInterestPayable == value)
                    {
                        return;
                    }

                    this.cgstInterestPayable = value;
                    this.OnPropertyChanged("CgstInterestPayable");
                }
            }

            /// <summary>
            /// The property name, and the string passed to OnPropertyChanged, are spelled
            /// CgstIntrestPaid; bindings and mappings must use that exact spelling to see this
            /// value.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstIntrestPaid
            {
                get
                {
                    return this.cgstIntrestPaid;
                }

                set
                {
                    if (this.cgstIntrestPaid == value)
                    {
                        return;
                    }

                    this.cgstIntrestPaid = value;
                    this.OnPropertyChanged("CgstIntrestPaid");
                }
            }
            [DefaultValue(0)]
            public double? CgstPenaltyPayable
            {
                get
                {
                    return this.cgstPenaltyPayable;
                }

                set
                {
                    if (this.cgstPenaltyPayable == value)
                    {
                        return;
                    }

                    this.cgstPenaltyPayable = value;
                    this.OnPropertyChanged("CgstPenaltyPayable");
                }
            }

            [DefaultValue(0)]
            public double? CgstPenaltyPaid
            {
                get
                {
                    return this.cgstPenaltyPaid;
                }

                set
                {
                    if (this.cgstPenaltyPaid == value)
                    {
                        return;
                    }

                    this.cgstPenaltyPaid = value;
                    this.OnPropertyChanged("CgstPenaltyPaid");
                }
            }

            [DefaultValue(0)]
            public double? CgstFeesPayable
            {
                get
                {
                    return this.cgstFeesPayable;
                }

                set
                {
                    if (this.cgstFeesPayable == value)
                    {
                        return;
                    }

                    this.cgstFeesPayable = value;
                    this.OnPropertyChanged("CgstFeesPayable");
                }
            }

            [DefaultValue(0)]
            public double? CgstFeesPaid
            {
                get
                {
                    return this.cgstFeesPaid;
                }

                set
                {
                    if (this.cgstFeesPaid == value)
                    {
                        return;
                    }

                    this.cgstFeesPaid = value;
                    this.OnPropertyChanged("CgstFeesPaid");
                }
            }

            [DefaultValue(0)]
            public double? CgstOtherPayable
            {
                get
                {
                    return this.cgstOtherPayable;
                }

                set
                {
                    if (this.cgstOtherPayable == value)
                    {
                        return;
                    }

                    this.cgstOtherPayable = value;
                    this.OnPropertyChanged("CgstOtherPayable");
                }
            }

            [DefaultValue(0)]
            public double? CgstOtherPaid
            {
                get
                {
                    return this.cgstOtherPaid;
                }

                set
                {
                    if (this.cgstOtherPaid == value)
                    {
                        return;
                    }

                    this.cgstOtherPaid = value;
                    this.OnPropertyChanged("CgstOtherPaid");
                }
            }

            /// <summary>
            /// Holds whatever the caller assigns; for example, setting CgstTaxPayable from 100 to
            /// 120 leaves CgstTotalPayable at its earlier value.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstTotalPayable
            {
                get
                {
                    return this.cgstTotalPayable;
                }

                set
                {
                    if (this.cgstTotalPayable == value)
                    {
                        return;
                    }

                    this.cgstTotalPayable = value;
                    this.OnPropertyChanged("CgstTotalPayable");
                }
            }
            [DefaultValue(0)]
            public double? CgstTotalPaid
            {
                get
                {
                    return this.cgstTotalPaid;
                }

                set
                {
                    if (this.cgstTotalPaid == value)
                    {
                        return;
                    }

                    this.cgstTotalPaid = value;
                    this.OnPropertyChanged("CgstTotalPaid");
                }
            }

            /// <summary>
            /// SGST amounts mirror the CGST pattern: each payable field has a paid field beside it,
            /// compared and notified on its own.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstTaxPayable
            {
                get
                {
                    return this.sgstTaxPayable;
                }

                set
                {
                    if (this.sgstTaxPayable == value)
                    {
                        return;
                    }

                    this.sgstTaxPayable = value;
                    this.OnPropertyChanged("SgstTaxPayable");
                }
            }

            [DefaultValue(0)]
            public double? SgstTaxPaid
            {
                get
                {
                    return this.sgstTaxPaid;
                }

                set
                {
                    if (this.sgstTaxPaid == value)
                    {
                        return;
                    }

                    this.sgstTaxPaid = value;
                    this.OnPropertyChanged("SgstTaxPaid");
                }
            }
            [DefaultValue(0)]
            public double? SgstInterestPayable
            {
                get
                {
                    return this.sgstInterestPayable;
                }

                set
                {
                    if (this.sgstInterestPayable == value)
                    {
                        return;
                    }

                    this.sgstInterestPayable = value;
                    this.OnPropertyChanged("SgstInterestPayable");
                }
            }

            [DefaultValue(0)]
            public double? SgstInterestPaid
            {
                get
                {
                    return this.sgstInterestPaid;
                }

                set
                {
                    // Same lifted equality as every amount here: null to 0 notifies, and equal
                    // numbers return without an event.
                    if (this.sgstInterestPaid == value)
                    {
                        return;
                    }

                    this.sgstInterestPaid = value;
                    this.OnPropertyChanged("SgstInterestPaid");
                }
            }
        }
        #endregion
    }
}
