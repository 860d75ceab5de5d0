/*
 * Holds three change-notifying records that sit inside the Gstr4 form. Each property setter
 * compares the incoming value with the stored one and returns early when they match. Otherwise it
 * stores the value and raises PropertyChanged with the property's name, so bound views or trackers
 * only hear about real changes. TDS and ITCCashBalanceDetails are mapped to tables through Table
 * and Key attributes, and each row points to its parent form through Gstr4Id. The ValidationFlag
 * integers are NotMapped, so they exist only in memory. The three classes never call one another;
 * the only shared flow is setter, then OnPropertyChanged, then the subscribers.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading;

namespace EvviTo.Core
{
    /// <summary>
    /// GSTR4 Form 
    /// </summary>
    public partial class Gstr4 : INotifyPropertyChanged
    {
        #region [ INNER CLASS ] - START

        /// <summary>
        /// AdvTaxAdjAmedment
        /// </summary>
        public partial class AdvTaxAdjAmedment : INotifyPropertyChanged
        {
            /// <summary>
            /// Creates a new instance of <see cref="AdvTaxAdjAmedment"/>.
            /// </summary>
            public AdvTaxAdjAmedment()
            {
            }

            /// <summary>
            /// Subscriptions are kept in _propertyChanged through explicit add and remove accessors
            /// rather than a plain field-like event. Both accessors use a compare-and-swap retry
            /// loop, so two threads subscribing at the same moment cannot overwrite each other's
            /// handler list.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Takes a snapshot of the current handler list. Each pass of the loop builds a
                    // new list from this snapshot and tries to publish it only if the field still
                    // holds the snapshot.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        // Delegate.Combine returns a new multicast delegate and leaves previous
                        // unchanged. When value is null the result is previous itself, so
                        // subscribing null changes nothing.
                        PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(previous, value);
                        // CompareExchange writes combined only if the field still equals previous,
                        // and it always returns the value it found. Example: thread A reads list
                        // L, thread B then publishes L+b, and A's exchange fails because it finds
                        // L+b instead of L. A loops, combines onto L+b, and publishes L+b+a, so
                        // neither handler is lost.
                        current = Interlocked.CompareExchange(ref _propertyChanged, combined, previous);
                    } while (current != previous);
                }
                remove
                {
                    // Unsubscribing follows the same snapshot-and-retry pattern as add, so a
                    // concurrent add cannot be discarded by a remove.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        // Delegate.Remove takes out the last occurrence of value's invocation
                        // list. If the handler was never subscribed it returns previous unchanged,
                        // and the exchange below then succeeds on the first pass. Removing the
                        // only handler leaves null.
                        PropertyChangedEventHandler reduced = (PropertyChangedEventHandler)Delegate.Remove(previous, value);
                        // Retries only when another thread replaced the list between the read and
                        // this exchange. In that case the removal is redone against the newer
                        // list.
                        current = Interlocked.CompareExchange(ref _propertyChanged, reduced, previous);
                    } while (current != previous);
                }
            }

            /// <summary>
            /// All setters in this class route through this virtual method, so a subclass override
            /// sees every change notification. The propertyName passed in is the exact string
            /// subscribers will receive.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copies the handler list into a local before the null check. An unsubscribe on
                // another thread between the check and the call therefore cannot make the
                // invocation hit null.
                PropertyChangedEventHandler changed = _propertyChanged;
                if (changed != null)
                {
                    // Handlers run synchronously on the setter's thread. The backing field is
                    // already updated by then, so an exception thrown by a handler reaches the
                    // caller even though the new value stays stored.
                    changed(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// DefaultValue is metadata only. It does not initialise the backing field, so a new
            /// instance reports null here until a value is assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _sGSTAmt; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and null versus 0 as different, so
                    // assigning 0 to a fresh instance raises the event. Comparison goes through
                    // double equality, so assigning NaN over NaN counts as no change and raises
                    // nothing.
                    if (Nullable.Equals(_sGSTAmt, value))
                    {
                        return;
                    }

                    _sGSTAmt = value;
                    // The literal must match the property name exactly. Renaming the property
                    // without updating this string leaves name-based bindings listening for a name
                    // that never arrives.
                    OnPropertyChanged("SGSTAmt");
                }
            }

            /// <summary>
            /// Plain int flag that starts at 0 and is excluded from the table mapping. It notifies
            /// under its own name, separately from the amount it sits beside.
            /// </summary>
            [NotMapped()]
            public int SGSTAmtValidationFlag
            {
                get { return _sGSTAmtValidationFlag; }
                set
                {
                    // An integer comparison, so re-assigning the same flag value is silent.
                    if (_sGSTAmtValidationFlag == value)
                    {
                        return;
                    }

                    _sGSTAmtValidationFlag = value;
                    OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Uses the same null-aware comparison as SGSTAmt. Moving between null and a number
            /// always notifies, but writing the same number again does not.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _invCessAmt; }
                set
                {
                    if (Nullable.Equals(_invCessAmt, value))
                    {
                        return;
                    }

                    _invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            /// <summary>
            /// Companion flag for InvCessAmt, kept only in memory like the SGST flag.
            /// </summary>
            [NotMapped()]
            public int InvCessAmtValidationFlag
            {
                get { return _invCessAmtValidationFlag; }
                set
                {
                    if (_invCessAmtValidationFlag == value)
                    {
                        return;
                    }

                    _invCessAmtValidationFlag = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            /// <summary>
            /// Stored independently. Setting SGSTAmt or InvCessAmt does not recompute this total or
            /// raise its event, so callers must assign it themselves.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _totalAmount; }
                set
                {
                    if (Nullable.Equals(_totalAmount, value))
                    {
                        return;
                    }

                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// Ordinal comparison is case- and culture-sensitive. "Err" replacing "ERR" raises the
            /// event, and so does null replacing an empty string, because the two are not equal.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    if (string.Equals(_errorMessage, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Follows the same ordinal rule as ErrorMessage. Setting the code does not clear or
            /// change the message, so the two are kept in step only by callers.
            /// </summary>
            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (string.Equals(_errorCode, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }
        }

        /// <summary>
        /// TDS
        /// </summary>
        [Table("FormGstr4TDSDetails")]
        public class TDS : INotifyPropertyChanged
        {
            /// <summary>
            /// Creates a new instance of <see cref="TDS"/>.
            /// </summary>
            public TDS()
            {
            }

            /// <summary>
            /// The attribute targets the event's backing delegate field, so serializers that honour
            /// NonSerialized skip the subscriber list instead of trying to persist listeners.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Same snapshot-then-invoke pattern as the other classes, but read from this class's
            /// field-like PropertyChanged event.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler changed = PropertyChanged;
                if (changed != null)
                {
                    changed(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// Backing field for the key column; it starts at 0 until assigned.
            /// </summary>
            private int _id;
            /// <summary>
            /// Primary key of the FormGstr4TDSDetails table mapping.
            /// </summary>
            [Key()]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id == value)
                    {
                        return;
                    }

                    _id = value;
                    OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Foreign value linking this TDS row to its parent Gstr4 record. Unlike
            /// ITCCashBalanceDetails, this class does not mark it Required.
            /// </summary>
            private int _gstr4Id;
            public int Gstr4Id
            {
                get { return _gstr4Id; }
                set
                {
                    if (_gstr4Id == value)
                    {
                        return;
                    }

                    _gstr4Id = value;
                    OnPropertyChanged("Gstr4Id");
                }
            }

            /// <summary>
            /// The notification name keeps the lowercase spelling "ctlUploadFlag" to match this
            /// property. Subscribers filtering on "CtlUploadFlag" would never match.
            /// </summary>
            private string _ctlUploadFlag;
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// Free-form string with no check on allowed values here. Any text, including null, is
            /// stored and notified when it differs ordinally.
            /// </summary>
            private string _actionFlag;
            public string ActionFlag
            {
                get { return _actionFlag; }
                set
                {
                    if (string.Equals(_actionFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// In-memory companion flag for ActionFlag, excluded from persistence through
            /// NotMapped.
            /// </summary>
            private int _actionFlagValidationFlag;
            [NotMapped()]
            public int ActionFlagValidationFlag
            {
                get { return _actionFlagValidationFlag; }
                set
                {
                    if (_actionFlagValidationFlag == value)
                    {
                        return;
                    }

                    _actionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            /// <summary>
            /// Stored exactly as assigned. Nothing in this class computes or verifies it against
            /// the other fields, so changing amounts leaves it unchanged.
            /// </summary>
            private string _checkSum;
            public string CheckSum
            {
                get { return _checkSum; }
                set
                {
                    if (string.Equals(_checkSum, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// Stored as given, with no format or length check. Validation state is tracked
            /// separately in CTINValidationFlag.
            /// </summary>
            private string _ctin;
            public string CTIN
            {
                get { return _ctin; }
                set
                {
                    if (string.Equals(_ctin, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _ctin = value;
                    OnPropertyChanged("CTIN");
                }
            }

            /// <summary>
            /// Notifies under "CTINValidationFlag". Changing CTIN does not reset this flag.
            /// </summary>
            private int _ctinValidationFlag;
            [NotMapped()]
            public int CTINValidationFlag
            {
                get { return _ctinValidationFlag; }
                set
                {
                    if (_ctinValidationFlag == value)
                    {
                        return;
                    }

                    _ctinValidationFlag = value;
                    OnPropertyChanged("CTINValidationFlag");
                }
            }

            /// <summary>
            /// Nullable amount. Null and 0 are distinct values and switching between them notifies.
            /// </summary>
            private double? _grossValue;
            [DefaultValue(0)]
            public double? GrossValue
            {
                get { return _grossValue; }
                set
                {
                    if (Nullable.Equals(_grossValue, value))
                    {
                        return;
                    }

                    _grossValue = value;
                    OnPropertyChanged("GrossValue");
                }
            }

            /// <summary>
            /// In-memory flag paired with GrossValue; it starts at 0 for a new instance.
            /// </summary>
            private int _grossValueValidationFlag;
            [NotMapped()]
            public int GrossValueValidationFlag
            {
                get { return _grossValueValidationFlag; }
                set
                {
                    if (_grossValueValidationFlag == value)
                    {
                        return;
                    }

                    _grossValueValidationFlag = value;
                    OnPropertyChanged("GrossValueValidationFlag");
                }
            }

            /// <summary>
            /// The backing field starts null regardless of the DefaultValue attribute above the
            /// property.
            /// </summary>
            private double? _cgstAmt;
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return _cgstAmt; }
                set
                {
                    if (Nullable.Equals(_cgstAmt, value))
                    {
                        return;
                    }

                    _cgstAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            /// <summary>
            /// Flag for CGSTAmt. It is not persisted and only changes when assigned directly.
            /// </summary>
            private int _cgstAmtValidationFlag;
            [NotMapped()]
            public int CGSTAmtValidationFlag
            {
                get { return _cgstAmtValidationFlag; }
                set
                {
                    if (_cgstAmtValidationFlag == value)
                    {
                        return;
                    }

                    _cgstAmtValidationFlag = value;
                    OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Same null-aware equality as the other amounts, so re-setting an equal double is
            /// silent.
            /// </summary>
            private double? _sgstAmt;
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _sgstAmt; }
                set
                {
                    if (Nullable.Equals(_sgstAmt, value))
                    {
                        return;
                    }

                    _sgstAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }

            /// <summary>
            /// Flag for SGSTAmt, independent of the amount's own notifications.
            /// </summary>
            private int _sgstAmtValidationFlag;
            [NotMapped()]
            public int SGSTAmtValidationFlag
            {
                get { return _sgstAmtValidationFlag; }
                set
                {
                    if (_sgstAmtValidationFlag == value)
                    {
                        return;
                    }

                    _sgstAmtValidationFlag = value;
                    OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Not derived from GrossValue, CGSTAmt or SGSTAmt. Example: setting CGSTAmt to 10 and
            /// SGSTAmt to 10 leaves this null and raises no "TotalAmount" event.
            /// </summary>
            private double? _totalAmount;
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _totalAmount; }
                set
                {
                    if (Nullable.Equals(_totalAmount, value))
                    {
                        return;
                    }

                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// Mapped column here because it carries no NotMapped attribute. Unlike the validation
            /// flags, it is stored with the row.
            /// </summary>
            private string _errorMessage;
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    if (string.Equals(_errorMessage, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Compared ordinally like the other strings; a change in case alone still notifies.
            /// </summary>
            private string _errorCode;
            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (string.Equals(_errorCode, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }
        }

        /// <summary>
        /// ITCCashBalanceDetails
        /// </summary>
        [Table("FormGstr4ITCCashBalanceDetails")]
        public class ITCCashBalanceDetails : INotifyPropertyChanged
        {
            /// <summary>
            /// Creates a new instance of <see cref="ITCCashBalanceDetails"/>.
            /// </summary>
            public ITCCashBalanceDetails()
            {
            }

            /// <summary>
            /// The backing delegate field is excluded from serialization in the same way as in TDS.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises the event for every setter below, using a local copy so an unsubscribe racing
            /// with the call cannot cause a null invocation.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler changed = PropertyChanged;
                if (changed != null)
                {
                    changed(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// Primary key of the FormGstr4ITCCashBalanceDetails mapping; it starts at 0.
            /// </summary>
            private int _itcCashId;
            [Key()]
            public int ITCCashID
            {
                get { return _itcCashId; }
                set
                {
                    if (_itcCashId == value)
                    {
                        return;
                    }

                    _itcCashId = value;
                    OnPropertyChanged("ITCCashID");
                }
            }

            /// <summary>
            /// Marked Required for validation and mapping. As a non-nullable int, an unset value
            /// reads as 0 rather than null.
            /// </summary>
            private int _gstr4Id;
            [Required()]
            public int Gstr4Id
            {
                get { return _gstr4Id; }
                set
                {
                    if (_gstr4Id == value)
                    {
                        return;
                    }

                    _gstr4Id = value;
                    OnPropertyChanged("Gstr4Id");
                }
            }

            /// <summary>
            /// Stored verbatim and compared ordinally; no normalisation of case or whitespace
            /// happens here.
            /// </summary>
            private string _gstin;
            public string GSTIN
            {
                get { return _gstin; }
                set
                {
                    if (string.Equals(_gstin, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _gstin = value;
                    OnPropertyChanged("GSTIN");
                }
            }

            /// <summary>
            /// Kept as text, not a date type. "01/02" and "1/2" therefore count as different values
            /// and notify, and ordering or parsing is left to callers.
            /// </summary>
            private string _balanceAsOnDate;
            public string BalanceAsOnDate
            {
                get { return _balanceAsOnDate; }
                set
                {
                    if (string.Equals(_balanceAsOnDate, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    _balanceAsOnDate = value;
                    OnPropertyChanged("BalanceAsOnDate");
                }
            }

            /// <summary>
            /// Stored separately from the IGST component fields below. Changing Cash_IgstTax or the
            /// other IGST parts never updates this total.
            /// </summary>
            private double? _cashIgstTotalBalance;
            public double? Cash_IgstTotalBalance
            {
                get { return _cashIgstTotalBalance; }
                set
                {
                    if (Nullable.Equals(_cashIgstTotalBalance, value))
                    {
                        return;
                    }

                    _cashIgstTotalBalance = value;
                    OnPropertyChanged("Cash_IgstTotalBalance");
                }
            }

            /// <summary>
            /// CGST total stored independently of the CGST components, with no recalculation on
            /// their change.
            /// </summary>
            private double? _cashCgstTotalBalance;
            public double? Cash_CgstTotalBalance
            {
                get { return _cashCgstTotalBalance; }
                set
                {
                    if (Nullable.Equals(_cashCgstTotalBalance, value))
                    {
                        return;
                    }

                    _cashCgstTotalBalance = value;
                    OnPropertyChanged("Cash_CgstTotalBalance");
                }
            }

            /// <summary>
            /// SGST total held as an independent value; setting SGST components does not touch it.
            /// </summary>
            private double? _cashSgstTotalBalance;
            public double? Cash_SgstTotalBalance
            {
                get { return _cashSgstTotalBalance; }
                set
                {
                    if (Nullable.Equals(_cashSgstTotalBalance, value))
                    {
                        return;
                    }

                    _cashSgstTotalBalance = value;
                    OnPropertyChanged("Cash_SgstTotalBalance");
                }
            }

            /// <summary>
            /// Cess total, likewise not kept in step with the Cash_Cess component fields.
            /// </summary>
            private double? _cashCessTotalBalance;
            public double? Cash_CessTotalBalance
            {
                get { return _cashCessTotalBalance; }
                set
                {
                    if (Nullable.Equals(_cashCessTotalBalance, value))
                    {
                        return;
                    }

                    _cashCessTotalBalance = value;
                    OnPropertyChanged("Cash_CessTotalBalance");
                }
            }

            /// <summary>
            /// First of five IGST components: tax, interest, Penality, fee and other. Each
            /// component notifies only under its own name.
            /// </summary>
            private double? _cashIgstTax;
            public double? Cash_IgstTax
            {
                get { return _cashIgstTax; }
                set
                {
                    if (Nullable.Equals(_cashIgstTax, value))
                    {
                        return;
                    }

                    _cashIgstTax = value;
                    OnPropertyChanged("Cash_IgstTax");
                }
            }

            /// <summary>
            /// Null-aware comparison, so clearing an assigned value back to null raises the event.
            /// </summary>
            private double? _cashIgstInterest;
            public double? Cash_IgstInterest
            {
                get { return _cashIgstInterest; }
                set
                {
                    if (Nullable.Equals(_cashIgstInterest, value))
                    {
                        return;
                    }

                    _cashIgstInterest = value;
                    OnPropertyChanged("Cash_IgstInterest");
                }
            }

            /// <summary>
            /// The name is used as it stands in both the property and its notification string, so
            /// subscribers must match this exact spelling.
            /// </summary>
            private double? _cashIgstPenality;
            public double? Cash_IgstPenality
            {
                get { return _cashIgstPenality; }
                set
                {
                    if (Nullable.Equals(_cashIgstPenality, value))
                    {
                        return;
                    }

                    _cashIgstPenality = value;
                    OnPropertyChanged("Cash_IgstPenality");
                }
            }

            private double? _cashIgstFee;
            public double? Cash_IgstFee
            {
                get { return _cashIgstFee; }
                set
                {
                    if (Nullable.Equals(_cashIgstFee, value))
                    {
                        return;
                    }

                    _cashIgstFee = value;
                    OnPropertyChanged("Cash_IgstFee");
                }
            }

            /// <summary>
            /// Last IGST component. Together with the four above it is never summed anywhere in
            /// this class.
            /// </summary>
            private double? _cashIgstOther;
            public double? Cash_IgstOther
            {
                get { return _cashIgstOther; }
                set
                {
                    if (Nullable.Equals(_cashIgstOther, value))
                    {
                        return;
                    }

                    _cashIgstOther = value;
                    OnPropertyChanged("Cash_IgstOther");
                }
            }

            /// <summary>
            /// First of the five CGST components, following the same pattern as the IGST group.
            /// </summary>
            private double? _cashCgstTax;
            public double? Cash_CgstTax
            {
                get { return _cashCgstTax; }
                set
                {
                    if (Nullable.Equals(_cashCgstTax, value))
                    {
                        return;
                    }

                    _cashCgstTax = value;
                    OnPropertyChanged("Cash_CgstTax");
                }
            }

            private double? _cashCgstInterest;
            public double? Cash_CgstInterest
            {
                get { return _cashCgstInterest; }
                set
                {
                    if (Nullable.Equals(_cashCgstInterest, value))
                    {
                        return;
                    }

                    _cashCgstInterest = value;
                    OnPropertyChanged("Cash_CgstInterest");
                }
            }

            private double? _cashCgstPenality;
            public double? Cash_CgstPenality
            {
                get { return _cashCgstPenality; }
                set
                {
                    if (Nullable.Equals(_cashCgstPenality, value))
                    {
                        return;
                    }

                    _cashCgstPenality = value;
                    OnPropertyChanged("Cash_CgstPenality");
                }
            }

            /// <summary>
            /// CGST fee component; setting it has no effect on Cash_CgstTotalBalance.
            /// </summary>
            private double? _cashCgstFee;
            public double? Cash_CgstFee
            {
                get { return _cashCgstFee; }
                set
                {
                    if (Nullable.Equals(_cashCgstFee, value))
                    {
                        return;
                    }

                    _cashCgstFee = value;
                    OnPropertyChanged("Cash_CgstFee");
                }
            }

            private double? _cashCgstOther;
            public double? Cash_CgstOther
            {
                get { return _cashCgstOther; }
                set
                {
                    if (Nullable.Equals(_cashCgstOther, value))
                    {
                        return;
                    }

                    _cashCgstOther = value;
                    OnPropertyChanged("Cash_CgstOther");
                }
            }

            /// <summary>
            /// First of the five SGST components, mirroring the CGST and IGST groups.
            /// </summary>
            private double? _cashSgstTax;
            public double? Cash_SgstTax
            {
                get { return _cashSgstTax; }
                set
                {
                    if (Nullable.Equals(_cashSgstTax, value))
                    {
                        return;
                    }

                    _cashSgstTax = value;
                    OnPropertyChanged("Cash_SgstTax");
                }
            }

            private double? _cashSgstInterest;
            public double? Cash_SgstInterest
            {
                get { return _cashSgstInterest; }
                set
                {
                    if (Nullable.Equals(_cashSgstInterest, value))
                    {
                        return;
                    }

                    _cashSgstInterest = value;
                    OnPropertyChanged("Cash_SgstInterest");
                }
            }

            private double? _cashSgstPenality;
            public double? Cash_SgstPenality
            {
                get { return _cashSgstPenality; }
                set
                {
                    if (Nullable.Equals(_cashSgstPenality, value))
                    {
                        return;
                    }

                    _cashSgstPenality = value;
                    OnPropertyChanged("Cash_SgstPenality");
                }
            }

            /// <summary>
            /// SGST fee component, notified as "Cash_SgstFee".
            /// </summary>
            private double? _cashSgstFee;
            public double? Cash_SgstFee
            {
                get { return _cashSgstFee; }
                set
                {
                    if (Nullable.Equals(_cashSgstFee, value))
                    {
                        return;
                    }

                    _cashSgstFee = value;
                    OnPropertyChanged("Cash_SgstFee");
                }
            }

            private double? _cashSgstOther;
            public double? Cash_SgstOther
            {
                get { return _cashSgstOther; }
                set
                {
                    if (Nullable.Equals(_cashSgstOther, value))
                    {
                        return;
                    }

                    _cashSgstOther = value;
                    OnPropertyChanged("Cash_SgstOther");
                }
            }

            /// <summary>
            /// First of the five cess components, all handled like the other tax heads.
            /// </summary>
            private double? _cashCessTax;
            public double? Cash_CessTax
            {
                get { return _cashCessTax; }
                set
                {
                    if (Nullable.Equals(_cashCessTax, value))
                    {
                        return;
                    }

                    _cashCessTax = value;
                    OnPropertyChanged("Cash_CessTax");
                }
            }

            private double? _cashCessInterest;
            public double? Cash_CessInterest
            {
                get { return _cashCessInterest; }
                set
                {
                    if (Nullable.Equals(_cashCessInterest, value))
                    {
                        return;
                    }

                    _cashCessInterest = value;
                    OnPropertyChanged("Cash_CessInterest");
                }
            }

            private double? _cashCessPenality;
            public double? Cash_CessPenality
            {
                get { return _cashCessPenality; }
                set
                {
                    if (Nullable.Equals(_cashCessPenality, value))
                    {
                        return;
                    }

                    _cashCessPenality = value;
                    OnPropertyChanged("Cash_CessPenality");
                }
            }

            private double? _cashCessFee;
            public double? Cash_CessFee
            {
                get { return _cashCessFee; }
                set
                {
                    if (Nullable.Equals(_cashCessFee, value))
                    {
                        return;
                    }

                    _cashCessFee = value;
                    OnPropertyChanged("Cash_CessFee");
                }
            }

            /// <summary>
            /// Final cess component. As with every property here, no total is recalculated and only
            /// "Cash_CessOther" is notified.
            /// </summary>
            private double? _cashCessOther;
            public double? Cash_CessOther
            {
                get { return _cashCessOther; }
                set
                {
                    if (Nullable.Equals(_cashCessOther, value))
                    {
                        return;
                    }

                    _cashCessOther = value;
                    OnPropertyChanged("Cash_CessOther");
                }
            }
        }

        #endregion [ INNER CLASS ] - END
    }
}
