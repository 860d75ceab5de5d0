/*
 * Two change-notifying record types nested in Gstr4: B2BUr, and B2BUrA, which the Table attribute
 * maps to FormGstr4B2BURA. Each property setter compares the incoming value with the stored one.
 * Strings use an ordinal comparison, nullable numbers and dates use Nullable.Equals, and plain
 * ints use !=. The setter assigns and calls OnPropertyChanged with the property's name only when
 * the value differs, so repeated identical assignments stay silent. Every ...ValidationFlag int is
 * marked NotMapped, so mappers that honour these attributes skip it and it lives only in memory
 * next to the value it accompanies. B2BUr keeps its subscribers in _propertyChanged, updated by
 * lock-free compare-exchange loops, and OnPropertyChanged invokes a snapshot of that field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading;
using EvviTo.API;


namespace EvviTo.Core
{
    #region GSTR4
    /// <summary>
    /// class defined for Gstr4
    /// </summary>
    public partial class Gstr4 : INotifyPropertyChanged
    {
    #region B2BUr
        /// <summary>
        /// class defined for Gstr4_B2BUr
        /// </summary>
        public partial class B2BUr : INotifyPropertyChanged
        {
            /// <summary>
            /// Gets or Sets Gstr4Id property
            /// </summary>
            public int Gstr4Id
            {
                get { return _gstr4Id; }
                // The != test makes reassignment idempotent: setting 5 when the id is already 5
                // raises nothing, while going from 5 to 6 raises exactly one notification named
                // "Gstr4Id".
                set
                {
                    if (_gstr4Id != value)
                    {
                        _gstr4Id = value;
                        // The name passed here must match the property name exactly, because
                        // listeners filter on PropertyChangedEventArgs.PropertyName; a misspelt
                        // string would leave bound views showing the old value.
                        OnPropertyChanged("Gstr4Id");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets ctlUploadFlag property
            /// </summary>
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    // An ordinal comparison works on raw character codes, so "a" to "A" counts as
                    // a change and notifies. Null against null is equal, so clearing an already
                    // null flag is silent, but null against "" differs and does notify.
                    if (!string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        _ctlUploadFlag = value;
                        // Assignment happens before notification, so a handler that reads
                        // ctlUploadFlag sees the new value.
                        OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets ActionFlag property
            /// </summary>
            public string ActionFlag
            {
                get { return _actionFlag; }
                set
                {
                    // The same ordinal rule applies: a value that differs only in letter case or
                    // trailing spaces is treated as new and raises "ActionFlag".
                    if (!string.Equals(_actionFlag, value, StringComparison.Ordinal))
                    {
                        _actionFlag = value;
                        OnPropertyChanged("ActionFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets ActionFlagValidationFlag property
            /// </summary>
            [NotMapped]
            public int ActionFlagValidationFlag
            {
                // Because of [NotMapped] this flag is not part of the stored row; whatever a
                // validator writes here is lost when the object is rebuilt from storage.
                get { return _actionFlagValidationFlag; }
                set
                {
                    // Plain int comparison; changing the flag still raises its own notification,
                    // so a view can restyle the ActionFlag field independently of the value
                    // itself.
                    if (_actionFlagValidationFlag != value)
                    {
                        _actionFlagValidationFlag = value;
                        OnPropertyChanged("ActionFlagValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets CheckSum property
            /// </summary>
            public string CheckSum
            {
                get { return _checkSum; }
                set
                {
                    // CheckSum changes are detected ordinally, so any single differing character,
                    // including case, counts as a change and notifies listeners.
                    if (!string.Equals(_checkSum, value, StringComparison.Ordinal))
                    {
                        _checkSum = value;
                        OnPropertyChanged("CheckSum");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets InvoiceNum property
            /// </summary>
            public string InvoiceNum
            {
                get { return _invoiceNum; }
                set
                {
                    // InvoiceNum uses the same ordinal check; " 12" and "12" differ, so no
                    // trimming or normalisation happens before the comparison.
                    if (!string.Equals(_invoiceNum, value, StringComparison.Ordinal))
                    {
                        _invoiceNum = value;
                        OnPropertyChanged("InvoiceNum");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets InvoiceNumValidationFlag property
            /// </summary>
            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get { return _invoiceNumValidationFlag; }
                set
                {
                    // Stays in memory only, like the other NotMapped flags, and notifies only on
                    // an actual change of the int.
                    if (_invoiceNumValidationFlag != value)
                    {
                        _invoiceNumValidationFlag = value;
                        OnPropertyChanged("InvoiceNumValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets InvoiceDate property
            /// </summary>
            public DateTime? InvoiceDate
            {
                get { return _invoiceDate; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and a null against a date as
                    // different, so null to a date notifies. Two non-null dates compare by
                    // DateTime.Equals, which looks at ticks only. The same instant with a
                    // different Kind is therefore not a change, while the same day at a different
                    // time is.
                    if (!Nullable.Equals(_invoiceDate, value))
                    {
                        _invoiceDate = value;
                        OnPropertyChanged("InvoiceDate");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets InvoiceDateValidationFlag property
            /// </summary>
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return _invoiceDateValidationFlag; }
                set
                {
                    // Notification fires only when the int actually changes, so re-running a
                    // validation that yields the same result does not disturb bound views.
                    if (_invoiceDateValidationFlag != value)
                    {
                        _invoiceDateValidationFlag = value;
                        OnPropertyChanged("InvoiceDateValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets InvoiceValue property
            /// </summary>
            public double? InvoiceValue
            {
                get { return _invoiceValue; }
                set
                {
                    // For double? values Nullable.Equals defers to double.Equals. Setting 100.0
                    // over 100.0 is silent, and 0.0 over -0.0 is silent because they compare
                    // equal. NaN over NaN is also silent because double.Equals treats NaN as equal
                    // to itself. Setting 100.0000001 over 100.0 notifies, since no tolerance is
                    // applied.
                    if (!Nullable.Equals(_invoiceValue, value))
                    {
                        _invoiceValue = value;
                        OnPropertyChanged("InvoiceValue");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets InvoiceValueValidationFlag property
            /// </summary>
            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get { return _invoiceValueValidationFlag; }
                set
                {
                    // Kept apart from InvoiceValue so a validation result can change without the
                    // amount changing, and each raises its own name.
                    if (_invoiceValueValidationFlag != value)
                    {
                        _invoiceValueValidationFlag = value;
                        OnPropertyChanged("InvoiceValueValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets POS property
            /// </summary>
            public string POS
            {
                get { return _pOS; }
                set
                {
                    // POS is compared ordinally, so codes differing only in case or padding count
                    // as different values.
                    if (!string.Equals(_pOS, value, StringComparison.Ordinal))
                    {
                        _pOS = value;
                        OnPropertyChanged("POS");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets POSValidationFlag property
            /// </summary>
            [NotMapped]
            public int POSValidationFlag
            {
                get { return _pOSValidationFlag; }
                set
                {
                    // Not persisted, and it notifies on its own name only when the flag differs
                    // from the stored one.
                    if (_pOSValidationFlag != value)
                    {
                        _pOSValidationFlag = value;
                        OnPropertyChanged("POSValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets SupplyType property
            /// </summary>
            public string SupplyType
            {
                get { return _supplyType; }
                set
                {
                    // SupplyType follows the same ordinal comparison; no mapping or validation of
                    // the text happens in the setter.
                    if (!string.Equals(_supplyType, value, StringComparison.Ordinal))
                    {
                        _supplyType = value;
                        OnPropertyChanged("SupplyType");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets SupplyTypeValidationFlag property
            /// </summary>
            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get { return _supplyTypeValidationFlag; }
                set
                {
                    // Only a changed flag value raises "SupplyTypeValidationFlag"; unchanged
                    // reassignments are ignored.
                    if (_supplyTypeValidationFlag != value)
                    {
                        _supplyTypeValidationFlag = value;
                        OnPropertyChanged("SupplyTypeValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets LineNo property
            /// </summary>
            [DefaultValue(0)]
            public int? LineNo
            {
                // [DefaultValue(0)] is descriptive metadata only; the attribute assigns nothing,
                // so the getter returns whatever the backing field holds.
                get { return _lineNo; }
                set
                {
                    // Uses Nullable.Equals, so null to 0 counts as a change and notifies even
                    // though both may display alike in a grid.
                    if (!Nullable.Equals(_lineNo, value))
                    {
                        _lineNo = value;
                        OnPropertyChanged("LineNo");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets TaxableValue property
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _taxableValue; }
                set
                {
                    // TaxableValue uses exact double comparison; rounding differences after
                    // arithmetic, such as 0.1 + 0.2 against 0.3, count as changes.
                    if (!Nullable.Equals(_taxableValue, value))
                    {
                        _taxableValue = value;
                        OnPropertyChanged("TaxableValue");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets TaxableValueValidationFlag property
            /// </summary>
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return _taxableValueValidationFlag; }
                set
                {
                    // Not mapped to storage and raises a notification only when the int actually
                    // changes.
                    if (_taxableValueValidationFlag != value)
                    {
                        _taxableValueValidationFlag = value;
                        OnPropertyChanged("TaxableValueValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets Rate property
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _rate; }
                set
                {
                    // Rate behaves like the other nullable amounts: null and 0 differ, and 0.0 and
                    // -0.0 do not.
                    if (!Nullable.Equals(_rate, value))
                    {
                        _rate = value;
                        OnPropertyChanged("Rate");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets RateValidationFlag property
            /// </summary>
            [NotMapped]
            public int RateValidationFlag
            {
                get { return _rateValidationFlag; }
                set
                {
                    // Holds a validation result for Rate in memory; assigning the same flag twice
                    // raises only the first notification.
                    if (_rateValidationFlag != value)
                    {
                        _rateValidationFlag = value;
                        OnPropertyChanged("RateValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets IGSTAmt property
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _iGSTAmt; }
                set
                {
                    // IGSTAmt shares the nullable double comparison, so clearing it to null from
                    // any number notifies.
                    if (!Nullable.Equals(_iGSTAmt, value))
                    {
                        _iGSTAmt = value;
                        OnPropertyChanged("IGSTAmt");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets IGSTAmtValidationFlag property
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return _iGSTAmtValidationFlag; }
                set
                {
                    // Independent of IGSTAmt itself, so flagging an amount does not re-raise the
                    // amount's own notification.
                    if (_iGSTAmtValidationFlag != value)
                    {
                        _iGSTAmtValidationFlag = value;
                        OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets CGSTAmt property
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return _cGSTAmt; }
                set
                {
                    // CGSTAmt uses the same exact, nullable-aware comparison as the other tax
                    // amounts.
                    if (!Nullable.Equals(_cGSTAmt, value))
                    {
                        _cGSTAmt = value;
                        OnPropertyChanged("CGSTAmt");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets CGSTAmtValidationFlag property
            /// </summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return _cGSTAmtValidationFlag; }
                set
                {
                    // Not persisted and notifies only on a real change of the flag.
                    if (_cGSTAmtValidationFlag != value)
                    {
                        _cGSTAmtValidationFlag = value;
                        OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets SGSTAmt property
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _sGSTAmt; }
                set
                {
                    // SGSTAmt: null to 0 notifies, and 5.0 to 5.0 does not.
                    if (!Nullable.Equals(_sGSTAmt, value))
                    {
                        _sGSTAmt = value;
                        OnPropertyChanged("SGSTAmt");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets SGSTAmtValidationFlag property
            /// </summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return _sGSTAmtValidationFlag; }
                set
                {
                    // Flag for SGSTAmt, held only in memory because of [NotMapped].
                    if (_sGSTAmtValidationFlag != value)
                    {
                        _sGSTAmtValidationFlag = value;
                        OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets InvCessAmt property
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _invCessAmt; }
                set
                {
                    // InvCessAmt uses the same Nullable.Equals test; any bit-level change in the
                    // double notifies.
                    if (!Nullable.Equals(_invCessAmt, value))
                    {
                        _invCessAmt = value;
                        OnPropertyChanged("InvCessAmt");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets InvCessAmtValidationFlag property
            /// </summary>
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return _invCessAmtValidationFlag; }
                set
                {
                    // Notifies under "InvCessAmtValidationFlag" only when the int differs from the
                    // stored one.
                    if (_invCessAmtValidationFlag != value)
                    {
                        _invCessAmtValidationFlag = value;
                        OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets TotalAmount property
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                // TotalAmount reads and writes the field wns rather than a field named after the
                // property, so code that touches the stored total directly must use wns.
                get { return wns; }
                set
                {
                    // Same nullable comparison as the other amounts; the notification name is
                    // "TotalAmount", not the field name.
                    if (!Nullable.Equals(wns, value))
                    {
                        wns = value;
                        OnPropertyChanged("TotalAmount");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets ErrorMessage property
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    // ErrorMessage is compared ordinally; setting an identical message again
                    // raises nothing, so repeated validation passes don't flood listeners.
                    if (!string.Equals(_errorMessage, value, StringComparison.Ordinal))
                    {
                        _errorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }
            /// <summary>
            /// Gets or Sets ErrorCode property
            /// </summary>
            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    // Same rule for ErrorCode: only an ordinally different string, or a switch
                    // between null and a value, notifies.
                    if (!string.Equals(_errorCode, value, StringComparison.Ordinal))
                    {
                        _errorCode = value;
                        OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// Custom add and remove accessors keep subscribers in _propertyChanged, the same field
            /// OnPropertyChanged snapshots, so subscribing and raising always see one list.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Delegates are immutable, so each attempt builds a new combined delegate from
                    // a snapshot and publishes it only if the field still holds that snapshot.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        // Delegate.Combine returns value when previous is null, and previous when
                        // value is null, so the first subscriber is stored as itself and a null
                        // subscription leaves the list unchanged.
                        PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(previous, value);
                        // CompareExchange returns what the field held before the call. If another
                        // thread swapped the field meanwhile, that value differs from previous and
                        // the loop retries. Example: threads adding A and B both read null; one
                        // installs A, the other's exchange returns A, so it retries and installs
                        // A+B.
                        current = Interlocked.CompareExchange(ref _propertyChanged, combined, previous);
                    } while (current != previous);
                }
                remove
                {
                    // Removal uses the same optimistic loop, so a concurrent add and remove cannot
                    // overwrite each other's result.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        // Delegate.Remove drops the last occurrence of value's invocation list. If
                        // value is not subscribed, the same delegate comes back, so the exchange
                        // succeeds with no change. Removing the only handler yields null.
                        PropertyChangedEventHandler reduced = (PropertyChangedEventHandler)Delegate.Remove(previous, value);
                        current = Interlocked.CompareExchange(ref _propertyChanged, reduced, previous);
                    } while (current != previous);
                }
            }
            /// <summary>
            /// Function defined to OnPropertyChanged
            /// </summary>
            /// <param name="propertyName">variable of type string</param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the field to a local means a concurrent remove that sets the field to
                // null between the check and the call cannot cause a NullReferenceException.
                PropertyChangedEventHandler handler = _propertyChanged;
                if (handler != null)
                {
                    // Handlers run synchronously on the setter's thread in subscription order. An
                    // exception from one stops the later handlers and propagates out of the setter
                    // after the backing field has already been assigned.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

        }
        #endregion
    #region B2BUrA
        /// <summary>
        /// class defined for Gstr_B2BUrA
        /// </summary>
        [Table("FormGstr4B2BURA")]
        public partial class B2BUrA : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing store for Id, the [Key] of rows in FormGstr4B2BURA; it starts at 0 until
            /// assigned.
            /// </summary>
            private int id;
            /// <summary>
            /// Gets or Sets Id property
            /// </summary>
            [Key]
            public int Id
            {
                get { return id; }
                // Changing the key raises "Id" like any other property; the setter does not
                // prevent reassigning the key after it is set.
                set
                {
                    if (id != value)
                    {
                        id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }
            /// <summary>
            /// Held as a plain int and starts at 0; the setter notifies only when the number
            /// changes.
            /// </summary>
            private int gstr4Id;
            /// <summary>
            /// Gets or Sets Gstr4Id property
            /// </summary>
            public int Gstr4Id
            {
                get { return gstr4Id; }
                set
                {
                    if (gstr4Id != value)
                    {
                        gstr4Id = value;
                        OnPropertyChanged("Gstr4Id");
                    }
                }
            }
            /// <summary>
            /// Backs ctlUploadFlag despite its different name, so the field and property names must
            /// be kept paired by hand when either is renamed.
            /// </summary>
            private string uploadFlag;
            /// <summary>
            /// Gets or Sets ctlUploadFlag property
            /// </summary>
            public string ctlUploadFlag
            {
                get { return uploadFlag; }
                set
                {
                    // Ordinal comparison; a flag that changes only in case still counts as new.
                    if (!string.Equals(uploadFlag, value, StringComparison.Ordinal))
                    {
                        uploadFlag = value;
                        OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null until the ActionFlag setter assigns it.
            /// </summary>
            private string actionFlag;
            /// <summary>
            /// Gets or Sets ActionFlag property
            /// </summary>
            public string ActionFlag
            {
                get { return actionFlag; }
                set
                {
                    if (!string.Equals(actionFlag, value, StringComparison.Ordinal))
                    {
                        actionFlag = value;
                        OnPropertyChanged("ActionFlag");
                    }
                }
            }
            /// <summary>
            /// Starts at 0 and, because the property is [NotMapped], is never read back from
            /// storage, so it is 0 again on every newly built instance.
            /// </summary>
            private int actionFlagValidationFlag;
            /// <summary>
            /// Gets or Sets ActionFlagValidationFlag property
            /// </summary>
            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get { return actionFlagValidationFlag; }
                set
                {
                    if (actionFlagValidationFlag != value)
                    {
                        actionFlagValidationFlag = value;
                        OnPropertyChanged("ActionFlagValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null; CheckSum compares ordinally, so any textual difference is a change.
            /// </summary>
            private string checkSum;
            /// <summary>
            /// Gets or Sets CheckSum property
            /// </summary>
            public string CheckSum
            {
                get { return checkSum; }
                set
                {
                    if (!string.Equals(checkSum, value, StringComparison.Ordinal))
                    {
                        checkSum = value;
                        OnPropertyChanged("CheckSum");
                    }
                }
            }
            /// <summary>
            /// The amended record carries the original invoice number next to the new InvoiceNum,
            /// and each has its own setter, notification and validation flag.
            /// </summary>
            private string originalInvoiceNum;
            /// <summary>
            /// Gets or Sets OriginalInvoiceNum property
            /// </summary>
            public string OriginalInvoiceNum
            {
                get { return originalInvoiceNum; }
                set
                {
                    // Null against "" differs under ordinal comparison, so moving between them
                    // raises "OriginalInvoiceNum".
                    if (!string.Equals(originalInvoiceNum, value, StringComparison.Ordinal))
                    {
                        originalInvoiceNum = value;
                        OnPropertyChanged("OriginalInvoiceNum");
                    }
                }
            }
            /// <summary>
            /// Result holder for OriginalInvoiceNum, starting at 0 and not persisted.
            /// </summary>
            private int originalInvoiceNumValidationFlag;
            /// <summary>
            /// Gets or Sets OriginalInvoiceNumValidationFlag property
            /// </summary>
            [NotMapped]
            public int OriginalInvoiceNumValidationFlag
            {
                get { return originalInvoiceNumValidationFlag; }
                set
                {
                    if (originalInvoiceNumValidationFlag != value)
                    {
                        originalInvoiceNumValidationFlag = value;
                        OnPropertyChanged("OriginalInvoiceNumValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null; Nullable.Equals in the setter treats null to any date as a change.
            /// </summary>
            private DateTime? originalInvoiceDate;
            /// <summary>
            /// Gets or Sets OriginalInvoiceDate property
            /// </summary>
            public DateTime? OriginalInvoiceDate
            {
                get { return originalInvoiceDate; }
                set
                {
                    // Two dates with equal ticks are equal regardless of Kind, so converting
                    // representation without moving the instant raises nothing.
                    if (!Nullable.Equals(originalInvoiceDate, value))
                    {
                        originalInvoiceDate = value;
                        OnPropertyChanged("OriginalInvoiceDate");
                    }
                }
            }
            /// <summary>
            /// In-memory flag for OriginalInvoiceDate; 0 until something assigns it.
            /// </summary>
            private int originalInvoiceDateValidationFlag;
            /// <summary>
            /// Gets or Sets OriginalInvoiceDateValidationFlag property
            /// </summary>
            [NotMapped]
            public int OriginalInvoiceDateValidationFlag
            {
                get { return originalInvoiceDateValidationFlag; }
                set
                {
                    if (originalInvoiceDateValidationFlag != value)
                    {
                        originalInvoiceDateValidationFlag = value;
                        OnPropertyChanged("OriginalInvoiceDateValidationFlag");
                    }
                }
            }
            /// <summary>
            /// New invoice number of the amended record, kept separate from originalInvoiceNum and
            /// compared ordinally on set.
            /// </summary>
            private string invoiceNum;
            /// <summary>
            /// Gets or Sets InvoiceNum property
            /// </summary>
            public string InvoiceNum
            {
                get { return invoiceNum; }
                set
                {
                    if (!string.Equals(invoiceNum, value, StringComparison.Ordinal))
                    {
                        invoiceNum = value;
                        OnPropertyChanged("InvoiceNum");
                    }
                }
            }
            /// <summary>
            /// Flag for InvoiceNum; not mapped, so it starts at 0 on each instance.
            /// </summary>
            private int invoiceNumValidationFlag;
            /// <summary>
            /// Gets or Sets InvoiceNumValidationFlag property
            /// </summary>
            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get { return invoiceNumValidationFlag; }
                set
                {
                    if (invoiceNumValidationFlag != value)
                    {
                        invoiceNumValidationFlag = value;
                        OnPropertyChanged("InvoiceNumValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null and follows the same Nullable.Equals rule as originalInvoiceDate.
            /// </summary>
            private DateTime? invoiceDate;
            /// <summary>
            /// Gets or Sets InvoiceDate property
            /// </summary>
            public DateTime? InvoiceDate
            {
                get { return invoiceDate; }
                set
                {
                    if (!Nullable.Equals(invoiceDate, value))
                    {
                        invoiceDate = value;
                        OnPropertyChanged("InvoiceDate");
                    }
                }
            }
            /// <summary>
            /// Flag for InvoiceDate, held only in memory.
            /// </summary>
            private int invoiceDateValidationFlag;
            /// <summary>
            /// Gets or Sets InvoiceDateValidationFlag property
            /// </summary>
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return invoiceDateValidationFlag; }
                set
                {
                    if (invoiceDateValidationFlag != value)
                    {
                        invoiceDateValidationFlag = value;
                        OnPropertyChanged("InvoiceDateValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null. Exact double comparison in the setter means 10.0 to 10.0 is silent
            /// while any bit-level difference notifies.
            /// </summary>
            private double? invoiceValue;
            /// <summary>
            /// Gets or Sets InvoiceValue property
            /// </summary>
            public double? InvoiceValue
            {
                get { return invoiceValue; }
                set
                {
                    // NaN over NaN is silent because double.Equals treats NaN as equal to itself.
                    if (!Nullable.Equals(invoiceValue, value))
                    {
                        invoiceValue = value;
                        OnPropertyChanged("InvoiceValue");
                    }
                }
            }
            /// <summary>
            /// Flag for InvoiceValue; 0 until assigned and never persisted.
            /// </summary>
            private int invoiceValueValidationFlag;
            /// <summary>
            /// Gets or Sets InvoiceValueValidationFlag property
            /// </summary>
            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get { return invoiceValueValidationFlag; }
                set
                {
                    if (invoiceValueValidationFlag != value)
                    {
                        invoiceValueValidationFlag = value;
                        OnPropertyChanged("InvoiceValueValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null; POS text is compared ordinally, with no trimming.
            /// </summary>
            private string pOS;
            /// <summary>
            /// Gets or Sets POS property
            /// </summary>
            public string POS
            {
                get { return pOS; }
                set
                {
                    if (!string.Equals(pOS, value, StringComparison.Ordinal))
                    {
                        pOS = value;
                        OnPropertyChanged("POS");
                    }
                }
            }
            /// <summary>
            /// Flag for POS, kept out of storage by [NotMapped].
            /// </summary>
            private int pOSValidationFlag;
            /// <summary>
            /// Gets or Sets POSValidationFlag property
            /// </summary>
            [NotMapped]
            public int POSValidationFlag
            {
                get { return pOSValidationFlag; }
                set
                {
                    if (pOSValidationFlag != value)
                    {
                        pOSValidationFlag = value;
                        OnPropertyChanged("POSValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null; SupplyType changes are detected ordinally.
            /// </summary>
            private string supplyType;
            /// <summary>
            /// Gets or Sets SupplyType property
            /// </summary>
            public string SupplyType
            {
                get { return supplyType; }
                set
                {
                    if (!string.Equals(supplyType, value, StringComparison.Ordinal))
                    {
                        supplyType = value;
                        OnPropertyChanged("SupplyType");
                    }
                }
            }
            /// <summary>
            /// Flag for SupplyType; a repeated identical value raises no notification.
            /// </summary>
            private int supplyTypeValidationFlag;
            /// <summary>
            /// Gets or Sets SupplyTypeValidationFlag property
            /// </summary>
            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get { return supplyTypeValidationFlag; }
                set
                {
                    if (supplyTypeValidationFlag != value)
                    {
                        supplyTypeValidationFlag = value;
                        OnPropertyChanged("SupplyTypeValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null even though LineNo carries [DefaultValue(0)], because the attribute
            /// assigns nothing.
            /// </summary>
            private int? lineNo;
            /// <summary>
            /// Gets or Sets LineNo property
            /// </summary>
            [DefaultValue(0)]
            public int? LineNo
            {
                get { return lineNo; }
                set
                {
                    // Null to 0 counts as a change, so the first assignment of 0 notifies.
                    if (!Nullable.Equals(lineNo, value))
                    {
                        lineNo = value;
                        OnPropertyChanged("LineNo");
                    }
                }
            }
            /// <summary>
            /// Starts null regardless of [DefaultValue(0)] on TaxableValue.
            /// </summary>
            private double? taxableValue;
            /// <summary>
            /// Gets or Sets TaxableValue property
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return taxableValue; }
                set
                {
                    // Exact double comparison: rounding noise after arithmetic counts as a change.
                    if (!Nullable.Equals(taxableValue, value))
                    {
                        taxableValue = value;
                        OnPropertyChanged("TaxableValue");
                    }
                }
            }
            /// <summary>
            /// Flag for TaxableValue, starting at 0 and in memory only.
            /// </summary>
            private int taxableValueValidationFlag;
            /// <summary>
            /// Gets or Sets TaxableValueValidationFlag property
            /// </summary>
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return taxableValueValidationFlag; }
                set
                {
                    if (taxableValueValidationFlag != value)
                    {
                        taxableValueValidationFlag = value;
                        OnPropertyChanged("TaxableValueValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null; Rate's [DefaultValue(0)] does not initialise it.
            /// </summary>
            private double? rate;
            /// <summary>
            /// Gets or Sets Rate property
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return rate; }
                set
                {
                    // 0.0 and -0.0 compare equal here, so switching between them is silent.
                    if (!Nullable.Equals(rate, value))
                    {
                        rate = value;
                        OnPropertyChanged("Rate");
                    }
                }
            }
            /// <summary>
            /// Flag for Rate; notifies only on an actual change.
            /// </summary>
            private int rateValidationFlag;
            /// <summary>
            /// Gets or Sets RateValidationFlag property
            /// </summary>
            [NotMapped]
            public int RateValidationFlag
            {
                get { return rateValidationFlag; }
                set
                {
                    if (rateValidationFlag != value)
                    {
                        rateValidationFlag = value;
                        OnPropertyChanged("RateValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null like the other tax amounts; IGSTAmt's setter treats null and 0 as
            /// different.
            /// </summary>
            private double? iGSTAmt;
            /// <summary>
            /// Gets or Sets IGSTAmt property
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return iGSTAmt; }
                set
                {
                    // Any exact difference in the double raises "IGSTAmt"; no tolerance is
                    // applied.
                    if (!Nullable.Equals(iGSTAmt, value))
                    {
                        iGSTAmt = value;
                        OnPropertyChanged("IGSTAmt");
                    }
                }
            }
            /// <summary>
            /// Flag for IGSTAmt, starting at 0 and not stored.
            /// </summary>
            private int iGSTAmtValidationFlag;
            /// <summary>
            /// Gets or Sets IGSTAmtValidationFlag property
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return iGSTAmtValidationFlag; }
                set
                {
                    if (iGSTAmtValidationFlag != value)
                    {
                        iGSTAmtValidationFlag = value;
                        OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null; CGSTAmt uses the same nullable double comparison.
            /// </summary>
            private double? cGSTAmt;
            /// <summary>
            /// Gets or Sets CGSTAmt property
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return cGSTAmt; }
                set
                {
                    if (!Nullable.Equals(cGSTAmt, value))
                    {
                        cGSTAmt = value;
                        OnPropertyChanged("CGSTAmt");
                    }
                }
            }
            /// <summary>
            /// Flag for CGSTAmt, held only in memory.
            /// </summary>
            private int cGSTAmtValidationFlag;
            /// <summary>
            /// Gets or Sets CGSTAmtValidationFlag property
            /// </summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return cGSTAmtValidationFlag; }
                set
                {
                    if (cGSTAmtValidationFlag != value)
                    {
                        cGSTAmtValidationFlag = value;
                        OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null; SGSTAmt follows the same rules as the other amounts.
            /// </summary>
            private double? sGSTAmt;
            /// <summary>
            /// Gets or Sets SGSTAmt property
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return sGSTAmt; }
                set
                {
                    if (!Nullable.Equals(sGSTAmt, value))
                    {
                        sGSTAmt = value;
                        OnPropertyChanged("SGSTAmt");
                    }
                }
            }
            /// <summary>
            /// Flag for SGSTAmt; identical reassignments raise nothing.
            /// </summary>
            private int sGSTAmtValidationFlag;
            /// <summary>
            /// Gets or Sets SGSTAmtValidationFlag property
            /// </summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return sGSTAmtValidationFlag; }
                set
                {
                    if (sGSTAmtValidationFlag != value)
                    {
                        sGSTAmtValidationFlag = value;
                        OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null despite [DefaultValue(0)] on InvCessAmt.
            /// </summary>
            private double? invCessAmt;
            /// <summary>
            /// Gets or Sets InvCessAmt property
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return invCessAmt; }
                set
                {
                    // Clearing a cess amount to null from any number raises "InvCessAmt".
                    if (!Nullable.Equals(invCessAmt, value))
                    {
                        invCessAmt = value;
                        OnPropertyChanged("InvCessAmt");
                    }
                }
            }
            /// <summary>
            /// Flag for InvCessAmt; like every ...ValidationFlag here it starts at 0 and is never
            /// persisted.
            /// </summary>
            private int invCessAmtValidationFlag;
            /// <summary>
            /// Gets or Sets InvCessAmtValidationFlag property
            /// </summary>
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return invCessAmtValidationFlag; }
                set
                {
                    if (invCessAmtValidationFlag != value)
                    {
                        invCessAmtValidationFlag = value;
                        OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Starts null; it has no property setter in this class, so it raises no notification.
            /// </summary>
            private double? totalAmount;
            /// <summary>
            /// Starts null; it has no property wrapper in this class.
            /// </summary>
            private string errorMessage;
            private string errorCode;
        }
        #endregion
    }
    #endregion
}
