/*
 * Defines data classes for three tables of the Gstr9 form model. The first is Table 7's parent
 * record, with its error fields and a collection of other-reversal rows. The second is each
 * Table7OtherReversal row. The third is the Table 8 record of ITC amounts, with each amount split
 * into Cgst, Sgst, Igst and Cess. Entity Framework attributes map two of the classes to named
 * tables and link child rows to their parent through Table7OtherReversal.Table7Id. Every setter
 * shown compares the incoming value with the stored one and returns early when they match, so
 * subscribers get one event per actual change.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Runtime.CompilerServices;

#endregion

namespace EvviTo.Core
{
    public partial class Gstr9 : INotifyPropertyChanged
    {
        #region DetailsOfITCReversedIneligibleITC

        public partial class Table7DetailsOfItcReversedAndIneligibleItc : INotifyPropertyChanged
        {
            /// <summary>
            /// Both error fields start null and are only ever changed through their setters, which
            /// raise PropertyChanged with the property's name.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;
            /// <summary>
            /// No collection is created here, so OtherReversal reads null until a caller assigns
            /// one or Entity Framework loads it; readers must handle null.
            /// </summary>
            private ObservableCollection<Table7OtherReversal> _otherReversal;
            /// <summary>
            /// NonSerialized keeps subscriber delegates out of binary serialization; after
            /// deserialization this field is null, so nothing is notified until handlers are added
            /// again.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            public string ErrorMessage
            {
                get => _errorMessage;
                set
                {
                    // string.Equals(string, string) is ordinal and null-aware: null to null
                    // returns silently, but null to "" counts as a change and raises the event.
                    if (string.Equals(_errorMessage, value)) return;
                    _errorMessage = value;
                    OnPropertyChanged();
                }
            }

            public string ErrorCode
            {
                get => _errorCode;
                set
                {
                    if (string.Equals(_errorCode, value)) return;
                    _errorCode = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// On a collection navigation, ForeignKey names the property on the child type, so each
            /// Table7OtherReversal links to its parent through its Table7Id value.
            /// </summary>
            [ForeignKey("Table7Id")]
            public virtual ObservableCollection<Table7OtherReversal> OtherReversal
            {
                get => _otherReversal;
                set
                {
                    // ObservableCollection does not override Equals, so this compares references.
                    // Assigning a new collection with the same items still raises. Adding or
                    // removing items in the current collection does not raise PropertyChanged for
                    // OtherReversal; that only shows through the collection's own
                    // CollectionChanged.
                    if (Equals(_otherReversal, value)) return;
                    _otherReversal = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Subscribers are stored in _propertyChanged through these explicit accessors, and
            /// OnPropertyChanged raises the event from that same delegate.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Delegate combination appends one entry per add, so a handler added twice runs
                // twice per change, and each remove takes off one occurrence.
                add => _propertyChanged += value;
                remove => _propertyChanged -= value;
            }

            /// <summary>
            /// CallerMemberName fills propertyName when a setter calls this with no argument, e.g.
            /// "ErrorCode". The method is virtual, so derived types can override it to see every
            /// notification.
            /// </summary>
            public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                // The null-conditional operator reads _propertyChanged once, so the call never happens with no
                // subscribers. A handler removed on another thread at that moment cannot turn this
                // into a null call.
                _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Table 7a => Details of ITC reversed – Other Reversals For GSTR9
        /// </summary>
        [Table("FormGSTR9Table7OtherReversal")]
        public class Table7OtherReversal : INotifyPropertyChanged
        {
            /// <summary>
            /// The int keys start at 0 and the text and amounts start null. Nothing is filled in at
            /// construction, so a new row has no amounts until they are set.
            /// </summary>
            private int _id;
            private int _table7Id;
            private int _gstr9Id;
            private string _otherReversalDesc;
            private double? _otherReversalCgst;
            private double? _otherReversalSgst;
            private double? _otherReversalIgst;
            private double? _otherReversalCess;

            /// <summary>
            /// The field: target applies NonSerialized to the event's backing delegate field, which
            /// has the same effect as the explicit field used by the Table 7 class above.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Other reversal PK
            /// </summary>
            [Key]
            public int Id
            {
                // By Entity Framework convention a single int key is generated by the database, so
                // a new row keeps 0 here until it is saved and the key is read back.
                get => _id;
                set
                {
                    // Because the field starts at 0, writing 0 to a fresh instance returns here
                    // and raises no event.
                    if (_id == value) return;
                    _id = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Table 7 PK
            /// </summary>
            [Required]
            public int Table7Id
            {
                // Required on a non-nullable int cannot fail on null, so 0 passes validation; only
                // the parent link itself ties this row to a Table 7 record.
                get => _table7Id;
                set
                {
                    if (_table7Id == value) return;
                    _table7Id = value;
                    OnPropertyChanged();
                }
            }
            
			/// <summary>
			/// Unlike Table7Id this has no Required attribute, yet as a non-nullable int it holds 0
			/// whenever it was never set.
			/// </summary>
			public int Gstr9Id
            {
                get => _gstr9Id;
                set
                {
                    if (_gstr9Id == value) return;
                    _gstr9Id = value;
                    OnPropertyChanged();
                }
            }

            public string OtherReversalDesc
            {
                get => _otherReversalDesc;
                set
                {
                    // Ordinal comparison means a change in letter case alone, such as "abc" to
                    // "ABC", is a change and raises the event.
                    if (string.Equals(_otherReversalDesc, value)) return;
                    _otherReversalDesc = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// DefaultValue is metadata only; it does not assign the field, so a new instance reads
            /// null here until a value is set.
            /// </summary>
            [DefaultValue(0)]
            public double? OtherReversalCgst
            {
                get => (_otherReversalCgst);
                set
                {
                    // Nullable Equals compares HasValue first, then the doubles. Stored null and
                    // incoming null are equal, so the setter returns. Stored null and incoming 0
                    // differ, so the event is raised. Stored 5.0 and incoming 5.0 match and
                    // return. Double.Equals treats NaN as equal to NaN, so writing NaN twice
                    // raises only once.
                    if ((_otherReversalCgst).Equals(value)) return;
                    _otherReversalCgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? OtherReversalSgst
            {
                get => (_otherReversalSgst);
                set
                {
                    // Same guard as Cgst: clearing a stored value to null raises the event, and so
                    // does going from null to any number.
                    if ((_otherReversalSgst).Equals(value)) return;
                    _otherReversalSgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? OtherReversalIgst
            {
                get => (_otherReversalIgst);
                set
                {
                    // Comparison is exact, so 0.1 + 0.2 written over a stored 0.3 counts as a
                    // change, because the two doubles differ in their last bits.
                    if ((_otherReversalIgst).Equals(value)) return;
                    _otherReversalIgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? OtherReversalCess
            {
                get => (_otherReversalCess);
                set
                {
                    // Cess follows the same exact nullable comparison as the other three amounts
                    // of this row.
                    if ((_otherReversalCess).Equals(value)) return;
                    _otherReversalCess = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// The field-like event is read once into a temporary by the null-conditional operator,
            /// so a row with no subscribers does nothing here.
            /// </summary>
            public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region DetailsOfITCAvailable

        [Table("FormGSTR9Table8")]
        public partial class Table8OtherItcRelatedInfo : INotifyPropertyChanged
        {
            #region Private field

            /// <summary>
            /// Amount fields come in groups of four, one per tax column: Cgst, Sgst, Igst and Cess.
            /// Every group is nullable and starts null.
            /// </summary>
            private int _id;
            private int _gstr9Id;
            private string _actionFlag;
            private string _checkSum;
            private double? _itc2ACgst;
            private double? _itc2ASgst;
            private double? _itc2AIgst;
            private double? _itc2ACess;
            private double? _itcTotalCgst;
            private double? _itcTotalSgst;
            private double? _itcTotalIgst;
            private double? _itcTotalCess;
            private double? _itcInwardSupplyCgst;
            private double? _itcInwardSupplySgst;
            private double? _itcInwardSupplyIgst;
            private double? _itcInwardSupplyCess;
            private double? _differenceAbccCgst;
            private double? _differenceAbccSgst;
            private double? _differenceAbccIgst;
            private double? _differenceAbccCess;
            private double? _itcNotAvailedCgst;
            private double? _itcNotAvailedSgst;
            private double? _itcNotAvailedIgst;
            private double? _itcNotAvailedCess;
            private double? _itcNotEligibleCgst;
            private double? _itcNotEligibleSgst;
            private double? _itcNotEligibleIgst;
            private double? _itcNotEligibleCess;
            private double? _importOfGoodsTaxPaidCgst;
            private double? _importOfGoodsTaxPaidSgst;
            private double? _importOfGoodsTaxPaidIgst;
            private double? _importOfGoodsTaxPaidCess;
            private double? _importOfGoodsItcAvailedCgst;
            private double? _importOfGoodsItcAvailedSgst;
            private double? _importOfGoodsItcAvailedIgst;
            private double? _importOfGoodsItcAvailedCess;
            private double? _importOfGoodsItcAvailedNextFyCgst;
            private double? _importOfGoodsItcAvailedNextFySgst;
            private double? _importOfGoodsItcAvailedNextFyIgst;
            private double? _importOfGoodsItcAvailedNextFyCess;
            private double? _differenceGhCgst;
            private double? _differenceGhSgst;
            private double? _differenceGhIgst;
            private double? _differenceGhCess;
            private double? _importItcNotAvailedCgst;
            private double? _importItcNotAvailedSgst;
            private double? _importItcNotAvailedIgst;
            private double? _importItcNotAvailedCess;
            private double? _totalItcLapsedCgst;
            private double? _totalItcLapsedSgst;
            private double? _totalItcLapsedIgst;
            private double? _totalItcLapsedCess;
            private string _cgstRemark;
            private string _sgstRemark;
           
            #endregion

            /// <summary>
            /// GSTR9 PK
            /// </summary>
            [Key]
            public int Id
            {
                // This is the row's own key for FormGSTR9Table8; the form it belongs to is held
                // separately in Gstr9Id.
                get => _id;
                set
                {
                    if (_id == value) return;
                    _id = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Form GSTR9 PK
            /// </summary>
            [Required]
            public int Gstr9Id
            {
                // As with the other int keys, Required cannot reject a non-nullable int, so an
                // unset 0 still passes validation.
                get => _gstr9Id;
                set
                {
                    if (_gstr9Id == value) return;
                    _gstr9Id = value;
                    OnPropertyChanged();
                }
            }
            
            public string ActionFlag
            {
                get => _actionFlag;
                set
                {
                    // ActionFlag is compared ordinally, so "A" and "a" are different values and
                    // switching between them raises the event.
                    if (string.Equals(_actionFlag, value)) return;
                    _actionFlag = value;
                    OnPropertyChanged();
                }
            }

            public string CheckSum
            {
                get => _checkSum;
                set
                {
                    // The checksum is kept as an opaque string; the setter only stores it and
                    // never derives or verifies it from the amounts.
                    if (string.Equals(_checkSum, value)) return;
                    _checkSum = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Each amount setter stores the value as given; no rounding, range check or sign check
            /// is applied, so negative amounts are kept as written.
            /// </summary>
            [DefaultValue(0)]
            public double? Itc2aCgst
            {
                get => _itc2ACgst;
                set
                {
                    // With nullable comparison, null and 0 are different, so writing 0 into a
                    // never-set amount raises the event even though a view may show both alike.
                    if (_itc2ACgst.Equals(value)) return;
                    _itc2ACgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? Itc2aSgst
            {
                get => _itc2ASgst;
                set
                {
                    if (_itc2ASgst.Equals(value)) return;
                    _itc2ASgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? Itc2aIgst
            {
                get => _itc2AIgst;
                set
                {
                    if (_itc2AIgst.Equals(value)) return;
                    _itc2AIgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? Itc2aCess
            {
                get => _itc2ACess;
                set
                {
                    if (_itc2ACess.Equals(value)) return;
                    _itc2ACess = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// The total group is stored, not computed; changing the Itc2a or inward-supply amounts
            /// does not update these values through any setter here.
            /// </summary>
            [DefaultValue(0)]
            public double? ItcTotalCgst
            {
                get => _itcTotalCgst;
                set
                {
                    // Example: stored 100.0 and incoming 100.0 return silently, while incoming
                    // 100.00001 raises, because doubles are compared without tolerance.
                    if (_itcTotalCgst.Equals(value)) return;
                    _itcTotalCgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ItcTotalSgst
            {
                get => _itcTotalSgst;
                set
                {
                    if (_itcTotalSgst.Equals(value)) return;
                    _itcTotalSgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ItcTotalIgst
            {
                get => _itcTotalIgst;
                set
                {
                    if (_itcTotalIgst.Equals(value)) return;
                    _itcTotalIgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ItcTotalCess
            {
                get => _itcTotalCess;
                set
                {
                    if (_itcTotalCess.Equals(value)) return;
                    _itcTotalCess = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Inward-supply amounts are independent stored values, with the same
            /// null-versus-number rules as the groups above.
            /// </summary>
            [DefaultValue(0)]
            public double? ItcInwardSupplyCgst
            {
                get => _itcInwardSupplyCgst;
                set
                {
                    if (_itcInwardSupplyCgst.Equals(value)) return;
                    _itcInwardSupplyCgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ItcInwardSupplySgst
            {
                get => _itcInwardSupplySgst;
                set
                {
                    if (_itcInwardSupplySgst.Equals(value)) return;
                    _itcInwardSupplySgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ItcInwardSupplyIgst
            {
                get => _itcInwardSupplyIgst;
                set
                {
                    if (_itcInwardSupplyIgst.Equals(value)) return;
                    _itcInwardSupplyIgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ItcInwardSupplyCess
            {
                get => _itcInwardSupplyCess;
                set
                {
                    if (_itcInwardSupplyCess.Equals(value)) return;
                    _itcInwardSupplyCess = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// The difference group is also plain storage; none of these setters subtracts one
            /// group from another, so a caller must set it to keep it consistent.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferenceABCCgst
            {
                get => _differenceAbccCgst;
                set
                {
                    if (_differenceAbccCgst.Equals(value)) return;
                    _differenceAbccCgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? DifferenceABCSgst
            {
                get => _differenceAbccSgst;
                set
                {
                    if (_differenceAbccSgst.Equals(value)) return;
                    _differenceAbccSgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? DifferenceABCIgst
            {
                get => _differenceAbccIgst;
                set
                {
                    if (_differenceAbccIgst.Equals(value)) return;
                    _differenceAbccIgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? DifferenceABCCess
            {
                get => _differenceAbccCess;
                set
                {
                    if (_differenceAbccCess.Equals(value)) return;
                    _differenceAbccCess = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Not-availed amounts follow the same pattern: an early return on an equal value, then
            /// a store, then one PropertyChanged carrying the property's name.
            /// </summary>
            [DefaultValue(0)]
            public double? ItcNotAvailedCgst
            {
                get => _itcNotAvailedCgst;
                set
                {
                    if (_itcNotAvailedCgst.Equals(value)) return;
                    _itcNotAvailedCgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ItcNotAvailedSgst
            {
                get => _itcNotAvailedSgst;
                set
                {
                    if (_itcNotAvailedSgst.Equals(value)) return;
                    _itcNotAvailedSgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ItcNotAvailedIgst
            {
                get => _itcNotAvailedIgst;
                set
                {
                    if (_itcNotAvailedIgst.Equals(value)) return;
                    _itcNotAvailedIgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ItcNotAvailedCess
            {
                get => _itcNotAvailedCess;
                set
                {
                    if (_itcNotAvailedCess.Equals(value)) return;
                    _itcNotAvailedCess = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Not-eligible amounts are stored per tax column with no link to the not-availed or
            /// total groups.
            /// </summary>
            [DefaultValue(0)]
            public double? ItcNotEligibleCgst
            {
                get => _itcNotEligibleCgst;
                set
                {
                    if (_itcNotEligibleCgst.Equals(value)) return;
                    _itcNotEligibleCgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ItcNotEligibleSgst
            {
                get => _itcNotEligibleSgst;
                set
                {
                    if (_itcNotEligibleSgst.Equals(value)) return;
                    _itcNotEligibleSgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ItcNotEligibleIgst
            {
                get => _itcNotEligibleIgst;
                set
                {
                    if (_itcNotEligibleIgst.Equals(value)) return;
                    _itcNotEligibleIgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ItcNotEligibleCess
            {
                get => _itcNotEligibleCess;
                set
                {
                    if (_itcNotEligibleCess.Equals(value)) return;
                    _itcNotEligibleCess = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// The import tax-paid group starts null like every other amount field, so a reader
            /// cannot tell 0 from never set without checking HasValue.
            /// </summary>
            [DefaultValue(0)]
            public double? ImportOfGoodsTaxPaidCgst
            {
                get => _importOfGoodsTaxPaidCgst;
                set
                {
                    if (_importOfGoodsTaxPaidCgst.Equals(value)) return;
                    _importOfGoodsTaxPaidCgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ImportOfGoodsTaxPaidSgst
            {
                get => _importOfGoodsTaxPaidSgst;
                set
                {
                    if (_importOfGoodsTaxPaidSgst.Equals(value)) return;
                    _importOfGoodsTaxPaidSgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ImportOfGoodsTaxPaidIgst
            {
                get => _importOfGoodsTaxPaidIgst;
                set
                {
                    if (_importOfGoodsTaxPaidIgst.Equals(value)) return;
                    _importOfGoodsTaxPaidIgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ImportOfGoodsTaxPaidCess
            {
                get => _importOfGoodsTaxPaidCess;
                set
                {
                    if (_importOfGoodsTaxPaidCess.Equals(value)) return;
                    _importOfGoodsTaxPaidCess = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Import ITC-availed amounts are held next to the tax-paid group; these setters do not
            /// compare the two groups or require one to be no larger than the other.
            /// </summary>
            [DefaultValue(0)]
            public double? ImportOfGoodsItcAvailedCgst
            {
                get => _importOfGoodsItcAvailedCgst;
                set
                {
                    if (_importOfGoodsItcAvailedCgst.Equals(value)) return;
                    _importOfGoodsItcAvailedCgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ImportOfGoodsItcAvailedSgst
            {
                get => _importOfGoodsItcAvailedSgst;
                set
                {
                    if (_importOfGoodsItcAvailedSgst.Equals(value)) return;
                    _importOfGoodsItcAvailedSgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ImportOfGoodsItcAvailedIgst
            {
                get => _importOfGoodsItcAvailedIgst;
                set
                {
                    if (_importOfGoodsItcAvailedIgst.Equals(value)) return;
                    _importOfGoodsItcAvailedIgst = value;
                    OnPropertyChanged();
                }
            }

            [DefaultValue(0)]
            public double? ImportOfGoodsItcAvailedCess
            {
                get => _importOfGoodsItcAvailedCess;
                set
                {
                    if (_importOfGoodsItcAvailedCess.Equals(value)) return;
                    _importOfGoodsItcAvailedCess = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// The NextFY value is set on its own; as with the other amounts, an incoming null over
            /// a stored number counts as a change.
            /// </summary>
            [DefaultValue(0)]
            public double? ImportOfGoodsItcAvailedNextFYCgst
            {
                get => _importOfGoodsItcAvailedNextFyCgst;
                set
                {
                    if (_importOfGoodsItcAvailedNextFyCgst.Equals(value)) return;
                    _importOfGoodsItcAvailedNextFyCgst = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion
    }
}
