/*
 * Defines two data-bound row classes nested inside Gstr1, one for the table
 * "FormGSTR1HsnB2BSummary" and one for "FormGSTR1HsnB2CSummary", each holding one HSN/SAC summary
 * line: code, description, unit, quantity, value, rate, taxable value, tax amounts and error
 * details. Every property setter follows the same path: compare the incoming value with the
 * backing field, return at once if they are equal, otherwise store it and raise PropertyChanged
 * with the property's name. Entity Framework attributes decide what is stored: the [NotMapped]
 * validation and payload flags live only in memory, while everything else maps to a column. The
 * B2B class carries its own lock-free event accessors and raise method. The B2C class starts its
 * numeric fields at zero rather than null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Linq;

using EvviTo.API;
using System.Dynamic;
using System.ComponentModel;
using System.Data.SqlTypes;

namespace EvviTo.Core
{
    #region "GSTR1"

    public partial class Gstr1 : INotifyPropertyChanged
    {

        #region "HSN B2B"
        /// <summary>
        /// Mapped to the table "FormGSTR1HsnB2BSummary". Each instance is one summary row, and
        /// bound views learn of edits only through the PropertyChanged event declared below.
        /// Setters raise the event after the field is written, so a handler that reads the property
        /// back already sees the new value.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.Schema.Table("FormGSTR1HsnB2BSummary")]
        public class HsnB2BSummaryDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for the [Key] column, so Entity Framework treats HsnSumId as this
            /// row's primary key. Like every int field here, it starts at 0 until it is assigned or
            /// loaded.
            /// </summary>
            private int _hsnSumId;
            [Key]
            public int HsnSumId
            {
                get
                {
                    return _hsnSumId;
                }
                set
                {
                    if (_hsnSumId == value) return;
                    _hsnSumId = value;
                    OnPropertyChanged("HsnSumId");
                }
            }
            /// <summary>
            /// Links the row to its parent Gstr1 record. [Required] adds no real check on a
            /// non-nullable int, because the property always holds a value, 0 when never set.
            /// </summary>
            private int _gstr1Id;
            [Required]
            public int Gstr1Id
            {
                get
                {
                    return _gstr1Id;
                }
                set
                {
                    if (_gstr1Id == value) return;
                    _gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }
            private string _ctlUploadFlag;

            public string ctlUploadFlag
            {
                get
                {
                    return _ctlUploadFlag;
                }
                set
                {
                    // An ordinal comparison is case-sensitive and treats null and "" as different.
                    // Changing "a" to "A", or null to "", therefore stores the new value and
                    // raises the event, while assigning the same string again does nothing.
                    if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal)) return;
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }
            private string _actionFlag;

            public string ActionFlag
            {
                get
                {
                    return _actionFlag;
                }
                set
                {
                    if (string.Equals(_actionFlag, value, StringComparison.Ordinal)) return;
                    _actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }
            /// <summary>
            /// The first of several int flags paired with a data property, here ActionFlag.
            /// [NotMapped] keeps them out of the table, so a row read back from the database always
            /// starts with 0 in every flag, whatever was set before it was saved.
            /// </summary>
            private int _ActionFlagValidationFlag;
            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get
                {
                    return _ActionFlagValidationFlag;
                }
                set
                {
                    if (_ActionFlagValidationFlag == value) return;
                    _ActionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }
            private string _checkSum;
            public string CheckSum
            {
                get
                {
                    return _checkSum;
                }
                set
                {
                    if (string.Equals(_checkSum, value, StringComparison.Ordinal)) return;
                    _checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }
            /// <summary>
            /// Starts as null in this class. [DefaultValue(0)] is only metadata for designers and
            /// serializers that read it and does not initialise the field, so a new B2B row reports
            /// SNo as null, not 0.
            /// </summary>
            private Int32? _sNo;
            [DefaultValue(0)]
            public Int32? SNo
            {
                get
                {
                    return _sNo;
                }
                set
                {
                    // The static object.Equals boxes both nullable values, so null compared with
                    // null counts as equal. For example, going from null to 5 raises the event
                    // once, and assigning 5 again returns early.
                    if (Equals(_sNo, value)) return;
                    _sNo = value;
                    OnPropertyChanged("SNo");
                }
            }
            private int _sNoValidationFlag;
            [NotMapped]
            public int SNoValidationFlag
            {
                get
                {
                    return _sNoValidationFlag;
                }
                set
                {
                    if (_sNoValidationFlag == value) return;
                    _sNoValidationFlag = value;
                    OnPropertyChanged("SNoValidationFlag");
                }
            }
            /// <summary>
            /// The HSN or SAC code, stored as a string so leading zeros and case are kept exactly.
            /// HsnSacValidationFlag below holds this property's validation result.
            /// </summary>
            private string _hsnSac;
            public string HsnSac
            {
                get
                {
                    return _hsnSac;
                }
                set
                {
                    if (string.Equals(_hsnSac, value, StringComparison.Ordinal)) return;
                    _hsnSac = value;
                    OnPropertyChanged("HsnSac");
                }
            }
            private int _hsnSacValidationFlag;
            [NotMapped]
            public int HsnSacValidationFlag
            {
                get
                {
                    return _hsnSacValidationFlag;
                }
                set
                {
                    if (_hsnSacValidationFlag == value) return;
                    _hsnSacValidationFlag = value;
                    OnPropertyChanged("HsnSacValidationFlag");
                }
            }
            private string _description;
            public string Description
            {
                get
                {
                    return _description;
                }
                set
                {
                    if (string.Equals(_description, value, StringComparison.Ordinal)) return;
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
            private int _descriptionValidationFlag;
            [NotMapped]
            public int DescriptionValidationFlag
            {
                get
                {
                    return _descriptionValidationFlag;
                }
                set
                {
                    if (_descriptionValidationFlag == value) return;
                    _descriptionValidationFlag = value;
                    OnPropertyChanged("DescriptionValidationFlag");
                }
            }
            /// <summary>
            /// A second, free-text description that, unlike Description, has no validation flag of
            /// its own.
            /// </summary>
            private string _userDescription;
            public string UserDescription
            {
                get
                {
                    return _userDescription;
                }
                set
                {
                    if (string.Equals(_userDescription, value, StringComparison.Ordinal)) return;
                    _userDescription = value;
                    OnPropertyChanged("UserDescription");
                }
            }
            /// <summary>
            /// Unit text compared ordinally, so "KG" and "kg" count as different values and
            /// switching between them raises the event.
            /// </summary>
            private string _unitOfMeasure;
            public string UnitOfMeasure
            {
                get
                {
                    return _unitOfMeasure;
                }
                set
                {
                    if (string.Equals(_unitOfMeasure, value, StringComparison.Ordinal)) return;
                    _unitOfMeasure = value;
                    OnPropertyChanged("UnitOfMeasure");
                }
            }
            private int _unitOfMeasureValidationFlag;
            [NotMapped]
            public int UnitOfMeasureValidationFlag
            {
                get
                {
                    return _unitOfMeasureValidationFlag;
                }
                set
                {
                    if (_unitOfMeasureValidationFlag == value) return;
                    _unitOfMeasureValidationFlag = value;
                    OnPropertyChanged("UnitOfMeasureValidationFlag");
                }
            }
            /// <summary>
            /// Nullable so that "no quantity" (null) can be told apart from a quantity of 0. Like
            /// SNo, it starts as null despite its DefaultValue attribute.
            /// </summary>
            private Double? _quantity;
            [DefaultValue(0)]
            public Double? Quantity
            {
                get
                {
                    return _quantity;
                }
                set
                {
                    // Equality for boxed doubles uses Double.Equals, which treats NaN as equal to
                    // NaN and 0.0 as equal to -0.0. Assigning NaN twice, or switching between 0.0
                    // and -0.0, raises no second event.
                    if (Equals(_quantity, value)) return;
                    _quantity = value;
                    OnPropertyChanged("Quantity");
                }
            }
            private int _quantityValidationFlag;
            [NotMapped]
            public int QuantityValidationFlag
            {
                get
                {
                    return _quantityValidationFlag;
                }
                set
                {
                    if (_quantityValidationFlag == value) return;
                    _quantityValidationFlag = value;
                    OnPropertyChanged("QuantityValidationFlag");
                }
            }
            private Double? _totalValue;
            [DefaultValue(0)]
            public Double? TotalValue
            {
                get
                {
                    return _totalValue;
                }
                set
                {
                    if (Equals(_totalValue, value)) return;
                    _totalValue = value;
                    OnPropertyChanged("TotalValue");
                }
            }
            private int _totalValueValidationFlag;
            [NotMapped]
            public int TotalValueValidationFlag
            {
                get
                {
                    return _totalValueValidationFlag;
                }
                set
                {
                    if (_totalValueValidationFlag == value) return;
                    _totalValueValidationFlag = value;
                    OnPropertyChanged("TotalValueValidationFlag");
                }
            }
            /// <summary>
            /// The class stores Rate exactly as given. No setter here recomputes TaxableValue or
            /// any tax amount from it.
            /// </summary>
            private Double? _rate;
            [DefaultValue(0)]
            public Double? Rate
            {
                get
                {
                    return _rate;
                }
                set
                {
                    if (Equals(_rate, value)) return;
                    _rate = value;
                    OnPropertyChanged("Rate");
                }
            }
            private int _rateValidationFlag;
            [NotMapped]
            public int RateValidationFlag
            {
                get
                {
                    return _rateValidationFlag;
                }
                set
                {
                    if (_rateValidationFlag == value) return;
                    _rateValidationFlag = value;
                    OnPropertyChanged("RateValidationFlag");
                }
            }
            private Double? _taxableValue;
            [DefaultValue(0)]
            public Double? TaxableValue
            {
                get
                {
                    return _taxableValue;
                }
                set
                {
                    if (Equals(_taxableValue, value)) return;
                    _taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }
            private int _taxableValueValidationFlag;
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get
                {
                    return _taxableValueValidationFlag;
                }
                set
                {
                    if (_taxableValueValidationFlag == value) return;
                    _taxableValueValidationFlag = value;
                    OnPropertyChanged("TaxableValueValidationFlag");
                }
            }
            /// <summary>
            /// The first of four tax amounts (IGSTAmt, CGSTAmt, SGSTAmt, InvCessAmt) that have no
            /// validation flag. Each is set on its own, and nothing in this class keeps them
            /// consistent with Rate or TaxableValue.
            /// </summary>
            private Double? _iGSTAmt;
            [DefaultValue(0)]
            public Double? IGSTAmt
            {
                get
                {
                    return _iGSTAmt;
                }
                set
                {
                    if (Equals(_iGSTAmt, value)) return;
                    _iGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }
            private Double? _cGSTAmt;
            [DefaultValue(0)]
            public Double? CGSTAmt
            {
                get
                {
                    return _cGSTAmt;
                }
                set
                {
                    if (Equals(_cGSTAmt, value)) return;
                    _cGSTAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }
            private Double? _sGSTAmt;
            [DefaultValue(0)]
            public Double? SGSTAmt
            {
                get
                {
                    return _sGSTAmt;
                }
                set
                {
                    if (Equals(_sGSTAmt, value)) return;
                    _sGSTAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }
            private Double? _invCessAmt;
            [DefaultValue(0)]
            public Double? InvCessAmt
            {
                get
                {
                    return _invCessAmt;
                }
                set
                {
                    if (Equals(_invCessAmt, value)) return;
                    _invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }
            /// <summary>
            /// TotalAmount is not derived from the tax amounts above. Setting IGSTAmt or the others
            /// leaves it unchanged, so whoever fills the row must set it too.
            /// </summary>
            private Double? _totalAmount;
            [DefaultValue(0)]
            public Double? TotalAmount
            {
                get
                {
                    return _totalAmount;
                }
                set
                {
                    if (Equals(_totalAmount, value)) return;
                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }
            /// <summary>
            /// ErrorMessage and ErrorCode are ordinary mapped string columns, so, unlike the
            /// validation flags, whatever is written here survives a save and reload.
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
                    if (string.Equals(_errorMessage, value, StringComparison.Ordinal)) return;
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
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
                    if (string.Equals(_errorCode, value, StringComparison.Ordinal)) return;
                    _errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }
            /// <summary>
            /// An in-memory int kept out of the table by [NotMapped]. It therefore reads 0 on every
            /// row freshly loaded from the database.
            /// </summary>
            private int _payLoadGeneratedFlag;
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get
                {
                    return _payLoadGeneratedFlag;
                }
                set
                {
                    if (_payLoadGeneratedFlag == value) return;
                    _payLoadGeneratedFlag = value;
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }
            #region INotifyPropertyChanged Members

            /// <summary>
            /// Holds the combined subscriber list. [NonSerialized] keeps the handlers out of
            /// field-based serialization of the row, so the subscribers, usually UI objects, are
            /// not written out with the data.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler PropertyChangedEvent;

            /// <summary>
            /// Custom accessors replace the compiler's default field-like event so the
            /// compare-and-swap loops below govern every subscribe and unsubscribe. Delegates are
            /// immutable, so each change builds a new list and publishes it atomically.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Takes a snapshot of the current list. The loop retries until no other thread
                    // has replaced the list between this read and the swap.
                    PropertyChangedEventHandler handler = PropertyChangedEvent;
                    PropertyChangedEventHandler assumed;

                    do
                    {
                        assumed = handler;
                        // Delegate.Combine returns a new delegate, and combining with a null list
                        // simply yields value, so the first subscriber needs no special case.
                        PropertyChangedEventHandler newEvent = (PropertyChangedEventHandler)Delegate.Combine(assumed, value);
                        // CompareExchange writes newEvent only if the field still equals assumed,
                        // and it always returns what the field held. Example: threads A and B both
                        // read list L. A swaps in L+A first, so B's exchange returns L+A rather
                        // than L. B then loops, combines onto L+A and stores L+A+B, and neither
                        // subscription is lost.
                        handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref PropertyChangedEvent, newEvent, assumed);
                    }
                    while (handler != assumed);
                }
                remove
                {
                    // Uses the same snapshot-and-retry pattern as add, so a removal racing with an
                    // add or another removal cannot drop someone else's change.
                    PropertyChangedEventHandler handler = PropertyChangedEvent;
                    PropertyChangedEventHandler assumed;

                    do
                    {
                        assumed = handler;
                        // Delegate.Remove drops the last matching occurrence of value. If value
                        // was never subscribed, the list comes back unchanged and is written back
                        // as is. Removing the only handler yields null, which OnPropertyChanged
                        // treats as having no subscribers.
                        PropertyChangedEventHandler newEvent = (PropertyChangedEventHandler)Delegate.Remove(assumed, value);
                        handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref PropertyChangedEvent, newEvent, assumed);
                    }
                    while (handler != assumed);
                }
            }

            /// <summary>
            /// Called by every setter after the field is updated. Handlers run synchronously on the
            /// caller's thread, so an exception thrown by a handler leaves the setter with the new
            /// value already stored. Being virtual, a derived class can intercept or extend
            /// notification.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the field to a local first means a concurrent unsubscribe that sets the
                // field to null between the check and the call cannot cause a
                // NullReferenceException, because the local still holds the earlier list.
                PropertyChangedEventHandler handler = PropertyChangedEvent;

                if (handler != null)
                {
                    // A new PropertyChangedEventArgs is built on each raise and carries the exact
                    // string the setter passed, so the names passed must match the property names
                    // for bindings to react.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion

        }
        #endregion
        #region "HSN B2C"
        [global::System.ComponentModel.DataAnnotations.Schema.Table("FormGSTR1HsnB2CSummary")]
        public partial class HsnB2CSummaryDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// Starts the B2C row, mapped to the table "FormGSTR1HsnB2CSummary" and declared
            /// partial. Its properties mirror the B2B class name for name and use the same compare,
            /// store and notify pattern through OnPropertyChanged. The only difference in behaviour
            /// is the initial values of the numeric fields.
            /// </summary>
            private int _hsnSumId;
            [Key]
            public int HsnSumId
            {
                get
                {
                    return _hsnSumId;
                }
                set
                {
                    if (_hsnSumId == value) return;
                    _hsnSumId = value;
                    OnPropertyChanged("HsnSumId");
                }
            }
            private int _gstr1Id;
            [Required]
            public int Gstr1Id
            {
                get
                {
                    return _gstr1Id;
                }
                set
                {
                    if (_gstr1Id == value) return;
                    _gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }
            /// <summary>
            /// Same ordinal, case-sensitive comparison as in the B2B row. null and "" are distinct,
            /// so changing one to the other notifies listeners.
            /// </summary>
            private string _ctlUploadFlag;

            public string ctlUploadFlag
            {
                get
                {
                    return _ctlUploadFlag;
                }
                set
                {
                    if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal)) return;
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }
            private string _actionFlag;

            public string ActionFlag
            {
                get
                {
                    return _actionFlag;
                }
                set
                {
                    if (string.Equals(_actionFlag, value, StringComparison.Ordinal)) return;
                    _actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }
            /// <summary>
            /// Like every *ValidationFlag in this class, it is excluded from the table by
            /// [NotMapped] and resets to 0 whenever a row is loaded.
            /// </summary>
            private int _ActionFlagValidationFlag;
            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get
                {
                    return _ActionFlagValidationFlag;
                }
                set
                {
                    if (_ActionFlagValidationFlag == value) return;
                    _ActionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }
            private string _checkSum;
            public string CheckSum
            {
                get
                {
                    return _checkSum;
                }
                set
                {
                    if (string.Equals(_checkSum, value, StringComparison.Ordinal)) return;
                    _checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }
            /// <summary>
            /// Unlike the B2B row, SNo is initialised here to 0, so a new B2C row reads 0, not
            /// null. Setting it to 0 right after construction therefore raises no event, while
            /// setting it to null does.
            /// </summary>
            private Int32? _sNo = 0;
            [DefaultValue(0)]
            public Int32? SNo
            {
                get
                {
                    return _sNo;
                }
                set
                {
                    if (Equals(_sNo, value)) return;
                    _sNo = value;
                    OnPropertyChanged("SNo");
                }
            }
            private int _sNoValidationFlag;
            [NotMapped]
            public int SNoValidationFlag
            {
                get
                {
                    return _sNoValidationFlag;
                }
                set
                {
                    if (_sNoValidationFlag == value) return;
                    _sNoValidationFlag = value;
                    OnPropertyChanged("SNoValidationFlag");
                }
            }
            private string _hsnSac;
            public string HsnSac
            {
                get
                {
                    return _hsnSac;
                }
                set
                {
                    if (string.Equals(_hsnSac, value, StringComparison.Ordinal)) return;
                    _hsnSac = value;
                    OnPropertyChanged("HsnSac");
                }
            }
            private int _hsnSacValidationFlag;
            [NotMapped]
            public int HsnSacValidationFlag
            {
                get
                {
                    return _hsnSacValidationFlag;
                }
                set
                {
                    if (_hsnSacValidationFlag == value) return;
                    _hsnSacValidationFlag = value;
                    OnPropertyChanged("HsnSacValidationFlag");
                }
            }
            private string _description;
            public string Description
            {
                get
                {
                    return _description;
                }
                set
                {
                    if (string.Equals(_description, value, StringComparison.Ordinal)) return;
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
            private int _descriptionValidationFlag;
            [NotMapped]
            public int DescriptionValidationFlag
            {
                get
                {
                    return _descriptionValidationFlag;
                }
                set
                {
                    if (_descriptionValidationFlag == value) return;
                    _descriptionValidationFlag = value;
                    OnPropertyChanged("DescriptionValidationFlag");
                }
            }
            private string _userDescription;
            public string UserDescription
            {
                get
                {
                    return _userDescription;
                }
                set
                {
                    if (string.Equals(_userDescription, value, StringComparison.Ordinal)) return;
                    _userDescription = value;
                    OnPropertyChanged("UserDescription");
                }
            }
            private string _unitOfMeasure;
            public string UnitOfMeasure
            {
                get
                {
                    return _unitOfMeasure;
                }
                set
                {
                    if (string.Equals(_unitOfMeasure, value, StringComparison.Ordinal)) return;
                    _unitOfMeasure = value;
                    OnPropertyChanged("UnitOfMeasure");
                }
            }
            private int _unitOfMeasureValidationFlag;
            [NotMapped]
            public int UnitOfMeasureValidationFlag
            {
                get
                {
                    return _unitOfMeasureValidationFlag;
                }
                set
                {
                    if (_unitOfMeasureValidationFlag == value) return;
                    _unitOfMeasureValidationFlag = value;
                    OnPropertyChanged("UnitOfMeasureValidationFlag");
                }
            }
            /// <summary>
            /// default(Double) is 0.0, so Quantity starts at 0.0 rather than null. A new B2C row
            /// shows zeros, whereas a new B2B row shows empty values for the same properties.
            /// </summary>
            private Double? _quantity = default(Double);
            [DefaultValue(0)]
            public Double? Quantity
            {
                get
                {
                    return _quantity;
                }
                set
                {
                    // Because the field already holds 0.0, assigning 0.0 to a freshly constructed
                    // row is a no-op, and assigning null is a real change that raises the event.
                    if (Equals(_quantity, value)) return;
                    _quantity = value;
                    OnPropertyChanged("Quantity");
                }
            }
            private int _quantityValidationFlag;
            [NotMapped]
            public int QuantityValidationFlag
            {
                get
                {
                    return _quantityValidationFlag;
                }
                set
                {
                    if (_quantityValidationFlag == value) return;
                    _quantityValidationFlag = value;
                    OnPropertyChanged("QuantityValidationFlag");
                }
            }
            private Double? _totalValue = default(Double);
            [DefaultValue(0)]
            public Double? TotalValue
            {
                get
                {
                    return _totalValue;
                }
                set
                {
                    if (Equals(_totalValue, value)) return;
                    _totalValue = value;
                    OnPropertyChanged("TotalValue");
                }
            }
            private int _totalValueValidationFlag;
            [NotMapped]
            public int TotalValueValidationFlag
            {
                get
                {
                    return _totalValueValidationFlag;
                }
                set
                {
                    if (_totalValueValidationFlag == value) return;
                    _totalValueValidationFlag = value;
                    OnPropertyChanged("TotalValueValidationFlag");
                }
            }
            /// <summary>
            /// Starts at 0.0 like the other initialised amounts. Callers that treat null as "not
            /// entered" will see an explicit zero on new B2C rows instead.
            /// </summary>
            private Double? _rate = default(Double);
            [DefaultValue(0)]
            public Double? Rate
            {
                get
                {
                    return _rate;
                }
                set
                {
                    if (Equals(_rate, value)) return;
                    _rate = value;
                    OnPropertyChanged("Rate");
                }
            }
            private int _rateValidationFlag;
            [NotMapped]
            public int RateValidationFlag
            {
                get
                {
                    return _rateValidationFlag;
                }
                set
                {
                    if (_rateValidationFlag == value) return;
                    _rateValidationFlag = value;
                    OnPropertyChanged("RateValidationFlag");
                }
            }
            private Double? _taxableValue = default(Double);
            [DefaultValue(0)]
            public Double? TaxableValue
            {
                get
                {
                    return _taxableValue;
                }
                set
                {
                    if (Equals(_taxableValue, value)) return;
                    _taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }
            private int _taxableValueValidationFlag;
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get
                {
                    return _taxableValueValidationFlag;
                }
                set
                {
                    if (_taxableValueValidationFlag == value) return;
                    _taxableValueValidationFlag = value;
                    OnPropertyChanged("TaxableValueValidationFlag");
                }
            }
            /// <summary>
            /// The four tax amounts (IGSTAmt, CGSTAmt, SGSTAmt, InvCessAmt) also start at 0.0 here.
            /// As in the B2B row, none of them is computed from Rate or TaxableValue.
            /// </summary>
            private Double? _iGSTAmt = default(Double);
            [DefaultValue(0)]
            public Double? IGSTAmt
            {
                get
                {
                    return _iGSTAmt;
                }
                set
                {
                    if (Equals(_iGSTAmt, value)) return;
                    _iGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }
            private Double? _cGSTAmt = default(Double);
            [DefaultValue(0)]
            public Double? CGSTAmt
            {
                get
                {
                    return _cGSTAmt;
                }
                set
                {
                    if (Equals(_cGSTAmt, value)) return;
                    _cGSTAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }
            private Double? _sGSTAmt = default(Double);
            [DefaultValue(0)]
            public Double? SGSTAmt
            {
                get
                {
                    return _sGSTAmt;
                }
                set
                {
                    if (Equals(_sGSTAmt, value)) return;
                    _sGSTAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }
            private Double? _invCessAmt = default(Double);
            [DefaultValue(0)]
            public Double? InvCessAmt
            {
                get
                {
                    return _invCessAmt;
                }
                set
                {
                    if (Equals(_invCessAmt, value)) return;
                    _invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }
            /// <summary>
            /// Unlike the other B2C amounts, this field has no initializer and so starts as null,
            /// while IGSTAmt and the others start at 0.0.
            /// </summary>
            private Double? _totalAmount;
            /// <summary>
            /// ErrorMessage, ErrorCode and the payload flag start as null, null and 0, the same as
            /// in a new B2B row.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;
            private int _payLoadGeneratedFlag;

            /// <summary>
            /// Holds the B2C subscriber list. As with the B2B row, [NonSerialized] keeps the
            /// handlers out of field-based serialization of the row's data.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler PropertyChangedEvent;
        }
        #endregion

    }
    #endregion
}
