/*
 * Models one CMP08 return as Entity Framework entities: a parent record mapped to the FormCMP08
 * table and five child row types, each nested inside the parent class and mapped to its own table.
 * The parent holds identity and filing fields plus five ObservableCollection navigation
 * properties, one per child type. Every child row points back to the parent through its own
 * Cmp08Id integer. All six classes implement INotifyPropertyChanged the same way: a setter
 * compares the new value with its backing field, returns silently on a match, and otherwise stores
 * the value and raises PropertyChanged with the public property name. No class computes or
 * validates amounts; totals, balances and error fields hold whatever callers assign.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace EvviTo.Core
{
    /// <summary>
    /// EvviTo CMP08 entity.
    /// </summary>
    [Table("FormCMP08")]
    public class CMP08 : INotifyPropertyChanged
    {
        /// <summary>
        /// Backs the parent's primary key. Like the other fields of this class it has no
        /// initializer, so a freshly constructed record reads 0 here until something assigns it.
        /// </summary>
        private int _cMP08Id;
        /// <summary>
        /// Key marks this as the entity key of FormCMP08. Entity Framework's default for a single
        /// integer key is a store-generated value, so a new record normally keeps 0 until the
        /// context inserts it.
        /// </summary>
        [Key]
        public int Cmp08Id
        {
            // Getters here and throughout return the backing field directly, with no lazy creation
            // or formatting. Reading a property therefore never raises a notification and never
            // changes state.
            get { return this._cMP08Id; }
            set
            {
                // Skips both the store and the notification when the id is unchanged: assigning 5
                // over 5 raises nothing, while assigning 5 over 0 stores 5 and raises one
                // PropertyChanged for Cmp08Id. Every setter in the six classes uses this guard, so
                // bound views and change listeners do not react to writes that change nothing.
                if (this._cMP08Id == value)
                    return;
                // The field is written before the event fires, so a handler that reads Cmp08Id
                // back inside its callback sees the new value. Swapping these two lines would hand
                // listeners the old value.
                this._cMP08Id = value;
                // The string passed here must match the public property name exactly, because
                // binding engines compare it against the property they watch. A misspelt name
                // still compiles, but bound controls would keep showing stale data.
                this.OnPropertyChanged("Cmp08Id");
            }
        }
        /// <summary>
        /// A plain integer with no key or relationship attribute on it. It starts at 0, so writing
        /// 0 to a fresh object raises nothing, while writing any other number raises ClientId once.
        /// </summary>
        private int _clientId;
        public int ClientId
        {
            get { return this._clientId; }
            set
            {
                if (this._clientId == value)
                    return;
                this._clientId = value;
                this.OnPropertyChanged("ClientId");
            }
        }
        /// <summary>
        /// Held as free text with no length, format or Required attribute on the property, so null,
        /// an empty string and any other text are stored exactly as given.
        /// </summary>
        private string _gSTIN;
        public string GSTIN
        {
            get { return this._gSTIN; }
            set
            {
                // String.Equals with StringComparison.Ordinal compares characters exactly and
                // treats two nulls as equal. Writing null over null is silent, but changing the
                // text from a lowercase form to an uppercase form of the same letters counts as a
                // change and raises GSTIN.
                if (String.Equals(this._gSTIN, value, StringComparison.Ordinal))
                    return;
                this._gSTIN = value;
                this.OnPropertyChanged("GSTIN");
            }
        }
        /// <summary>
        /// Kept as a string, not a date type, so its format is whatever the producer writes. The
        /// setter compares by exact text, so two different spellings of the same period count as
        /// different values and each switch raises FilingPeriod.
        /// </summary>
        private string _filingPeriod;
        public string FilingPeriod
        {
            get { return this._filingPeriod; }
            set
            {
                if (String.Equals(this._filingPeriod, value, StringComparison.Ordinal))
                    return;
                this._filingPeriod = value;
                this.OnPropertyChanged("FilingPeriod");
            }
        }
        /// <summary>
        /// Stored text whose allowed values are not checked anywhere in this class. Readers and
        /// writers must agree on the exact strings themselves.
        /// </summary>
        private string _viewMode;
        public string ViewMode
        {
            get { return this._viewMode; }
            set
            {
                if (String.Equals(this._viewMode, value, StringComparison.Ordinal))
                    return;
                this._viewMode = value;
                this.OnPropertyChanged("ViewMode");
            }
        }
        /// <summary>
        /// A string rather than a bool, so it can hold null as well as any text. Code reading it
        /// has to agree with writers on the exact values, because neither the getter nor the setter
        /// parses or normalizes anything.
        /// </summary>
        private string _isNil;
        public string IsNil
        {
            get { return this._isNil; }
            set
            {
                if (String.Equals(this._isNil, value, StringComparison.Ordinal))
                    return;
                this._isNil = value;
                this.OnPropertyChanged("IsNil");
            }
        }
        /// <summary>
        /// Arn and ArnDate below are independent strings: setting one raises only its own
        /// notification. Nothing here keeps the two consistent or checks that both are set
        /// together.
        /// </summary>
        private string _arn;
        public string Arn
        {
            get { return this._arn; }
            set
            {
                if (String.Equals(this._arn, value, StringComparison.Ordinal))
                    return;
                this._arn = value;
                this.OnPropertyChanged("Arn");
            }
        }
        /// <summary>
        /// The date is held as text and never converted, so ordering records by this property is
        /// alphabetical. That matches date order only if every value uses one fixed-width,
        /// year-first layout.
        /// </summary>
        private string _arnDate;
        public string ArnDate
        {
            get { return this._arnDate; }
            set
            {
                if (String.Equals(this._arnDate, value, StringComparison.Ordinal))
                    return;
                this._arnDate = value;
                this.OnPropertyChanged("ArnDate");
            }
        }
        /// <summary>
        /// Starts null because the empty constructor creates no collection. Code that adds rows to
        /// a new CMP08 must assign a collection to the property first, or the Add call throws a
        /// NullReferenceException.
        /// </summary>
        private ObservableCollection<Table3AmountLiableToPay> _table3_AmountLiableToPayDetails;
        /// <summary>
        /// On a collection navigation, ForeignKey names the property on the dependent type that
        /// holds the parent's key, here Table3AmountLiableToPay.Cmp08Id. This ties each Table3 row
        /// to one CMP08 record.
        /// </summary>
        [ForeignKey("Cmp08Id")]
        public virtual ObservableCollection<Table3AmountLiableToPay> Table3_AmountLiableToPayDetails
        {
            get { return this._table3_AmountLiableToPayDetails; }
            set
            {
                // Object.Equals returns true for two nulls or for the same instance, and otherwise
                // defers to the collection's own Equals, which ObservableCollection inherits from
                // Object, so the test is by reference. Assigning a new collection holding
                // identical rows still raises a change. Adding or removing rows in the current
                // collection never reaches this setter and is reported only by the collection's
                // own CollectionChanged event.
                if (Object.Equals(this._table3_AmountLiableToPayDetails, value))
                    return;
                this._table3_AmountLiableToPayDetails = value;
                this.OnPropertyChanged("Table3_AmountLiableToPayDetails");
            }
        }

        private ObservableCollection<Table4TaxPayableAndPaid> _table4_TaxPayableAndPaidDetails;
        /// <summary>
        /// Virtual, like the other four navigations, so Entity Framework proxies can override it
        /// for lazy loading. It has no ForeignKey attribute; the dependent type's Cmp08Id property
        /// shares its name with the parent key property.
        /// </summary>
        public virtual ObservableCollection<Table4TaxPayableAndPaid> Table4_TaxPayableAndPaidDetails
        {
            get { return this._table4_TaxPayableAndPaidDetails; }
            set
            {
                if (Object.Equals(this._table4_TaxPayableAndPaidDetails, value))
                    return;
                this._table4_TaxPayableAndPaidDetails = value;
                this.OnPropertyChanged("Table4_TaxPayableAndPaidDetails");
            }
        }

        /// <summary>
        /// Holds the payable-and-offset rows for this record. Replacing the whole collection raises
        /// TaxPayableAndOffsetDetails, but editing amounts on a row raises events only on that row
        /// object, never on the parent.
        /// </summary>
        private ObservableCollection<TaxPayableAndOffset> _TaxPayableAndOffsetDetails;
        public virtual ObservableCollection<TaxPayableAndOffset> TaxPayableAndOffsetDetails
        {
            get { return this._TaxPayableAndOffsetDetails; }
            set
            {
                if (Object.Equals(this._TaxPayableAndOffsetDetails, value))
                    return;
                this._TaxPayableAndOffsetDetails = value;
                this.OnPropertyChanged("TaxPayableAndOffsetDetails");
            }
        }

        /// <summary>
        /// The parent's PropertyChanged alone does not follow cash payments. Subscribers need the
        /// collection's CollectionChanged to see rows arrive or leave, and each TaxPaid row's own
        /// PropertyChanged to see its amounts change.
        /// </summary>
        private ObservableCollection<TaxPaid> _TaxPaidDetails;
        public virtual ObservableCollection<TaxPaid> TaxPaidDetails
        {
            get { return this._TaxPaidDetails; }
            set
            {
                if (Object.Equals(this._TaxPaidDetails, value))
                    return;
                this._TaxPaidDetails = value;
                this.OnPropertyChanged("TaxPaidDetails");
            }
        }

        /// <summary>
        /// The property is named ItcCashBalDetails while its element type is ItcCashBalanceDetails.
        /// The setter raises the property name, which is the string bindings and handlers must
        /// match.
        /// </summary>
        private ObservableCollection<ItcCashBalanceDetails> _ItcCashBalDetails;
        public virtual ObservableCollection<ItcCashBalanceDetails> ItcCashBalDetails
        {
            get { return this._ItcCashBalDetails; }
            set
            {
                if (Object.Equals(this._ItcCashBalDetails, value))
                    return;
                this._ItcCashBalDetails = value;
                this.OnPropertyChanged("ItcCashBalDetails");
            }
        }

        /// <summary>
        /// Leaves every field at its language default: ids at 0, and strings and all five
        /// collections at null. A public parameterless constructor is also what Entity Framework
        /// needs to materialize rows and to build proxies for the virtual navigations.
        /// </summary>
        public CMP08()
        {
        }

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// The field: target applies NonSerialized to the compiler-generated delegate field behind
        /// this event, so a binary serializer skips the subscriber list. Without it, serializing a
        /// record would also try to serialize every view or handler attached to it.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public and virtual, so a subclass can add behaviour around notifications and outside
        /// code can raise one by name. For example, passing "Table3_AmountLiableToPayDetails" makes
        /// a view re-read the collection after rows inside it were edited.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscriber attached, the change is stored silently and no event arguments
            // are allocated. With subscribers, handlers run synchronously on the thread that
            // executed the setter, so a write from a background thread notifies on that background
            // thread.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// Stores one row of amounts for table FormCMP08Table3AmountLiableToPay. The amounts are
        /// grouped as the regions show: outward supply, outward service, outward Ecom, inward
        /// supply, total tax payable, interest and total tax and interest paid, followed by an
        /// error message and code. Every amount is a nullable double, so null means no value was
        /// given and stays distinct from 0.
        /// </summary>
        [Table("FormCMP08Table3AmountLiableToPay")]
        public class Table3AmountLiableToPay : INotifyPropertyChanged
        {
            /// <summary>
            /// The row's own primary key, separate from Cmp08Id. Many rows can carry the same
            /// Cmp08Id inside the parent's collection; Id is what tells them apart.
            /// </summary>
            private int _Id;
            [Key]
            public int Id
            {
                get { return this._Id; }
                set
                {
                    if (this._Id == value)
                        return;
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Links the row to its parent through the ForeignKey declared on the parent's
            /// collection.
            /// </summary>
            private int _cMP08Id;
            /// <summary>
            /// Because an int cannot be null, the Required attribute cannot reject a row whose
            /// Cmp08Id is still the default 0. The parent link has to be given a real key value
            /// before saving.
            /// </summary>
            [Required]
            public int Cmp08Id
            {
                get { return this._cMP08Id; }
                set
                {
                    if (this._cMP08Id == value)
                        return;
                    this._cMP08Id = value;
                    this.OnPropertyChanged("Cmp08Id");
                }
            }

            #region Outward Supply Tax Values

            /// <summary>
            /// Starts as null rather than 0. The DefaultValue(0) attribute on the property is
            /// metadata for designers and serializers and does not initialize this field.
            /// </summary>
            private double? _outSupplyTaxableValue;

            [DefaultValue(0)]
            public double? OutSupplyTaxableValue
            {
                get
                {
                    // Returns null when nothing has been assigned. Callers summing amounts should
                    // use GetValueOrDefault or ?? 0, because lifted arithmetic on double? turns
                    // null plus 5 into null rather than 5.
                    return _outSupplyTaxableValue;
                }
                set
                {
                    // The lifted == on double? is true when both sides are null or both hold the
                    // same number. So null to null is silent, null to 0 raises
                    // OutSupplyTaxableValue, and 0 back to null raises it again. NaN never equals
                    // itself, so assigning double.NaN twice raises the event both times.
                    if (this._outSupplyTaxableValue == value)
                        return;
                    this._outSupplyTaxableValue = value;
                    this.OnPropertyChanged("OutSupplyTaxableValue");
                }
            }

            /// <summary>
            /// The supply block holds a taxable value and two tax heads, Cgst and Sgst, whereas the
            /// inward block further down also carries Igst and Cess.
            /// </summary>
            private double? _outSupplyCgst;
            [DefaultValue(0)]
            public double? OutSupplyCgst
            {
                get
                {
                    return _outSupplyCgst;
                }
                set
                {
                    if (this._outSupplyCgst == value)
                        return;
                    this._outSupplyCgst = value;
                    this.OnPropertyChanged("OutSupplyCgst");
                }
            }

            private double? _outSupplySgst;
            [DefaultValue(0)]
            public double? OutSupplySgst
            {
                get
                {
                    return _outSupplySgst;
                }
                set
                {
                    if (this._outSupplySgst == value)
                        return;
                    this._outSupplySgst = value;
                    this.OnPropertyChanged("OutSupplySgst");
                }
            }

            #endregion

            #region Outward Service Tax Values

            /// <summary>
            /// Mirrors the supply block with the same three nullable amounts. The tax names add
            /// Supply after OutService, so OutServiceSupplyCgst, not OutServiceCgst, is the Cgst
            /// figure of this block.
            /// </summary>
            private double? _outServiceTaxableValue;

            [DefaultValue(0)]
            public double? OutServiceTaxableValue
            {
                get
                {
                    return _outServiceTaxableValue;
                }
                set
                {
                    if (this._outServiceTaxableValue == value)
                        return;
                    this._outServiceTaxableValue = value;
                    this.OnPropertyChanged("OutServiceTaxableValue");
                }
            }

            private double? _outServiceSupplyCgst;
            [DefaultValue(0)]
            public double? OutServiceSupplyCgst
            {
                get
                {
                    return _outServiceSupplyCgst;
                }
                set
                {
                    if (this._outServiceSupplyCgst == value)
                        return;
                    this._outServiceSupplyCgst = value;
                    this.OnPropertyChanged("OutServiceSupplyCgst");
                }
            }

            private double? _outServiceSupplySgst;
            [DefaultValue(0)]
            public double? OutServiceSupplySgst
            {
                get
                {
                    return _outServiceSupplySgst;
                }
                set
                {
                    if (this._outServiceSupplySgst == value)
                        return;
                    this._outServiceSupplySgst = value;
                    this.OnPropertyChanged("OutServiceSupplySgst");
                }
            }

            #endregion

            #region Outward Ecom Supply Tax Values

            /// <summary>
            /// The third outward block again holds a taxable value with Cgst and Sgst. Each of the
            /// three values raises only its own notification when set.
            /// </summary>
            private double? _outEcomTaxableValue;

            [DefaultValue(0)]
            public double? OutEcomTaxableValue
            {
                get
                {
                    return _outEcomTaxableValue;
                }
                set
                {
                    if (this._outEcomTaxableValue == value)
                        return;
                    this._outEcomTaxableValue = value;
                    this.OnPropertyChanged("OutEcomTaxableValue");
                }
            }

            private double? _outEcomSupplyCgst;
            [DefaultValue(0)]
            public double? OutEcomSupplyCgst
            {
                get
                {
                    return _outEcomSupplyCgst;
                }
                set
                {
                    if (this._outEcomSupplyCgst == value)
                        return;
                    this._outEcomSupplyCgst = value;
                    this.OnPropertyChanged("OutEcomSupplyCgst");
                }
            }

            private double? _outEcomSupplySgst;
            [DefaultValue(0)]
            public double? OutEcomSupplySgst
            {
                get
                {
                    return _outEcomSupplySgst;
                }
                set
                {
                    if (this._outEcomSupplySgst == value)
                        return;
                    this._outEcomSupplySgst = value;
                    this.OnPropertyChanged("OutEcomSupplySgst");
                }
            }

            #endregion

            #region Inward Supply Tax Values

            /// <summary>
            /// Among the four supply blocks this is the only one with Igst and Cess alongside Cgst
            /// and Sgst, giving five nullable amounts.
            /// </summary>
            private double? _inSupplyTaxableValue;

            [DefaultValue(0)]
            public double? InSupplyTaxableValue
            {
                get
                {
                    return _inSupplyTaxableValue;
                }
                set
                {
                    if (this._inSupplyTaxableValue == value)
                        return;
                    this._inSupplyTaxableValue = value;
                    this.OnPropertyChanged("InSupplyTaxableValue");
                }
            }

            private double? _inSupplyIgst;

            [DefaultValue(0)]
            public double? InSupplyIgst
            {
                get
                {
                    return _inSupplyIgst;
                }
                set
                {
                    if (this._inSupplyIgst == value)
                        return;
                    this._inSupplyIgst = value;
                    this.OnPropertyChanged("InSupplyIgst");
                }
            }

            private double? _inSupplyCgst;
            [DefaultValue(0)]
            public double? InSupplyCgst
            {
                get
                {
                    return _inSupplyCgst;
                }
                set
                {
                    if (this._inSupplyCgst == value)
                        return;
                    this._inSupplyCgst = value;
                    this.OnPropertyChanged("InSupplyCgst");
                }
            }

            private double? _inSupplySgst;
            [DefaultValue(0)]
            public double? InSupplySgst
            {
                get
                {
                    return _inSupplySgst;
                }
                set
                {
                    if (this._inSupplySgst == value)
                        return;
                    this._inSupplySgst = value;
                    this.OnPropertyChanged("InSupplySgst");
                }
            }

            private double? _inSupplyCess;
            [DefaultValue(0)]
            public double? InSupplyCess
            {
                get
                {
                    return _inSupplyCess;
                }
                set
                {
                    if (this._inSupplyCess == value)
                        return;
                    this._inSupplyCess = value;
                    this.OnPropertyChanged("InSupplyCess");
                }
            }

            #endregion

            #region Total Tax Payable Table Values

            /// <summary>
            /// Stored, not derived: nothing in this class adds the outward and inward blocks into
            /// these totals. Changing InSupplyCgst from 10 to 12 leaves TotalTaxPayableCgst as it
            /// was and raises no event for it, so whoever fills the row keeps the totals
            /// consistent.
            /// </summary>
            private double? _totalTaxPayableTaxableValue;

            /// <summary>
            /// Unlike its neighbours this property carries no DefaultValue attribute. Its field
            /// still starts null just like theirs, since that attribute sets nothing at run time.
            /// </summary>
            public double? TotalTaxPayableTaxableValue
            {
                get
                {
                    return _totalTaxPayableTaxableValue;
                }
                set
                {
                    // Same guard as elsewhere: assigning 1500.0 over 1500.0 is silent, while
                    // 1500.0 over null raises TotalTaxPayableTaxableValue.
                    if (this._totalTaxPayableTaxableValue == value)
                        return;
                    this._totalTaxPayableTaxableValue = value;
                    this.OnPropertyChanged("TotalTaxPayableTaxableValue");
                }
            }

            private double? _totalTaxPayableIgst;
            [DefaultValue(0)]
            public double? TotalTaxPayableIgst
            {
                get
                {
                    return _totalTaxPayableIgst;
                }
                set
                {
                    if (this._totalTaxPayableIgst == value)
                        return;
                    this._totalTaxPayableIgst = value;
                    this.OnPropertyChanged("TotalTaxPayableIgst");
                }
            }
            private double? _totalTaxPayableCgst;
            [DefaultValue(0)]
            public double? TotalTaxPayableCgst
            {
                get
                {
                    return _totalTaxPayableCgst;
                }
                set
                {
                    if (this._totalTaxPayableCgst == value)
                        return;
                    this._totalTaxPayableCgst = value;
                    this.OnPropertyChanged("TotalTaxPayableCgst");
                }
            }
            private double? _totalTaxPayableSgst;
            [DefaultValue(0)]
            public double? TotalTaxPayableSgst
            {
                get
                {
                    return _totalTaxPayableSgst;
                }
                set
                {
                    if (this._totalTaxPayableSgst == value)
                        return;
                    this._totalTaxPayableSgst = value;
                    this.OnPropertyChanged("TotalTaxPayableSgst");
                }
            }

            private double? _totalTaxPayableCess;
            [DefaultValue(0)]
            public double? TotalTaxPayableCess
            {
                get
                {
                    return _totalTaxPayableCess;
                }
                set
                {
                    if (this._totalTaxPayableCess == value)
                        return;
                    this._totalTaxPayableCess = value;
                    this.OnPropertyChanged("TotalTaxPayableCess");
                }
            }

            #endregion

            #region Late Fee and Interest Value

            /// <summary>
            /// Holds four interest amounts, one per tax head: Igst, Cgst, Sgst and Cess. No
            /// late-fee property sits in this group despite the region title.
            /// </summary>
            private double? _interestIgst;
            [DefaultValue(0)]
            public double? InterestIgst
            {
                get
                {
                    return _interestIgst;
                }
                set
                {
                    if (this._interestIgst == value)
                        return;
                    this._interestIgst = value;
                    this.OnPropertyChanged("InterestIgst");
                }
            }

            private double? _interestCgst;
            [DefaultValue(0)]
            public double? InterestCgst
            {
                get
                {
                    return _interestCgst;
                }
                set
                {
                    if (this._interestCgst == value)
                        return;
                    this._interestCgst = value;
                    this.OnPropertyChanged("InterestCgst");
                }
            }

            private double? _interestSgst;
            [DefaultValue(0)]
            public double? InterestSgst
            {
                get
                {
                    return _interestSgst;
                }
                set
                {
                    if (this._interestSgst == value)
                        return;
                    this._interestSgst = value;
                    this.OnPropertyChanged("InterestSgst");
                }
            }

            private double? _interestCess;
            [DefaultValue(0)]
            public double? InterestCess
            {
                get
                {
                    return _interestCess;
                }
                set
                {
                    if (this._interestCess == value)
                        return;
                    this._interestCess = value;
                    this.OnPropertyChanged("InterestCess");
                }
            }

            #endregion

            #region Total Tax and Interest Paid

            /// <summary>
            /// The backing field's name ends in TaxableValue, while the property and the raised
            /// name are TotalTaxAndInterestPaidValue. Bindings and Entity Framework's default
            /// column mapping both follow the property name, not the field.
            /// </summary>
            private double? _totalTaxAndInterestPaidTaxableValue;

            public double? TotalTaxAndInterestPaidValue
            {
                get
                {
                    return _totalTaxAndInterestPaidTaxableValue;
                }
                set
                {
                    if (this._totalTaxAndInterestPaidTaxableValue == value)
                        return;
                    this._totalTaxAndInterestPaidTaxableValue = value;
                    // A handler that filters on e.PropertyName must compare against
                    // TotalTaxAndInterestPaidValue, the exact string raised here.
                    this.OnPropertyChanged("TotalTaxAndInterestPaidValue");
                }
            }

            private double? _totalTaxAndInterestPaidIgst;
            [DefaultValue(0)]
            public double? TotalTaxAndInterestPaidIgst
            {
                get
                {
                    return _totalTaxAndInterestPaidIgst;
                }
                set
                {
                    if (this._totalTaxAndInterestPaidIgst == value)
                        return;
                    this._totalTaxAndInterestPaidIgst = value;
                    this.OnPropertyChanged("TotalTaxAndInterestPaidIgst");
                }
            }

            /// <summary>
            /// The backing fields of the Cgst and Cess paid totals use different letter casing from
            /// their properties. Only the property names are visible outside the class, and the
            /// notification strings match those property names.
            /// </summary>
            private double? _totalTaxAndInterestPaidcGst;
            [DefaultValue(0)]
            public double? TotalTaxAndInterestPaidCgst
            {
                get
                {
                    return _totalTaxAndInterestPaidcGst;
                }
                set
                {
                    if (this._totalTaxAndInterestPaidcGst == value)
                        return;
                    this._totalTaxAndInterestPaidcGst = value;
                    this.OnPropertyChanged("TotalTaxAndInterestPaidCgst");
                }
            }

            private double? _totalTaxAndInterestPaidSgst;
            [DefaultValue(0)]
            public double? TotalTaxAndInterestPaidSgst
            {
                get
                {
                    return _totalTaxAndInterestPaidSgst;
                }
                set
                {
                    if (this._totalTaxAndInterestPaidSgst == value)
                        return;
                    this._totalTaxAndInterestPaidSgst = value;
                    this.OnPropertyChanged("TotalTaxAndInterestPaidSgst");
                }
            }

            private double? _totalTaxAndInterestPaidcess;
            [DefaultValue(0)]
            public double? TotalTaxAndInterestPaidCess
            {
                get
                {
                    return _totalTaxAndInterestPaidcess;
                }
                set
                {
                    if (this._totalTaxAndInterestPaidcess == value)
                        return;
                    this._totalTaxAndInterestPaidcess = value;
                    this.OnPropertyChanged("TotalTaxAndInterestPaidCess");
                }
            }

            #endregion


            /// <summary>
            /// ErrorMessage and ErrorCode sit on the row itself. As public read-write properties
            /// they are mapped as columns by Entity Framework's default conventions. Both start
            /// null and are compared by exact text.
            /// </summary>
            private string _errorMessage;
            public string ErrorMessage
            {
                get
                {
                    return _errorMessage;
                }
                set
                {
                    if (String.Equals(this._errorMessage, value, StringComparison.Ordinal))
                        return;
                    this._errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// The class never sets either error field itself, so they change only when outside
            /// code writes them. No amount setter clears or refreshes them.
            /// </summary>
            private string _errorCode;
            public string ErrorCode
            {
                get
                {
                    return _errorCode;
                }
                set
                {
                    if (String.Equals(this._errorCode, value, StringComparison.Ordinal))
                        return;
                    this._errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            #region INotifyPropertyChanged implementation

            /// <summary>
            /// Each nested class declares its own event and raiser, so subscribing to a CMP08
            /// record does not deliver changes made on its rows. A listener has to attach to each
            /// row it wants to follow.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Works like the parent's raiser: it does nothing without subscribers and otherwise
            /// calls the handlers synchronously with this row as sender.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion
        }

        /// <summary>
        /// Maps to FormCMP08Table4TaxPayableAndPaid. Unlike the other row types, it stores its
        /// amounts as non-nullable doubles, so an unset amount reads 0 and an entered zero cannot
        /// be told apart from a value never given. The amounts come in five groups of four, one per
        /// tax head Igst, Cgst, Sgst and Cess: reverse charge, other reverse charge, interest, and
        /// two negative-liabilities groups.
        /// </summary>
        [Table("FormCMP08Table4TaxPayableAndPaid")]
        public class Table4TaxPayableAndPaid : INotifyPropertyChanged
        {
            /// <summary>
            /// Own key of the row; several rows of this type can share one Cmp08Id.
            /// </summary>
            private int _Id;
            [Key]
            public int Id
            {
                get { return this._Id; }
                set
                {
                    if (this._Id == value)
                        return;
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            private int _cMP08Id;
            /// <summary>
            /// As on the other row types, Required on an int cannot catch a Cmp08Id left at 0.
            /// </summary>
            [Required]
            public int Cmp08Id
            {
                get { return this._cMP08Id; }
                set
                {
                    if (this._cMP08Id == value)
                        return;
                    this._cMP08Id = value;
                    this.OnPropertyChanged("Cmp08Id");
                }
            }

            #region ReverseCharge Values

            /// <summary>
            /// Being a plain double, the field starts at 0.0. The first assignment of 0 therefore
            /// raises nothing, while a first assignment of 250 raises ReverseChargeIgst once.
            /// </summary>
            private double _reverseChargeIgst;
            [DefaultValue(0)]
            public double ReverseChargeIgst
            {
                get
                {
                    return _reverseChargeIgst;
                }
                set
                {
                    // The comparison is exact floating-point equality. Storing 0.1 + 0.2 over 0.3
                    // counts as a change, because the two doubles differ in their last bits.
                    if (this._reverseChargeIgst == value)
                        return;
                    this._reverseChargeIgst = value;
                    this.OnPropertyChanged("ReverseChargeIgst");
                }
            }

            private double _reverseChargeCgst;
            [DefaultValue(0)]
            public double ReverseChargeCgst
            {
                get
                {
                    return _reverseChargeCgst;
                }
                set
                {
                    if (this._reverseChargeCgst == value)
                        return;
                    this._reverseChargeCgst = value;
                    this.OnPropertyChanged("ReverseChargeCgst");
                }
            }

            private double _reverseChargeSgst;
            [DefaultValue(0)]
            public double ReverseChargeSgst
            {
                get
                {
                    return _reverseChargeSgst;
                }
                set
                {
                    if (this._reverseChargeSgst == value)
                        return;
                    this._reverseChargeSgst = value;
                    this.OnPropertyChanged("ReverseChargeSgst");
                }
            }

            private double _reverseChargeCess;
            [DefaultValue(0)]
            public double ReverseChargeCess
            {
                get
                {
                    return _reverseChargeCess;
                }
                set
                {
                    if (this._reverseChargeCess == value)
                        return;
                    this._reverseChargeCess = value;
                    this.OnPropertyChanged("ReverseChargeCess");
                }
            }

            #endregion

            #region OtherReverseCharge Values

            /// <summary>
            /// The second group of four uses the same heads and the same setter pattern. Its values
            /// are independent of the reverse charge group, and this class keeps no total across
            /// groups.
            /// </summary>
            private double _otherReverseChargeIgst;
            [DefaultValue(0)]
            public double OtherReverseChargeIgst
            {
                get
                {
                    return _otherReverseChargeIgst;
                }
                set
                {
                    if (this._otherReverseChargeIgst == value)
                        return;
                    this._otherReverseChargeIgst = value;
                    this.OnPropertyChanged("OtherReverseChargeIgst");
                }
            }

            private double _otherReverseChargeCgst;
            [DefaultValue(0)]
            public double OtherReverseChargeCgst
            {
                get
                {
                    return _otherReverseChargeCgst;
                }
                set
                {
                    if (this._otherReverseChargeCgst == value)
                        return;
                    this._otherReverseChargeCgst = value;
                    this.OnPropertyChanged("OtherReverseChargeCgst");
                }
            }

            private double _otherReverseChargeSgst;
            [DefaultValue(0)]
            public double OtherReverseChargeSgst
            {
                get
                {
                    return _otherReverseChargeSgst;
                }
                set
                {
                    if (this._otherReverseChargeSgst == value)
                        return;
                    this._otherReverseChargeSgst = value;
                    this.OnPropertyChanged("OtherReverseChargeSgst");
                }
            }

            private double _otherReverseChargeCess;
            [DefaultValue(0)]
            public double OtherReverseChargeCess
            {
                get
                {
                    return _otherReverseChargeCess;
                }
                set
                {
                    if (this._otherReverseChargeCess == value)
                        return;
                    this._otherReverseChargeCess = value;
                    this.OnPropertyChanged("OtherReverseChargeCess");
                }
            }

            #endregion

            #region Interest Values

            /// <summary>
            /// These have the same names as the interest properties in Table3AmountLiableToPay, but
            /// here they are non-nullable. Code copying from Table3 must decide what a null
            /// becomes: assigning a double? directly does not compile, and an explicit cast of a
            /// null value throws InvalidOperationException.
            /// </summary>
            private double _interestIgst;
            [DefaultValue(0)]
            public double InterestIgst
            {
                get
                {
                    return _interestIgst;
                }
                set
                {
                    if (this._interestIgst == value)
                        return;
                    this._interestIgst = value;
                    this.OnPropertyChanged("InterestIgst");
                }
            }

            private double _interestCgst;
            [DefaultValue(0)]
            public double InterestCgst
            {
                get
                {
                    return _interestCgst;
                }
                set
                {
                    if (this._interestCgst == value)
                        return;
                    this._interestCgst = value;
                    this.OnPropertyChanged("InterestCgst");
                }
            }

            private double _interestSgst;
            [DefaultValue(0)]
            public double InterestSgst
            {
                get
                {
                    return _interestSgst;
                }
                set
                {
                    if (this._interestSgst == value)
                        return;
                    this._interestSgst = value;
                    this.OnPropertyChanged("InterestSgst");
                }
            }

            private double _interestCess;
            [DefaultValue(0)]
            public double InterestCess
            {
                get
                {
                    return _interestCess;
                }
                set
                {
                    if (this._interestCess == value)
                        return;
                    this._interestCess = value;
                    this.OnPropertyChanged("InterestCess");
                }
            }

            #endregion

            #region Negative liabilities reverse charge values

            /// <summary>
            /// Four amounts for the negative-liabilities reverse charge group. A plain double holds
            /// negative numbers, and nothing in the setter rejects or flips signs, so whatever sign
            /// the producer uses is stored as given.
            /// </summary>
            private double _negativeLiabilitiesReverseChargeIgst;
            [DefaultValue(0)]
            public double NegativeLiabilitiesReverseChargeIgst
            {
                get
                {
                    return _negativeLiabilitiesReverseChargeIgst;
                }
                set
                {
                    if (this._negativeLiabilitiesReverseChargeIgst == value)
                        return;
                    this._negativeLiabilitiesReverseChargeIgst = value;
                    this.OnPropertyChanged("NegativeLiabilitiesReverseChargeIgst");
                }
            }

            private double _negativeLiabilitiesReverseChargeCgst;
            [DefaultValue(0)]
            public double NegativeLiabilitiesReverseChargeCgst
            {
                get
                {
                    return _negativeLiabilitiesReverseChargeCgst;
                }
                set
                {
                    if (this._negativeLiabilitiesReverseChargeCgst == value)
                        return;
                    this._negativeLiabilitiesReverseChargeCgst = value;
                    this.OnPropertyChanged("NegativeLiabilitiesReverseChargeCgst");
                }
            }

            private double _negativeLiabilitiesReverseChargeSgst;
            [DefaultValue(0)]
            public double NegativeLiabilitiesReverseChargeSgst
            {
                get
                {
                    return _negativeLiabilitiesReverseChargeSgst;
                }
                set
                {
                    if (this._negativeLiabilitiesReverseChargeSgst == value)
                        return;
                    this._negativeLiabilitiesReverseChargeSgst = value;
                    this.OnPropertyChanged("NegativeLiabilitiesReverseChargeSgst");
                }
            }

            private double _negativeLiabilitiesReverseChargeCess;
            [DefaultValue(0)]
            public double NegativeLiabilitiesReverseChargeCess
            {
                get
                {
                    return _negativeLiabilitiesReverseChargeCess;
                }
                set
                {
                    if (this._negativeLiabilitiesReverseChargeCess == value)
                        return;
                    this._negativeLiabilitiesReverseChargeCess = value;
                    this.OnPropertyChanged("NegativeLiabilitiesReverseChargeCess");
                }
            }

            #endregion

            #region Negative liabilities other reverse charge values

            /// <summary>
            /// The last group of four. Together with the groups above it, the row has twenty amount
            /// properties, each raising its own name on change.
            /// </summary>
            private double _negativeLiabilitiesOtherReverseChargeIgst;
            [DefaultValue(0)]
            public double NegativeLiabilitiesOtherReverseChargeIgst
            {
                get
                {
                    return _negativeLiabilitiesOtherReverseChargeIgst;
                }
                set
                {
                    if (this._negativeLiabilitiesOtherReverseChargeIgst == value)
                        return;
                    this._negativeLiabilitiesOtherReverseChargeIgst = value;
                    this.OnPropertyChanged("NegativeLiabilitiesOtherReverseChargeIgst");
                }
            }

            private double _negativeLiabilitiesOtherReverseChargeCgst;
            [DefaultValue(0)]
            public double NegativeLiabilitiesOtherReverseChargeCgst
            {
                get
                {
                    return _negativeLiabilitiesOtherReverseChargeCgst;
                }
                set
                {
                    if (this._negativeLiabilitiesOtherReverseChargeCgst == value)
                        return;
                    this._negativeLiabilitiesOtherReverseChargeCgst = value;
                    this.OnPropertyChanged("NegativeLiabilitiesOtherReverseChargeCgst");
                }
            }

            private double _negativeLiabilitiesOtherReverseChargeSgst;
            [DefaultValue(0)]
            public double NegativeLiabilitiesOtherReverseChargeSgst
            {
                get
                {
                    return _negativeLiabilitiesOtherReverseChargeSgst;
                }
                set
                {
                    if (this._negativeLiabilitiesOtherReverseChargeSgst == value)
                        return;
                    this._negativeLiabilitiesOtherReverseChargeSgst = value;
                    this.OnPropertyChanged("NegativeLiabilitiesOtherReverseChargeSgst");
                }
            }

            private double _negativeLiabilitiesOtherReverseChargeCess;
            [DefaultValue(0)]
            public double NegativeLiabilitiesOtherReverseChargeCess
            {
                get
                {
                    return _negativeLiabilitiesOtherReverseChargeCess;
                }
                set
                {
                    if (this._negativeLiabilitiesOtherReverseChargeCess == value)
                        return;
                    this._negativeLiabilitiesOtherReverseChargeCess = value;
                    this.OnPropertyChanged("NegativeLiabilitiesOtherReverseChargeCess");
                }
            }

            #endregion

            /// <summary>
            /// The error fields mirror those on Table3AmountLiableToPay: strings that start null,
            /// are compared ordinally, and have no link to any amount property.
            /// </summary>
            private string _errorMessage;
            public string ErrorMessage
            {
                get
                {
                    return _errorMessage;
                }
                set
                {
                    if (String.Equals(this._errorMessage, value, StringComparison.Ordinal))
                        return;
                    this._errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            private string _errorCode;
            public string ErrorCode
            {
                get
                {
                    return _errorCode;
                }
                set
                {
                    if (String.Equals(this._errorCode, value, StringComparison.Ordinal))
                        return;
                    this._errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            #region INotifyPropertyChanged implementation

            /// <summary>
            /// Excluded from binary serialization for the same reason as on the parent: attached
            /// handlers would otherwise be carried along with the row.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;

            public virtual void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion
        }

        /// <summary>
        /// Maps to FormCMP08TaxPayableAndOffset. Each row carries a transaction code, description,
        /// liability id and date. Then, for each of the four tax heads, it holds twelve nullable
        /// amounts: payable and paid-by-cash pairs for tax, interest, penalty, late fee, others and
        /// total.
        /// </summary>
        [Table("FormCMP08TaxPayableAndOffset")]
        public class TaxPayableAndOffset : INotifyPropertyChanged
        {
            private int _Id;
            [Key]
            public int Id
            {
                get { return this._Id; }
                set
                {
                    if (this._Id == value)
                        return;
                    this._Id = value;
                    // Same key guard as the other rows; a new row reads 0 until a value is
                    // assigned.
                    this.OnPropertyChanged("Id");
                }
            }

            private int _cMP08Id;
            [Required]
            public int Cmp08Id
            {
                get { return this._cMP08Id; }
                set
                {
                    if (this._cMP08Id == value)
                        return;
                    this._cMP08Id = value;
                    this.OnPropertyChanged("Cmp08Id");
                }
            }

            /// <summary>
            /// An integer code whose meaning is not defined in this class. The description beside
            /// it is stored separately, so changing the code neither updates nor notifies the
            /// description.
            /// </summary>
            private int _transactionCode;

            public int TransactionCode
            {
                get
                {
                    return _transactionCode;
                }
                set
                {
                    if (this._transactionCode == value)
                        return;
                    this._transactionCode = value;
                    this.OnPropertyChanged("TransactionCode");
                }
            }

            /// <summary>
            /// The field is named _transactionCodeDescription, but the property and its
            /// notification are TransactionDescription.
            /// </summary>
            private string _transactionCodeDescription;

            public string TransactionDescription
            {
                get
                {
                    return _transactionCodeDescription;
                }
                set
                {
                    // Uses the string == operator instead of String.Equals with Ordinal. For
                    // strings both compare by ordinal value and treat two nulls as equal, so this
                    // setter behaves like the others.
                    if (this._transactionCodeDescription == value)
                        return;
                    this._transactionCodeDescription = value;
                    this.OnPropertyChanged("TransactionDescription");
                }
            }

            /// <summary>
            /// An integer id with no relationship attribute. TaxPaid has a similarly named
            /// LiabilityID property; nothing here relates the two, so any matching is done by
            /// callers comparing the integers.
            /// </summary>
            private int _liabilityId;

            public int LiabilityId
            {
                get
                {
                    return _liabilityId;
                }
                set
                {
                    if (this._liabilityId == value)
                        return;
                    this._liabilityId = value;
                    this.OnPropertyChanged("LiabilityId");
                }
            }

            /// <summary>
            /// Kept as text, so sorting rows by this property orders them alphabetically. That
            /// matches date order only when every value uses one fixed-width, year-first layout.
            /// </summary>
            private string _transactionDate;

            public string TransactionDate
            {
                get { return this._transactionDate; }
                set
                {
                    if (String.Equals(this._transactionDate, value, StringComparison.Ordinal))
                        return;
                    this._transactionDate = value;
                    this.OnPropertyChanged("TransactionDate");
                }
            }

            #region Igst amounts payable and paid values

            /// <summary>
            /// Each head follows the same layout: a Payable and a PaidByCash amount for tax,
            /// interest, penalty, late fee and others, then a total pair. Nothing adds the parts
            /// into the totals or checks paid against payable, so a row with IgstTaxPayable 100 and
            /// IgstTaxPaidByCash 40 holds exactly those numbers and no derived 60.
            /// </summary>
            private double? _igstTaxPayable;
            [DefaultValue(0)]
            public double? IgstTaxPayable
            {
                get { return this._igstTaxPayable; }
                set
                {
                    // Null and 0 are distinct here: moving from null to 0 raises IgstTaxPayable,
                    // and a later reset to null raises it again.
                    if (this._igstTaxPayable == value)
                        return;
                    this._igstTaxPayable = value;
                    this.OnPropertyChanged("IgstTaxPayable");
                }
            }
            private double? _igstTaxPaidByCash;
            [DefaultValue(0)]
            public double? IgstTaxPaidByCash
            {
                get { return this._igstTaxPaidByCash; }
                set
                {
                    if (this._igstTaxPaidByCash == value)
                        return;
                    this._igstTaxPaidByCash = value;
                    // Paid-by-cash values are stored independently of the payable ones; setting
                    // this raises only IgstTaxPaidByCash, not IgstTaxPayable.
                    this.OnPropertyChanged("IgstTaxPaidByCash");
                }
            }

            private double? _igstInterestPayable;
            [DefaultValue(0)]
            public double? IgstInterestPayable
            {
                get { return this._igstInterestPayable; }
                set
                {
                    if (this._igstInterestPayable == value)
                        return;
                    this._igstInterestPayable = value;
                    this.OnPropertyChanged("IgstInterestPayable");
                }
            }

            private double? _igstInterestPaidByCash;
            [DefaultValue(0)]
            public double? IgstInterestPaidByCash
            {
                get { return this._igstInterestPaidByCash; }
                set
                {
                    if (this._igstInterestPaidByCash == value)
                        return;
                    this._igstInterestPaidByCash = value;
                    this.OnPropertyChanged("IgstInterestPaidByCash");
                }
            }
            private double? _igstPenaltyPayable;
            [DefaultValue(0)]
            public double? IgstPenaltyPayable
            {
                get { return this._igstPenaltyPayable; }
                set
                {
                    if (this._igstPenaltyPayable == value)
                        return;
                    this._igstPenaltyPayable = value;
                    this.OnPropertyChanged("IgstPenaltyPayable");
                }
            }

            private double? _igstPenaltyPaidByCash;
            [DefaultValue(0)]
            public double? IgstPenaltyPaidByCash
            {
                get { return this._igstPenaltyPaidByCash; }
                set
                {
                    if (this._igstPenaltyPaidByCash == value)
                        return;
                    this._igstPenaltyPaidByCash = value;
                    this.OnPropertyChanged("IgstPenaltyPaidByCash");
                }
            }

            private double? _igstLateFeePayable;
            [DefaultValue(0)]
            public double? IgstLateFeePayable
            {
                get { return this._igstLateFeePayable; }
                set
                {
                    if (this._igstLateFeePayable == value)
                        return;
                    this._igstLateFeePayable = value;
                    this.OnPropertyChanged("IgstLateFeePayable");
                }
            }
            private double? _igstLateFeePaidByCash;
            [DefaultValue(0)]
            public double? IgstLateFeePaidByCash
            {
                get { return this._igstLateFeePaidByCash; }
                set
                {
                    if (this._igstLateFeePaidByCash == value)
                        return;
                    this._igstLateFeePaidByCash = value;
                    this.OnPropertyChanged("IgstLateFeePaidByCash");
                }
            }

            private double? _igstOthersPayable;
            [DefaultValue(0)]
            public double? IgstOthersPayable
            {
                get { return this._igstOthersPayable; }
                set
                {
                    if (this._igstOthersPayable == value)
                        return;
                    this._igstOthersPayable = value;
                    this.OnPropertyChanged("IgstOthersPayable");
                }
            }

            private double? _igstOthersPaidByCash;
            [DefaultValue(0)]
            public double? IgstOthersPaidByCash
            {
                get { return this._igstOthersPaidByCash; }
                set
                {
                    if (this._igstOthersPaidByCash == value)
                        return;
                    this._igstOthersPaidByCash = value;
                    this.OnPropertyChanged("IgstOthersPaidByCash");
                }
            }

            /// <summary>
            /// The total pair is independent storage. After IgstTaxPayable is set to 100 and
            /// IgstInterestPayable to 5, IgstTotalPayable still holds its last assigned value,
            /// possibly null, until a caller sets it to 105.
            /// </summary>
            private double? _igstTotalPayable;
            [DefaultValue(0)]
            public double? IgstTotalPayable
            {
                get { return this._igstTotalPayable; }
                set
                {
                    if (this._igstTotalPayable == value)
                        return;
                    this._igstTotalPayable = value;
                    this.OnPropertyChanged("IgstTotalPayable");
                }
            }

            private double? _igstTotalPaidByCash;
            [DefaultValue(0)]
            public double? IgstTotalPaidByCash
            {
                get { return this._igstTotalPaidByCash; }
                set
                {
                    if (this._igstTotalPaidByCash == value)
                        return;
                    this._igstTotalPaidByCash = value;
                    this.OnPropertyChanged("IgstTotalPaidByCash");
                }
            }

            #endregion

            #region Cgst amounts payable and paid values

            /// <summary>
            /// The Cgst group has the same twelve properties as the Igst group, with the Cgst
            /// prefix. Each setter raises only its own name, so a view showing a Cgst column
            /// refreshes independently of the other heads.
            /// </summary>
            private double? _cgstTaxPayable;
            [DefaultValue(0)]
            public double? CgstTaxPayable
            {
                get { return this._cgstTaxPayable; }
                set
                {
                    if (this._cgstTaxPayable == value)
                        return;
                    this._cgstTaxPayable = value;
                    this.OnPropertyChanged("CgstTaxPayable");
                }
            }
            private double? _cgstTaxPaidByCash;
            [DefaultValue(0)]
            public double? CgstTaxPaidByCash
            {
                get { return this._cgstTaxPaidByCash; }
                set
                {
                    if (this._cgstTaxPaidByCash == value)
                        return;
                    this._cgstTaxPaidByCash = value;
                    this.OnPropertyChanged("CgstTaxPaidByCash");
                }
            }

            private double? _cgstInterestPayable;
            [DefaultValue(0)]
            public double? CgstInterestPayable
            {
                get { return this._cgstInterestPayable; }
                set
                {
                    if (this._cgstInterestPayable == value)
                        return;
                    this._cgstInterestPayable = value;
                    this.OnPropertyChanged("CgstInterestPayable");
                }
            }

            private double? _cgstInterestPaidByCash;
            [DefaultValue(0)]
            public double? CgstInterestPaidByCash
            {
                get { return this._cgstInterestPaidByCash; }
                set
                {
                    if (this._cgstInterestPaidByCash == value)
                        return;
                    this._cgstInterestPaidByCash = value;
                    this.OnPropertyChanged("CgstInterestPaidByCash");
                }
            }
            private double? _cgstPenaltyPayable;
            [DefaultValue(0)]
            public double? CgstPenaltyPayable
            {
                get { return this._cgstPenaltyPayable; }
                set
                {
                    if (this._cgstPenaltyPayable == value)
                        return;
                    this._cgstPenaltyPayable = value;
                    this.OnPropertyChanged("CgstPenaltyPayable");
                }
            }

            private double? _cgstPenaltyPaidByCash;
            [DefaultValue(0)]
            public double? CgstPenaltyPaidByCash
            {
                get { return this._cgstPenaltyPaidByCash; }
                set
                {
                    if (this._cgstPenaltyPaidByCash == value)
                        return;
                    this._cgstPenaltyPaidByCash = value;
                    this.OnPropertyChanged("CgstPenaltyPaidByCash");
                }
            }

            private double? _cgstLateFeePayable;
            [DefaultValue(0)]
            public double? CgstLateFeePayable
            {
                get { return this._cgstLateFeePayable; }
                set
                {
                    if (this._cgstLateFeePayable == value)
                        return;
                    this._cgstLateFeePayable = value;
                    this.OnPropertyChanged("CgstLateFeePayable");
                }
            }
            private double? _cgstLateFeePaidByCash;
            [DefaultValue(0)]
            public double? CgstLateFeePaidByCash
            {
                get { return this._cgstLateFeePaidByCash; }
                set
                {
                    if (this._cgstLateFeePaidByCash == value)
                        return;
                    this._cgstLateFeePaidByCash = value;
                    this.OnPropertyChanged("CgstLateFeePaidByCash");
                }
            }

            private double? _cgstOthersPayable;
            [DefaultValue(0)]
            public double? CgstOthersPayable
            {
                get { return this._cgstOthersPayable; }
                set
                {
                    if (this._cgstOthersPayable == value)
                        return;
                    this._cgstOthersPayable = value;
                    this.OnPropertyChanged("CgstOthersPayable");
                }
            }

            private double? _cgstOthersPaidByCash;
            [DefaultValue(0)]
            public double? CgstOthersPaidByCash
            {
                get { return this._cgstOthersPaidByCash; }
                set
                {
                    if (this._cgstOthersPaidByCash == value)
                        return;
                    this._cgstOthersPaidByCash = value;
                    this.OnPropertyChanged("CgstOthersPaidByCash");
                }
            }

            private double? _cgstTotalPayable;
            [DefaultValue(0)]
            public double? CgstTotalPayable
            {
                get { return this._cgstTotalPayable; }
                set
                {
                    if (this._cgstTotalPayable == value)
                        return;
                    this._cgstTotalPayable = value;
                    this.OnPropertyChanged("CgstTotalPayable");
                }
            }

            private double? _cgstTotalPaidByCash;
            [DefaultValue(0)]
            public double? CgstTotalPaidByCash
            {
                get { return this._cgstTotalPaidByCash; }
                set
                {
                    if (this._cgstTotalPaidByCash == value)
                        return;
                    this._cgstTotalPaidByCash = value;
                    this.OnPropertyChanged("CgstTotalPaidByCash");
                }
            }

            #endregion

            #region Sgst amounts payable and paid values

            /// <summary>
            /// The Sgst group is laid out exactly like Igst and Cgst above. In each of its twelve
            /// setters the field, the property and the notified name refer to the same amount.
            /// </summary>
            private double? _sgstTaxPayable;
            [DefaultValue(0)]
            public double? SgstTaxPayable
            {
                get { return this._sgstTaxPayable; }
                set
                {
                    if (this._sgstTaxPayable == value)
                        return;
                    this._sgstTaxPayable = value;
                    this.OnPropertyChanged("SgstTaxPayable");
                }
            }
            private double? _sgstTaxPaidByCash;
            [DefaultValue(0)]
            public double? SgstTaxPaidByCash
            {
                get { return this._sgstTaxPaidByCash; }
                set
                {
                    if (this._sgstTaxPaidByCash == value)
                        return;
                    this._sgstTaxPaidByCash = value;
                    this.OnPropertyChanged("SgstTaxPaidByCash");
                }
            }

            private double? _sgstInterestPayable;
            [DefaultValue(0)]
            public double? SgstInterestPayable
            {
                get { return this._sgstInterestPayable; }
                set
                {
                    if (this._sgstInterestPayable == value)
                        return;
                    this._sgstInterestPayable = value;
                    this.OnPropertyChanged("SgstInterestPayable");
                }
            }

            private double? _sgstInterestPaidByCash;
            [DefaultValue(0)]
            public double? SgstInterestPaidByCash
            {
                get { return this._sgstInterestPaidByCash; }
                set
                {
                    if (this._sgstInterestPaidByCash == value)
                        return;
                    this._sgstInterestPaidByCash = value;
                    this.OnPropertyChanged("SgstInterestPaidByCash");
                }
            }
            private double? _sgstPenaltyPayable;
            [DefaultValue(0)]
            public double? SgstPenaltyPayable
            {
                get { return this._sgstPenaltyPayable; }
                set
                {
                    if (this._sgstPenaltyPayable == value)
                        return;
                    this._sgstPenaltyPayable = value;
                    this.OnPropertyChanged("SgstPenaltyPayable");
                }
            }

            private double? _sgstPenaltyPaidByCash;
            [DefaultValue(0)]
            public double? SgstPenaltyPaidByCash
            {
                get { return this._sgstPenaltyPaidByCash; }
                set
                {
                    if (this._sgstPenaltyPaidByCash == value)
                        return;
                    this._sgstPenaltyPaidByCash = value;
                    this.OnPropertyChanged("SgstPenaltyPaidByCash");
                }
            }

            private double? _sgstLateFeePayable;
            [DefaultValue(0)]
            public double? SgstLateFeePayable
            {
                get { return this._sgstLateFeePayable; }
                set
                {
                    if (this._sgstLateFeePayable == value)
                        return;
                    this._sgstLateFeePayable = value;
                    this.OnPropertyChanged("SgstLateFeePayable");
                }
            }
            private double? _sgstLateFeePaidByCash;
            [DefaultValue(0)]
            public double? SgstLateFeePaidByCash
            {
                get { return this._sgstLateFeePaidByCash; }
                set
                {
                    if (this._sgstLateFeePaidByCash == value)
                        return;
                    this._sgstLateFeePaidByCash = value;
                    this.OnPropertyChanged("SgstLateFeePaidByCash");
                }
            }

            private double? _sgstOthersPayable;
            [DefaultValue(0)]
            public double? SgstOthersPayable
            {
                get { return this._sgstOthersPayable; }
                set
                {
                    if (this._sgstOthersPayable == value)
                        return;
                    this._sgstOthersPayable = value;
                    this.OnPropertyChanged("SgstOthersPayable");
                }
            }

            private double? _sgstOthersPaidByCash;
            [DefaultValue(0)]
            public double? SgstOthersPaidByCash
            {
                get { return this._sgstOthersPaidByCash; }
                set
                {
                    if (this._sgstOthersPaidByCash == value)
                        return;
                    this._sgstOthersPaidByCash = value;
                    this.OnPropertyChanged("SgstOthersPaidByCash");
                }
            }

            private double? _sgstTotalPayable;
            [DefaultValue(0)]
            public double? SgstTotalPayable
            {
                get { return this._sgstTotalPayable; }
                set
                {
                    if (this._sgstTotalPayable == value)
                        return;
                    this._sgstTotalPayable = value;
                    this.OnPropertyChanged("SgstTotalPayable");
                }
            }

            private double? _sgstTotalPaidByCash;
            [DefaultValue(0)]
            public double? SgstTotalPaidByCash
            {
                get { return this._sgstTotalPaidByCash; }
                set
                {
                    if (this._sgstTotalPaidByCash == value)
                        return;
                    this._sgstTotalPaidByCash = value;
                    this.OnPropertyChanged("SgstTotalPaidByCash");
                }
            }

            #endregion

            #region Cess amounts payable and paid values

            /// <summary>
            /// The Cess group closes the row's amounts. Its twelve nullable values bring the row to
            /// forty-eight amounts, besides its identity and transaction fields.
            /// </summary>
            private double? _cessTaxPayable;
            [DefaultValue(0)]
            public double? CessTaxPayable
            {
                get { return this._cessTaxPayable; }
                set
                {
                    if (this._cessTaxPayable == value)
                        return;
                    this._cessTaxPayable = value;
                    this.OnPropertyChanged("CessTaxPayable");
                }
            }
            private double? _cessTaxPaidByCash;
            [DefaultValue(0)]
            public double? CessTaxPaidByCash
            {
                get { return this._cessTaxPaidByCash; }
                set
                {
                    if (this._cessTaxPaidByCash == value)
                        return;
                    this._cessTaxPaidByCash = value;
                    this.OnPropertyChanged("CessTaxPaidByCash");
                }
            }

            private double? _cessInterestPayable;
            [DefaultValue(0)]
            public double? CessInterestPayable
            {
                get { return this._cessInterestPayable; }
                set
                {
                    if (this._cessInterestPayable == value)
                        return;
                    this._cessInterestPayable = value;
                    this.OnPropertyChanged("CessInterestPayable");
                }
            }

            private double? _cessInterestPaidByCash;
            [DefaultValue(0)]
            public double? CessInterestPaidByCash
            {
                get { return this._cessInterestPaidByCash; }
                set
                {
                    if (this._cessInterestPaidByCash == value)
                        return;
                    this._cessInterestPaidByCash = value;
                    this.OnPropertyChanged("CessInterestPaidByCash");
                }
            }
            private double? _cessPenaltyPayable;
            [DefaultValue(0)]
            public double? CessPenaltyPayable
            {
                get { return this._cessPenaltyPayable; }
                set
                {
                    if (this._cessPenaltyPayable == value)
                        return;
                    this._cessPenaltyPayable = value;
                    this.OnPropertyChanged("CessPenaltyPayable");
                }
            }

            private double? _cessPenaltyPaidByCash;
            [DefaultValue(0)]
            public double? CessPenaltyPaidByCash
            {
                get { return this._cessPenaltyPaidByCash; }
                set
                {
                    if (this._cessPenaltyPaidByCash == value)
                        return;
                    this._cessPenaltyPaidByCash = value;
                    this.OnPropertyChanged("CessPenaltyPaidByCash");
                }
            }

            private double? _cessLateFeePayable;
            [DefaultValue(0)]
            public double? CessLateFeePayable
            {
                get { return this._cessLateFeePayable; }
                set
                {
                    if (this._cessLateFeePayable == value)
                        return;
                    this._cessLateFeePayable = value;
                    this.OnPropertyChanged("CessLateFeePayable");
                }
            }
            private double? _cessLateFeePaidByCash;
            [DefaultValue(0)]
            public double? CessLateFeePaidByCash
            {
                get { return this._cessLateFeePaidByCash; }
                set
                {
                    if (this._cessLateFeePaidByCash == value)
                        return;
                    this._cessLateFeePaidByCash = value;
                    this.OnPropertyChanged("CessLateFeePaidByCash");
                }
            }

            private double? _cessOthersPayable;
            [DefaultValue(0)]
            public double? CessOthersPayable
            {
                get { return this._cessOthersPayable; }
                set
                {
                    if (this._cessOthersPayable == value)
                        return;
                    this._cessOthersPayable = value;
                    this.OnPropertyChanged("CessOthersPayable");
                }
            }

            private double? _cessOthersPaidByCash;
            [DefaultValue(0)]
            public double? CessOthersPaidByCash
            {
                get { return this._cessOthersPaidByCash; }
                set
                {
                    if (this._cessOthersPaidByCash == value)
                        return;
                    this._cessOthersPaidByCash = value;
                    this.OnPropertyChanged("CessOthersPaidByCash");
                }
            }

            private double? _cessTotalPayable;
            [DefaultValue(0)]
            public double? CessTotalPayable
            {
                get { return this._cessTotalPayable; }
                set
                {
                    if (this._cessTotalPayable == value)
                        return;
                    this._cessTotalPayable = value;
                    this.OnPropertyChanged("CessTotalPayable");
                }
            }

            private double? _cessTotalPaidByCash;
            [DefaultValue(0)]
            public double? CessTotalPaidByCash
            {
                get { return this._cessTotalPaidByCash; }
                set
                {
                    if (this._cessTotalPaidByCash == value)
                        return;
                    this._cessTotalPaidByCash = value;
                    this.OnPropertyChanged("CessTotalPaidByCash");
                }
            }

            #endregion

            /// <summary>
            /// The error fields on this row type work like those in the Table3 and Table4 rows:
            /// they start null and change only when outside code writes them.
            /// </summary>
            private string _errorMessage;
            public string ErrorMessage
            {
                get
                {
                    return _errorMessage;
                }
                set
                {
                    if (String.Equals(this._errorMessage, value, StringComparison.Ordinal))
                        return;
                    this._errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            private string _errorCode;
            public string ErrorCode
            {
                get
                {
                    return _errorCode;
                }
                set
                {
                    if (String.Equals(this._errorCode, value, StringComparison.Ordinal))
                        return;
                    this._errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            #region INotifyPropertyChanged implementation

            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises change notifications for this row only; the parent CMP08 and its collection
            /// are not told.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion
        }

        /// <summary>
        /// Maps to FormCMP08TaxPaidDetails and records cash payments only. For each tax head it
        /// holds PaidByCash amounts for tax, interest, penalty, late fees, others and a total, with
        /// no payable figures. It adds a string DebitID, spells its liability property LiabilityID,
        /// and uses LateFees where TaxPayableAndOffset uses LateFee, so code copying between the
        /// two types has to map those names by hand.
        /// </summary>
        [Table("FormCMP08TaxPaidDetails")]
        public class TaxPaid : INotifyPropertyChanged
        {
            private int _Id;
            [Key]
            public int Id
            {
                get { return this._Id; }
                set
                {
                    if (this._Id == value)
                        return;
                    this._Id = value;
                    // The row's own key; many TaxPaid rows can share one Cmp08Id inside the
                    // parent's TaxPaidDetails collection.
                    this.OnPropertyChanged("Id");
                }
            }

            private int _cMP08Id;
            [Required]
            public int Cmp08Id
            {
                get { return this._cMP08Id; }
                set
                {
                    if (this._cMP08Id == value)
                        return;
                    this._cMP08Id = value;
                    this.OnPropertyChanged("Cmp08Id");
                }
            }

            /// <summary>
            /// An integer starting at 0; no attribute or code here ties it to the LiabilityId on
            /// TaxPayableAndOffset rows.
            /// </summary>
            private int _liabilityID;
            public int LiabilityID
            {
                get
                {
                    return _liabilityID;
                }
                set
                {
                    if (this._liabilityID == value)
                        return;
                    this._liabilityID = value;
                    this.OnPropertyChanged("LiabilityID");
                }
            }

            /// <summary>
            /// A string id compared ordinally, so an id differing only in letter case counts as a
            /// new value and raises DebitID.
            /// </summary>
            private string _debitId;
            public string DebitID
            {
                get
                {
                    return _debitId;
                }
                set
                {
                    if (String.Equals(this._debitId, value, StringComparison.Ordinal))
                        return;
                    this._debitId = value;
                    this.OnPropertyChanged("DebitID");
                }
            }

            /// <summary>
            /// An integer code, stored and compared like TransactionCode on TaxPayableAndOffset;
            /// its values are not interpreted in this class.
            /// </summary>
            private int _transactionCode;

            public int TransactionCode
            {
                get
                {
                    return _transactionCode;
                }
                set
                {
                    if (this._transactionCode == value)
                        return;
                    this._transactionCode = value;
                    this.OnPropertyChanged("TransactionCode");
                }
            }

            /// <summary>
            /// A date kept as a string, with the same ordering caveat as the other text dates:
            /// alphabetical order equals date order only for a fixed-width, year-first layout.
            /// </summary>
            private string _transactionDate;

            public string TransactionDate
            {
                get { return this._transactionDate; }
                set
                {
                    if (String.Equals(this._transactionDate, value, StringComparison.Ordinal))
                        return;
                    this._transactionDate = value;
                    this.OnPropertyChanged("TransactionDate");
                }
            }

            /// <summary>
            /// The properties in this class carry no DefaultValue attribute, unlike the matching
            /// ones in TaxPayableAndOffset. Since that attribute sets nothing at run time, both
            /// start as null. The heads here appear in the order Sgst, Cgst, Igst, Cess.
            /// </summary>
            private double? _sGSTTaxPaidByCash;
            public double? SgstTaxPaidByCash
            {
                get
                {
                    return _sGSTTaxPaidByCash;
                }
                set
                {
                    if (this._sGSTTaxPaidByCash == value)
                        return;
                    this._sGSTTaxPaidByCash = value;
                    this.OnPropertyChanged("SgstTaxPaidByCash");
                }
            }

            private double? _sGSTInterestPaidByCash;
            public double? SgstInterestPaidByCash
            {
                get
                {
                    return _sGSTInterestPaidByCash;
                }
                set
                {
                    if (this._sGSTInterestPaidByCash == value)
                        return;
                    this._sGSTInterestPaidByCash = value;
                    this.OnPropertyChanged("SgstInterestPaidByCash");
                }
            }

            private double? _sGSTPenaltyPaidByCash;
            public double? SgstPenaltyPaidByCash
            {
                get
                {
                    return _sGSTPenaltyPaidByCash;
                }
                set
                {
                    if (this._sGSTPenaltyPaidByCash == value)
                        return;
                    this._sGSTPenaltyPaidByCash = value;
                    this.OnPropertyChanged("SgstPenaltyPaidByCash");
                }
            }

            /// <summary>
            /// The backing fields for this head begin with _sGST, while the property and notified
            /// names use Sgst. Only the latter are seen by bindings and by Entity Framework.
            /// </summary>
            private double? _sGSTLateFeesPaidByCash;
            public double? SgstLateFeesPaidByCash
            {
                get
                {
                    return _sGSTLateFeesPaidByCash;
                }
                set
                {
                    if (this._sGSTLateFeesPaidByCash == value)
                        return;
                    this._sGSTLateFeesPaidByCash = value;
                    this.OnPropertyChanged("SgstLateFeesPaidByCash");
                }
            }

            private double? _sGSTOthersPaidByCash;
            public double? SgstOthersPaidByCash
            {
                get
                {
                    return _sGSTOthersPaidByCash;
                }
                set
                {
                    if (this._sGSTOthersPaidByCash == value)
                        return;
                    this._sGSTOthersPaidByCash = value;
                    this.OnPropertyChanged("SgstOthersPaidByCash");
                }
            }

            /// <summary>
            /// A stored total that is not recomputed when the five Sgst parts above change. Writing
            /// 0 over null still raises SgstTotalPaidByCash.
            /// </summary>
            private double? _sGSTTotalPaidByCash;
            public double? SgstTotalPaidByCash
            {
                get
                {
                    return _sGSTTotalPaidByCash;
                }
                set
                {
                    if (this._sGSTTotalPaidByCash == value)
                        return;
                    this._sGSTTotalPaidByCash = value;
                    this.OnPropertyChanged("SgstTotalPaidByCash");
                }
            }

            /// <summary>
            /// The Cgst head repeats the six paid-by-cash amounts. Each setter raises only its own
            /// property name.
            /// </summary>
            private double? _cGSTTaxPaidByCash;
            public double? CgstTaxPaidByCash
            {
                get
                {
                    return _cGSTTaxPaidByCash;
                }
                set
                {
                    if (this._cGSTTaxPaidByCash == value)
                        return;
                    this._cGSTTaxPaidByCash = value;
                    this.OnPropertyChanged("CgstTaxPaidByCash");
                }
            }

            private double? _cGSTInterestPaidByCash;
            public double? CgstInterestPaidByCash
            {
                get
                {
                    return _cGSTInterestPaidByCash;
                }
                set
                {
                    if (this._cGSTInterestPaidByCash == value)
                        return;
                    this._cGSTInterestPaidByCash = value;
                    this.OnPropertyChanged("CgstInterestPaidByCash");
                }
            }

            private double? _cGSTPenaltyPaidByCash;
            public double? CgstPenaltyPaidByCash
            {
                get
                {
                    return _cGSTPenaltyPaidByCash;
                }
                set
                {
                    if (this._cGSTPenaltyPaidByCash == value)
                        return;
                    this._cGSTPenaltyPaidByCash = value;
                    this.OnPropertyChanged("CgstPenaltyPaidByCash");
                }
            }

            private double? _cGSTLateFeesPaidByCash;
            public double? CgstLateFeesPaidByCash
            {
                get
                {
                    return _cGSTLateFeesPaidByCash;
                }
                set
                {
                    if (this._cGSTLateFeesPaidByCash == value)
                        return;
                    this._cGSTLateFeesPaidByCash = value;
                    this.OnPropertyChanged("CgstLateFeesPaidByCash");
                }
            }

            private double? _cGSTOthersPaidByCash;
            public double? CgstOthersPaidByCash
            {
                get
                {
                    return _cGSTOthersPaidByCash;
                }
                set
                {
                    if (this._cGSTOthersPaidByCash == value)
                        return;
                    this._cGSTOthersPaidByCash = value;
                    this.OnPropertyChanged("CgstOthersPaidByCash");
                }
            }

            /// <summary>
            /// The Cgst total is held as given, like the Sgst total above.
            /// </summary>
            private double? _cGSTTotalPaidByCash;
            public double? CgstTotalPaidByCash
            {
                get
                {
                    return _cGSTTotalPaidByCash;
                }
                set
                {
                    if (this._cGSTTotalPaidByCash == value)
                        return;
                    this._cGSTTotalPaidByCash = value;
                    this.OnPropertyChanged("CgstTotalPaidByCash");
                }
            }

            /// <summary>
            /// The Igst head, in the same six-amount layout; the field prefix _iGST differs in
            /// casing from the Igst property names.
            /// </summary>
            private double? _iGSTTaxPaidByCash;
            public double? IgstTaxPaidByCash
            {
                get
                {
                    return _iGSTTaxPaidByCash;
                }
                set
                {
                    if (this._iGSTTaxPaidByCash == value)
                        return;
                    this._iGSTTaxPaidByCash = value;
                    this.OnPropertyChanged("IgstTaxPaidByCash");
                }
            }

            private double? _iGSTInterestPaidByCash;
            public double? IgstInterestPaidByCash
            {
                get
                {
                    return _iGSTInterestPaidByCash;
                }
                set
                {
                    if (this._iGSTInterestPaidByCash == value)
                        return;
                    this._iGSTInterestPaidByCash = value;
                    this.OnPropertyChanged("IgstInterestPaidByCash");
                }
            }

            private double? _iGSTPenaltyPaidByCash;
            public double? IgstPenaltyPaidByCash
            {
                get
                {
                    return _iGSTPenaltyPaidByCash;
                }
                set
                {
                    if (this._iGSTPenaltyPaidByCash == value)
                        return;
                    this._iGSTPenaltyPaidByCash = value;
                    this.OnPropertyChanged("IgstPenaltyPaidByCash");
                }
            }

            private double? _iGSTLateFeesPaidByCash;
            public double? IgstLateFeesPaidByCash
            {
                get
                {
                    return _iGSTLateFeesPaidByCash;
                }
                set
                {
                    if (this._iGSTLateFeesPaidByCash == value)
                        return;
                    this._iGSTLateFeesPaidByCash = value;
                    this.OnPropertyChanged("IgstLateFeesPaidByCash");
                }
            }

            private double? _iGSTOthersPaidByCash;
            public double? IgstOthersPaidByCash
            {
                get
                {
                    return _iGSTOthersPaidByCash;
                }
                set
                {
                    if (this._iGSTOthersPaidByCash == value)
                        return;
                    this._iGSTOthersPaidByCash = value;
                    this.OnPropertyChanged("IgstOthersPaidByCash");
                }
            }

            private double? _iGSTTotalPaidByCash;
            public double? IgstTotalPaidByCash
            {
                get
                {
                    return _iGSTTotalPaidByCash;
                }
                set
                {
                    if (this._iGSTTotalPaidByCash == value)
                        return;
                    this._iGSTTotalPaidByCash = value;
                    this.OnPropertyChanged("IgstTotalPaidByCash");
                }
            }

            /// <summary>
            /// The Cess fields use all-lowercase names, and _cesslatfeespaidbycash backs
            /// CessLateFeesPaidByCash. The setters raise the property names, so renaming a field
            /// alone changes nothing visible, while renaming a property also requires changing its
            /// string.
            /// </summary>
            private double? _cesstaxpaidbycash;
            public double? CessTaxPaidByCash
            {
                get
                {
                    return _cesstaxpaidbycash;
                }
                set
                {
                    if (this._cesstaxpaidbycash == value)
                        return;
                    this._cesstaxpaidbycash = value;
                    this.OnPropertyChanged("CessTaxPaidByCash");
                }
            }

            private double? _cessinterestpaidbycash;
            public double? CessInterestPaidByCash
            {
                get
                {
                    return _cessinterestpaidbycash;
                }
                set
                {
                    if (this._cessinterestpaidbycash == value)
                        return;
                    this._cessinterestpaidbycash = value;
                    this.OnPropertyChanged("CessInterestPaidByCash");
                }
            }

            private double? _cesspenaltypaidbycash;
            public double? CessPenaltyPaidByCash
            {
                get
                {
                    return _cesspenaltypaidbycash;
                }
                set
                {
                    if (this._cesspenaltypaidbycash == value)
                        return;
                    this._cesspenaltypaidbycash = value;
                    this.OnPropertyChanged("CessPenaltyPaidByCash");
                }
            }

            private double? _cesslatfeespaidbycash;
            public double? CessLateFeesPaidByCash
            {
                get
                {
                    return _cesslatfeespaidbycash;
                }
                set
                {
                    if (this._cesslatfeespaidbycash == value)
                        return;
                    this._cesslatfeespaidbycash = value;
                    this.OnPropertyChanged("CessLateFeesPaidByCash");
                }
            }

            private double? _cessOthersPaidByCash;
            public double? CessOthersPaidByCash
            {
                get
                {
                    return _cessOthersPaidByCash;
                }
                set
                {
                    if (this._cessOthersPaidByCash == value)
                        return;
                    this._cessOthersPaidByCash = value;
                    this.OnPropertyChanged("CessOthersPaidByCash");
                }
            }

            /// <summary>
            /// The Cess total is stored independently of the five Cess parts above it.
            /// </summary>
            private double? _cesstotalpaidbycash;
            public double? CessTotalPaidByCash
            {
                get
                {
                    return _cesstotalpaidbycash;
                }
                set
                {
                    if (this._cesstotalpaidbycash == value)
                        return;
                    this._cesstotalpaidbycash = value;
                    this.OnPropertyChanged("CessTotalPaidByCash");
                }
            }

            #region INotifyPropertyChanged implementation

            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// The row-level raiser; handlers run synchronously with this TaxPaid object as sender.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion
        }

        /// <summary>
        /// Maps to FormCMP08ITCCashBalanceDetails and holds a balance snapshot: a GSTIN, an as-on
        /// date string, four per-head total balances and, for each of the four heads, tax,
        /// interest, penality, fee and other amounts. That makes twenty-four nullable doubles in
        /// all.
        /// </summary>
        [Table("FormCMP08ITCCashBalanceDetails")]
        public class ItcCashBalanceDetails : INotifyPropertyChanged
        {
            private int _Id;
            [Key]
            public int Id
            {
                get { return this._Id; }
                set
                {
                    if (this._Id == value)
                        return;
                    this._Id = value;
                    // Same key and guard pattern as the other rows.
                    this.OnPropertyChanged("Id");
                }
            }

            private int _cMP08Id;
            [Required]
            public int Cmp08Id
            {
                get { return this._cMP08Id; }
                set
                {
                    if (this._cMP08Id == value)
                        return;
                    this._cMP08Id = value;
                    this.OnPropertyChanged("Cmp08Id");
                }
            }

            /// <summary>
            /// The row's own GSTIN, separate from the parent's. Nothing copies or compares the two,
            /// so a row can hold a different value from its parent record.
            /// </summary>
            private string _gSTIN;
            public string GSTIN
            {
                get { return this._gSTIN; }
                set
                {
                    if (String.Equals(this._gSTIN, value, StringComparison.Ordinal))
                        return;
                    this._gSTIN = value;
                    this.OnPropertyChanged("GSTIN");
                }
            }

            /// <summary>
            /// The as-on date is kept as text and compared ordinally, so two formats of the same
            /// day are different values.
            /// </summary>
            private string _balanceAsOnDate;
            public string BalanceAsOnDate
            {
                get
                {
                    return _balanceAsOnDate;
                }
                set
                {
                    if (String.Equals(this._balanceAsOnDate, value, StringComparison.Ordinal))
                        return;
                    this._balanceAsOnDate = value;
                    this.OnPropertyChanged("BalanceAsOnDate");
                }
            }

            /// <summary>
            /// The four total balances are stored alongside the parts below and are not summed from
            /// them. Cash_IgstTotalBalance keeps its value when Cash_IgstTax or Cash_IgstInterest
            /// change.
            /// </summary>
            private double? _cashIgstTotalBalance;
            [DefaultValue(0)]
            public double? Cash_IgstTotalBalance
            {
                get
                {
                    return _cashIgstTotalBalance;
                }
                set
                {
                    if (this._cashIgstTotalBalance == value)
                        return;
                    this._cashIgstTotalBalance = value;
                    this.OnPropertyChanged("Cash_IgstTotalBalance");
                }
            }

            private double? _cashCgstTotalBalance;
            [DefaultValue(0)]
            public double? Cash_CgstTotalBalance
            {
                get
                {
                    return _cashCgstTotalBalance;
                }
                set
                {
                    if (this._cashCgstTotalBalance == value)
                        return;
                    this._cashCgstTotalBalance = value;
                    this.OnPropertyChanged("Cash_CgstTotalBalance");
                }
            }

            private double? _cashSgstTotalBalance;
            [DefaultValue(0)]
            public double? Cash_SgstTotalBalance
            {
                get
                {
                    return _cashSgstTotalBalance;
                }
                set
                {
                    if (this._cashSgstTotalBalance == value)
                        return;
                    this._cashSgstTotalBalance = value;
                    this.OnPropertyChanged("Cash_SgstTotalBalance");
                }
            }

            private double? _cashCessTotalBalance;
            [DefaultValue(0)]
            public double? Cash_CessTotalBalance
            {
                get
                {
                    return _cashCessTotalBalance;
                }
                set
                {
                    if (this._cashCessTotalBalance == value)
                        return;
                    this._cashCessTotalBalance = value;
                    this.OnPropertyChanged("Cash_CessTotalBalance");
                }
            }

            /// <summary>
            /// Per-head parts follow the order tax, interest, penality, fee, other. The same five
            /// suffixes repeat for Cgst, Sgst and Cess below.
            /// </summary>
            private double? _cashIgstTax;
            [DefaultValue(0)]
            public double? Cash_IgstTax
            {
                get
                {
                    return _cashIgstTax;
                }
                set
                {
                    if (this._cashIgstTax == value)
                        return;
                    this._cashIgstTax = value;
                    this.OnPropertyChanged("Cash_IgstTax");
                }
            }

            private double? _cashIgstInterest;
            [DefaultValue(0)]
            public double? Cash_IgstInterest
            {
                get
                {
                    return _cashIgstInterest;
                }
                set
                {
                    if (this._cashIgstInterest == value)
                        return;
                    this._cashIgstInterest = value;
                    this.OnPropertyChanged("Cash_IgstInterest");
                }
            }

            /// <summary>
            /// The property and notified name both use the spelling Penality; handlers and bindings
            /// must use that exact string.
            /// </summary>
            private double? _cashIgstPenality;
            [DefaultValue(0)]
            public double? Cash_IgstPenality
            {
                get
                {
                    return _cashIgstPenality;
                }
                set
                {
                    if (this._cashIgstPenality == value)
                        return;
                    this._cashIgstPenality = value;
                    this.OnPropertyChanged("Cash_IgstPenality");
                }
            }

            private double? _cashIgstFee;
            [DefaultValue(0)]
            public double? Cash_IgstFee
            {
                get
                {
                    return _cashIgstFee;
                }
                set
                {
                    if (this._cashIgstFee == value)
                        return;
                    this._cashIgstFee = value;
                    this.OnPropertyChanged("Cash_IgstFee");
                }
            }

            private double? _cashIgstOther;
            [DefaultValue(0)]
            public double? Cash_IgstOther
            {
                get
                {
                    return _cashIgstOther;
                }
                set
                {
                    if (this._cashIgstOther == value)
                        return;
                    this._cashIgstOther = value;
                    this.OnPropertyChanged("Cash_IgstOther");
                }
            }

            /// <summary>
            /// The Cgst parts repeat the Igst layout; each writes only its own field and raises
            /// only its own name.
            /// </summary>
            private double? _cashCgstTax;
            [DefaultValue(0)]
            public double? Cash_CgstTax
            {
                get
                {
                    return _cashCgstTax;
                }
                set
                {
                    if (this._cashCgstTax == value)
                        return;
                    this._cashCgstTax = value;
                    this.OnPropertyChanged("Cash_CgstTax");
                }
            }

            private double? _cashCgstInterest;
            [DefaultValue(0)]
            public double? Cash_CgstInterest
            {
                get
                {
                    return _cashCgstInterest;
                }
                set
                {
                    if (this._cashCgstInterest == value)
                        return;
                    this._cashCgstInterest = value;
                    this.OnPropertyChanged("Cash_CgstInterest");
                }
            }

            private double? _cashCgstPenality;
            [DefaultValue(0)]
            public double? Cash_CgstPenality
            {
                get
                {
                    return _cashCgstPenality;
                }
                set
                {
                    if (this._cashCgstPenality == value)
                        return;
                    this._cashCgstPenality = value;
                    this.OnPropertyChanged("Cash_CgstPenality");
                }
            }

            private double? _cashCgstFee;
            [DefaultValue(0)]
            public double? Cash_CgstFee
            {
                get
                {
                    return _cashCgstFee;
                }
                set
                {
                    if (this._cashCgstFee == value)
                        return;
                    this._cashCgstFee = value;
                    this.OnPropertyChanged("Cash_CgstFee");
                }
            }

            private double? _cashCgstOther;
            [DefaultValue(0)]
            public double? Cash_CgstOther
            {
                get
                {
                    return _cashCgstOther;
                }
                set
                {
                    if (this._cashCgstOther == value)
                        return;
                    this._cashCgstOther = value;
                    this.OnPropertyChanged("Cash_CgstOther");
                }
            }

            /// <summary>
            /// The Sgst parts, in the same five-amount layout as Igst and Cgst above.
            /// </summary>
            private double? _cashSgstTax;
            [DefaultValue(0)]
            public double? Cash_SgstTax
            {
                get
                {
                    return _cashSgstTax;
                }
                set
                {
                    if (this._cashSgstTax == value)
                        return;
                    this._cashSgstTax = value;
                    this.OnPropertyChanged("Cash_SgstTax");
                }
            }

            private double? _cashSgstInterest;
            [DefaultValue(0)]
            public double? Cash_SgstInterest
            {
                get
                {
                    return _cashSgstInterest;
                }
                set
                {
                    if (this._cashSgstInterest == value)
                        return;
                    this._cashSgstInterest = value;
                    this.OnPropertyChanged("Cash_SgstInterest");
                }
            }

            private double? _cashSgstPenality;
            [DefaultValue(0)]
            public double? Cash_SgstPenality
            {
                get
                {
                    return _cashSgstPenality;
                }
                set
                {
                    if (this._cashSgstPenality == value)
                        return;
                    this._cashSgstPenality = value;
                    this.OnPropertyChanged("Cash_SgstPenality");
                }
            }

            private double? _cashSgstFee;
            [DefaultValue(0)]
            public double? Cash_SgstFee
            {
                get
                {
                    return _cashSgstFee;
                }
                set
                {
                    if (this._cashSgstFee == value)
                        return;
                    this._cashSgstFee = value;
                    this.OnPropertyChanged("Cash_SgstFee");
                }
            }

            private double? _cashSgstOther;
            [DefaultValue(0)]
            public double? Cash_SgstOther
            {
                get
                {
                    return _cashSgstOther;
                }
                set
                {
                    if (this._cashSgstOther == value)
                        return;
                    this._cashSgstOther = value;
                    this.OnPropertyChanged("Cash_SgstOther");
                }
            }

            /// <summary>
            /// The Cess parts close the row. As with the other heads, Cash_CessTotalBalance is not
            /// derived from these five values.
            /// </summary>
            private double? _cashCessTax;
            [DefaultValue(0)]
            public double? Cash_CessTax
            {
                get
                {
                    return _cashCessTax;
                }
                set
                {
                    if (this._cashCessTax == value)
                        return;
                    this._cashCessTax = value;
                    this.OnPropertyChanged("Cash_CessTax");
                }
            }

            private double? _cashCessInterest;
            [DefaultValue(0)]
            public double? Cash_CessInterest
            {
                get
                {
                    return _cashCessInterest;
                }
                set
                {
                    if (this._cashCessInterest == value)
                        return;
                    this._cashCessInterest = value;
                    this.OnPropertyChanged("Cash_CessInterest");
                }
            }

            private double? _cashCessPenality;
            [DefaultValue(0)]
            public double? Cash_CessPenality
            {
                get
                {
                    return _cashCessPenality;
                }
                set
                {
                    if (this._cashCessPenality == value)
                        return;
                    this._cashCessPenality = value;
                    this.OnPropertyChanged("Cash_CessPenality");
                }
            }

            private double? _cashCessFee;
            [DefaultValue(0)]
            public double? Cash_CessFee
            {
                get
                {
                    return _cashCessFee;
                }
                set
                {
                    if (this._cashCessFee == value)
                        return;
                    this._cashCessFee = value;
                    this.OnPropertyChanged("Cash_CessFee");
                }
            }

            private double? _cashCessOther;
            [DefaultValue(0)]
            public double? Cash_CessOther
            {
                get
                {
                    return _cashCessOther;
                }
                set
                {
                    if (this._cashCessOther == value)
                        return;
                    this._cashCessOther = value;
                    this.OnPropertyChanged("Cash_CessOther");
                }
            }

            #region INotifyPropertyChanged implementation

            /// <summary>
            /// Excluded from binary serialization like the other events, so attached handlers are
            /// not carried along with the row.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// The raiser for balance rows; with no subscribers it returns without creating event
            /// arguments.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion
        }
    }
}
