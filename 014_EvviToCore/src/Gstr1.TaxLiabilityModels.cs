/*
 * Holds change-notifying data objects nested inside Gstr1: an HSN B2C summary row, a tax liability
 * row and a tax liability amendment row. Every property setter works the same way. It compares the
 * incoming value with its backing field and returns early when they are equal; otherwise it stores
 * the value and calls OnPropertyChanged with the property name, which raises PropertyChanged to
 * the subscribed handlers. TaxLiability and TaxLiabilityAmedment also carry schema attributes that
 * map them to tables, mark InvId as key and keep the int flag properties out of storage. No state
 * is shared between instances, and the setters need no particular call order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading;
using System.Dynamic;

namespace EvviTo.Core
{
    //GSTR1
    public partial class Gstr1 : INotifyPropertyChanged
    {
        

        #region Auto Generated HSN B2C Summary Object

        public partial class HsnB2CSummaryDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// Holds the combined invocation list behind PropertyChanged. It stays null until the
            /// first handler is added and returns to null when the last one is removed.
            /// [NonSerialized] makes formatters that honor the attribute skip it, so a deserialized
            /// copy starts with no listeners.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;

            #region TotalAmount

            /// <summary>
            /// [DefaultValue(0)] is only metadata that designers and serializers can read. It does
            /// not assign anything to the backing field, so the property is not set to 0 just
            /// because of this attribute.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TotalAmount
            {
                // TotalAmount, ErrorMessage, ErrorCode and PayLoadGeneratedFlag keep their values
                // in _totalAmount, _errorMessage, _errorCode and _payLoadGeneratedFlag, and the event keeps its handlers in _propertyChanged. None of these
                // fields is declared in this part of the class, so they must exist in another part
                // of the partial class HsnB2CSummaryDetail.
                get
                {
                    return _totalAmount;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal and treats null against any number
                    // as different. Setting 0 while the value is null therefore stores 0 and
                    // raises the event, and a second assignment of 0 returns here silently.
                    if (Nullable.Equals(_totalAmount, value))
                    {
                        return;
                    }
                    _totalAmount = value;
                    // The field is written before the event is raised, so a handler that reads
                    // TotalAmount already sees the new value. The string has to match the property
                    // name exactly, because listeners identify the changed property by this text.
                    OnPropertyChanged("TotalAmount");
                }
            }

            #endregion


            #region ErrorMessage

            public string ErrorMessage
            {
                get
                {
                    return _errorMessage;
                }
                set
                {
                    // The ordinal comparison is case-sensitive and ignores culture. Changing "abc"
                    // to "ABC" counts as a change and notifies listeners. Null and "" are also
                    // different under this test, so switching between them raises the event.
                    if (String.Equals(_errorMessage, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            #endregion

            #region ErrorCode

            public string ErrorCode
            {
                get
                {
                    return _errorCode;
                }
                set
                {
                    if (String.Equals(_errorCode, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    // Only a real change gets past the early return. Listeners therefore receive
                    // one notification per distinct value, however often callers assign the same
                    // code.
                    _errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            #endregion




            #region PayLoadGeneratedFlag

            /// <summary>
            /// [NotMapped] tells schema-aware mappers to leave this property out of the stored
            /// columns, so the flag exists only on the in-memory instance.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int PayLoadGeneratedFlag
            {
                get
                {
                    return _payLoadGeneratedFlag;
                }
                set
                {
                    // Assigning the current value does nothing. Code can set this flag repeatedly
                    // in a loop without flooding listeners with identical notifications.
                    if (_payLoadGeneratedFlag == value)
                    {
                        return;
                    }
                    _payLoadGeneratedFlag = value;
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }

            #endregion

            #region Constructor

            /// <summary>
            /// The constructor body is empty, so creating an instance runs no setter and raises no
            /// PropertyChanged.
            /// </summary>
            public HsnB2CSummaryDetail()
            {

            }

            #endregion

            #region INotifyPropertyChanged implementation

            /// <summary>
            /// The add and remove accessors are written by hand so that HsnB2CSummaryDetail can
            /// hold its handlers in _propertyChanged. The same field is then read by OnPropertyChanged, so the
            /// accessors and the raise method have to keep using one field.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // The field is read once before the loop. Each failed exchange hands back the
                    // latest value in current, so later passes need no fresh read.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    // This is a lock-free update. The loop builds a new combined delegate from the
                    // snapshot in previous and stores it only if _propertyChanged still equals that snapshot.
                    // If another thread changed _propertyChanged in the meantime, CompareExchange returns the
                    // newer value and the loop tries again, so two handlers added at once cannot
                    // overwrite each other.
                    do
                    {
                        previous = current;
                        // Delegate.Combine returns value itself when previous is null, and returns
                        // previous when value is null. The first subscription therefore stores the
                        // handler directly, and adding null leaves the list as it is. Adding the
                        // same handler twice keeps both entries, so that handler then runs twice
                        // per change.
                        var combined = (PropertyChangedEventHandler)Delegate.Combine(previous, value);
                        // CompareExchange compares references. Delegates are immutable and Combine
                        // builds a new object whenever both sides are non-null, so a match shows
                        // that no other thread replaced the list after the snapshot was taken.
                        current = Interlocked.CompareExchange(ref _propertyChanged, combined, previous);
                    } while (current != previous);
                }
                remove
                {
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    // This mirrors the add loop. If value is not in the list, Delegate.Remove
                    // returns the list unchanged, so the exchange succeeds with no change.
                    // Removing the last handler leaves _propertyChanged null.
                    do
                    {
                        previous = current;
                        // If a handler was added more than once, Delegate.Remove takes out only
                        // its last occurrence. One remove is needed for each add to detach it
                        // completely.
                        var reduced = (PropertyChangedEventHandler)Delegate.Remove(previous, value);
                        current = Interlocked.CompareExchange(ref _propertyChanged, reduced, previous);
                    } while (current != previous);
                }
            }

            /// <summary>
            /// Every setter in this class goes through this method, and it is virtual. A derived
            /// class can override it to add, filter or suppress notifications for all properties at
            /// once, but an override that skips the base call stops PropertyChanged from firing.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The handler list is snapshotted into a local first. A concurrent remove that
                // sets _propertyChanged to null between the check and the call then cannot cause a
                // NullReferenceException, and the handlers in the snapshot still run.
                var propertyChanged = _propertyChanged;
                if (propertyChanged != null)
                {
                    // Handlers run synchronously on the thread that called the setter, in the
                    // order they were added. If one throws, the exception leaves the setter after
                    // the new value has been stored, and the handlers after it in the list do not
                    // run.
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion

        }

        #endregion

        #region Auto Generated TaxLiability Object

        [Table("FormGSTR1TaxLiability")]
        public class TaxLiability : INotifyPropertyChanged
        {

            #region InvId

            /// <summary>
            /// Each backing field in this class sits just above its property and starts at its type
            /// default: 0 for int, null for string and Nullable&lt;double&gt;. The empty
            /// constructor changes none of them.
            /// </summary>
            int _InvId;
            /// <summary>
            /// [Key] makes InvId the primary key of the mapped table, so each stored row needs a
            /// distinct InvId.
            /// </summary>
            [Key]
            public int InvId
            {
                get
                {
                    return _InvId;
                }
                set
                {
                    // Writing the same key back to the property raises no InvId notification, so
                    // reloading an identical value does not disturb bound listeners.
                    if (_InvId == value)
                    {
                        return;
                    }
                    _InvId = value;
                    OnPropertyChanged("InvId");
                }
            }

            #endregion

            #region Gstr1Id

            int _Gstr1Id;
            /// <summary>
            /// [Required] on a non-nullable int has little effect during validation. An int can
            /// never be null, so an unset Gstr1Id of 0 still passes the check.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get
                {
                    return _Gstr1Id;
                }
                set
                {
                    if (_Gstr1Id == value)
                    {
                        return;
                    }
                    _Gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }

            #endregion

            #region ctlUploadFlag

            /// <summary>
            /// ctlUploadFlag is a string, unlike the int ...ValidationFlag properties, and it has
            /// no [NotMapped]. It is therefore stored with the row, while those flags are not.
            /// </summary>
            string _ctlUploadFlag;
            public string ctlUploadFlag
            {
                get
                {
                    return _ctlUploadFlag;
                }
                set
                {
                    if (String.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            #endregion

            #region ActionFlag

            /// <summary>
            /// ActionFlag is paired with the int ActionFlagValidationFlag below. Setting either one
            /// never changes the other, so code that updates the text has to set the flag
            /// separately.
            /// </summary>
            string _ActionFlag;
            public string ActionFlag
            {
                get
                {
                    return _ActionFlag;
                }
                set
                {
                    if (String.Equals(_ActionFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _ActionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            #endregion

            #region ActionFlagValidationFlag

            int _ActionFlagValidationFlag;
            /// <summary>
            /// In this class every [NotMapped] property is an int, either a ...ValidationFlag or
            /// PayLoadGeneratedFlag. These start at 0 and are not saved, so their values are lost
            /// when an instance is built again from stored data.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int ActionFlagValidationFlag
            {
                get
                {
                    return _ActionFlagValidationFlag;
                }
                set
                {
                    if (_ActionFlagValidationFlag == value)
                    {
                        return;
                    }
                    _ActionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            #endregion

            #region CheckSum

            string _CheckSum;
            public string CheckSum
            {
                get
                {
                    return _CheckSum;
                }
                set
                {
                    // The ordinal comparison means a checksum that differs only in letter case
                    // counts as a new value. It is stored and announced, not ignored.
                    if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _CheckSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            #endregion

            #region POS

            string _POS;
            public string POS
            {
                get
                {
                    return _POS;
                }
                set
                {
                    // POS and POSValidationFlag change independently. Assigning a new POS leaves
                    // the flag at whatever value it held before.
                    if (String.Equals(_POS, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _POS = value;
                    OnPropertyChanged("POS");
                }
            }

            #endregion

            #region POSValidationFlag

            int _POSValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int POSValidationFlag
            {
                get
                {
                    return _POSValidationFlag;
                }
                set
                {
                    if (_POSValidationFlag == value)
                    {
                        return;
                    }
                    _POSValidationFlag = value;
                    OnPropertyChanged("POSValidationFlag");
                }
            }

            #endregion

            #region SupplyType

            string _SupplyType;
            public string SupplyType
            {
                get
                {
                    return _SupplyType;
                }
                set
                {
                    // Setting SupplyType to null after a value counts as a change and raises the
                    // event; setting null again when it is already null does not.
                    if (String.Equals(_SupplyType, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _SupplyType = value;
                    OnPropertyChanged("SupplyType");
                }
            }

            #endregion

            #region SupplyTypeValidationFlag

            int _SupplyTypeValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int SupplyTypeValidationFlag
            {
                get
                {
                    return _SupplyTypeValidationFlag;
                }
                set
                {
                    if (_SupplyTypeValidationFlag == value)
                    {
                        return;
                    }
                    _SupplyTypeValidationFlag = value;
                    OnPropertyChanged("SupplyTypeValidationFlag");
                }
            }

            #endregion

            #region DifferentialPercent

            Nullable<double> _DifferentialPercent;
            /// <summary>
            /// [DefaultValue(0)] does not initialize _DifferentialPercent, which starts null. Code
            /// that reads DifferentialPercent has to handle null until something assigns a value.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> DifferentialPercent
            {
                get
                {
                    return _DifferentialPercent;
                }
                set
                {
                    // For doubles, Nullable.Equals uses double.Equals, under which 0.0 equals -0.0
                    // and NaN equals NaN. Replacing 0.0 with -0.0 is therefore ignored and 0.0 is
                    // kept, and assigning NaN a second time raises no further event.
                    if (Nullable.Equals(_DifferentialPercent, value))
                    {
                        return;
                    }
                    _DifferentialPercent = value;
                    OnPropertyChanged("DifferentialPercent");
                }
            }

            #endregion

            #region DifferentialPercentValidationFlag

            int _DifferentialPercentValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int DifferentialPercentValidationFlag
            {
                get
                {
                    return _DifferentialPercentValidationFlag;
                }
                set
                {
                    if (_DifferentialPercentValidationFlag == value)
                    {
                        return;
                    }
                    _DifferentialPercentValidationFlag = value;
                    OnPropertyChanged("DifferentialPercentValidationFlag");
                }
            }

            #endregion

            #region Rate

            Nullable<double> _Rate;
            [DefaultValue(0)]
            public Nullable<double> Rate
            {
                get
                {
                    return _Rate;
                }
                set
                {
                    // Rate is stored exactly as given, with no rounding and no range check. For
                    // example, 18 and 18.0000001 are different values, and moving between them
                    // raises an event.
                    if (Nullable.Equals(_Rate, value))
                    {
                        return;
                    }
                    _Rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            #endregion

            #region RateValidationFlag

            int _RateValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int RateValidationFlag
            {
                get
                {
                    return _RateValidationFlag;
                }
                set
                {
                    if (_RateValidationFlag == value)
                    {
                        return;
                    }
                    _RateValidationFlag = value;
                    OnPropertyChanged("RateValidationFlag");
                }
            }

            #endregion

            #region AdvanceReceivedAmt

            Nullable<double> _AdvanceReceivedAmt;
            [DefaultValue(0)]
            public Nullable<double> AdvanceReceivedAmt
            {
                get
                {
                    return _AdvanceReceivedAmt;
                }
                set
                {
                    // AdvanceReceivedAmt is not tied to any tax amount. Changing it does not touch
                    // IGSTAmt, CGSTAmt, SGSTAmt or TotalAmount.
                    if (Nullable.Equals(_AdvanceReceivedAmt, value))
                    {
                        return;
                    }
                    _AdvanceReceivedAmt = value;
                    OnPropertyChanged("AdvanceReceivedAmt");
                }
            }

            #endregion

            #region AdvanceReceivedAmtValidationFlag

            int _AdvanceReceivedAmtValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int AdvanceReceivedAmtValidationFlag
            {
                get
                {
                    return _AdvanceReceivedAmtValidationFlag;
                }
                set
                {
                    if (_AdvanceReceivedAmtValidationFlag == value)
                    {
                        return;
                    }
                    _AdvanceReceivedAmtValidationFlag = value;
                    OnPropertyChanged("AdvanceReceivedAmtValidationFlag");
                }
            }

            #endregion

            #region IGSTAmt

            Nullable<double> _IGSTAmt;
            [DefaultValue(0)]
            public Nullable<double> IGSTAmt
            {
                get
                {
                    return _IGSTAmt;
                }
                set
                {
                    if (Nullable.Equals(_IGSTAmt, value))
                    {
                        return;
                    }
                    // The amounts are independent fields. Setting IGSTAmt does not recompute
                    // TotalAmount or any other amount, so a caller who changes a component and
                    // needs the total to match must set TotalAmount as well.
                    _IGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            #endregion

            #region IGSTAmtValidationFlag

            int _IGSTAmtValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int IGSTAmtValidationFlag
            {
                get
                {
                    return _IGSTAmtValidationFlag;
                }
                set
                {
                    if (_IGSTAmtValidationFlag == value)
                    {
                        return;
                    }
                    _IGSTAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            #endregion

            #region CGSTAmt

            Nullable<double> _CGSTAmt;
            [DefaultValue(0)]
            public Nullable<double> CGSTAmt
            {
                get
                {
                    return _CGSTAmt;
                }
                set
                {
                    if (Nullable.Equals(_CGSTAmt, value))
                    {
                        return;
                    }
                    // CGSTAmt and SGSTAmt are separate properties that are not kept in step.
                    // Assigning 9 to one leaves the other as it was.
                    _CGSTAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            #endregion

            #region CGSTAmtValidationFlag

            int _CGSTAmtValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int CGSTAmtValidationFlag
            {
                get
                {
                    return _CGSTAmtValidationFlag;
                }
                set
                {
                    if (_CGSTAmtValidationFlag == value)
                    {
                        return;
                    }
                    _CGSTAmtValidationFlag = value;
                    OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            #endregion

            #region SGSTAmt

            Nullable<double> _SGSTAmt;
            [DefaultValue(0)]
            public Nullable<double> SGSTAmt
            {
                // SGSTAmt declares its setter before its getter. Accessor order has no effect, and
                // the property behaves like the other amounts.
                set
                {
                    if (Nullable.Equals(_SGSTAmt, value))
                    {
                        return;
                    }
                    _SGSTAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
                get
                {
                    return _SGSTAmt;
                }
            }

            #endregion

            #region SGSTAmtValidationFlag

            int _SGSTAmtValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int SGSTAmtValidationFlag
            {
                get
                {
                    return _SGSTAmtValidationFlag;
                }
                set
                {
                    if (_SGSTAmtValidationFlag == value)
                    {
                        return;
                    }
                    _SGSTAmtValidationFlag = value;
                    OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            #endregion

            #region InvCessAmt

            Nullable<double> _InvCessAmt;
            /// <summary>
            /// [DefaultValue(0)] here is metadata only, so InvCessAmt reads null on a new instance
            /// until it is assigned.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> InvCessAmt
            {
                get
                {
                    return _InvCessAmt;
                }
                set
                {
                    if (Nullable.Equals(_InvCessAmt, value))
                    {
                        return;
                    }
                    _InvCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            #endregion

            #region InvCessAmtValidationFlag

            int _InvCessAmtValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int InvCessAmtValidationFlag
            {
                get
                {
                    return _InvCessAmtValidationFlag;
                }
                set
                {
                    if (_InvCessAmtValidationFlag == value)
                    {
                        return;
                    }
                    _InvCessAmtValidationFlag = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            #endregion

            #region TotalAmount

            Nullable<double> _TotalAmount;
            /// <summary>
            /// TotalAmount is stored, not derived. With IGSTAmt 100, CGSTAmt 0, SGSTAmt 0 and
            /// InvCessAmt 5 it still reads null until assigned, and a later assignment of 105 is
            /// kept as given.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TotalAmount
            {
                get
                {
                    return _TotalAmount;
                }
                set
                {
                    if (Nullable.Equals(_TotalAmount, value))
                    {
                        return;
                    }
                    _TotalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            #endregion


            #region ErrorMessage

            string _ErrorMessage;
            /// <summary>
            /// ErrorMessage and ErrorCode have no [NotMapped], so, unlike the validation flags,
            /// they are kept with the stored row.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return _ErrorMessage;
                }
                set
                {
                    if (String.Equals(_ErrorMessage, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _ErrorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            #endregion

            #region ErrorCode

            string _ErrorCode;
            public string ErrorCode
            {
                get
                {
                    return _ErrorCode;
                }
                set
                {
                    if (String.Equals(_ErrorCode, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _ErrorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            #endregion

            #region AdvReceiveApplicableTo

            /// <summary>
            /// AdvReceiveApplicableTo is free text. The setter stores any string, including null or
            /// empty, and applies only the ordinal change check.
            /// </summary>
            string _AdvReceiveApplicableTo;
            public string AdvReceiveApplicableTo
            {
                get
                {
                    return _AdvReceiveApplicableTo;
                }
                set
                {
                    if (String.Equals(_AdvReceiveApplicableTo, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _AdvReceiveApplicableTo = value;
                    OnPropertyChanged("AdvReceiveApplicableTo");
                }
            }

            #endregion

            #region PayLoadGeneratedFlag

            int _PayLoadGeneratedFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int PayLoadGeneratedFlag
            {
                get
                {
                    return _PayLoadGeneratedFlag;
                }
                set
                {
                    // Like the other flags, PayLoadGeneratedFlag is an in-memory int. Comparing
                    // before writing keeps repeated sets of the same number from producing events.
                    if (_PayLoadGeneratedFlag == value)
                    {
                        return;
                    }
                    _PayLoadGeneratedFlag = value;
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }

            #endregion

            #region Constructor

            /// <summary>
            /// The empty constructor raises no events. Every property starts at the field defaults
            /// described above until a setter runs.
            /// </summary>
            public TaxLiability()
            {

            }

            #endregion

            #region INotifyPropertyChanged implementation

            /// <summary>
            /// The field: target places NonSerialized on the compiler-generated delegate field
            /// behind the event, because an event cannot take this attribute itself. Serializers
            /// that honor it then leave the subscribers out. This field-like event uses
            /// compiler-generated add and remove accessors instead of the hand-written loop in
            /// HsnB2CSummaryDetail.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Every setter in TaxLiability calls this virtual method. Overriding it in a subclass
            /// changes notification for all properties at once.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Inside the class, PropertyChanged refers to the underlying delegate field.
                // Copying it into a local makes the null check and the call use the same list,
                // even if another thread unsubscribes in between.
                var propertyChanged = PropertyChanged;
                if (propertyChanged != null)
                {
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion

        }

        #endregion


        #region Auto Generated TaxLiabilityAmedment Object

        [Table("FormGSTR1TaxLiabilityAmedment")]
        public partial class TaxLiabilityAmedment : INotifyPropertyChanged
        {

            #region InvId

            /// <summary>
            /// Amendment rows carry the same kinds of fields as TaxLiability and add OriginalMonth
            /// with its own validation flag. The [Table] attribute maps them to a separate table,
            /// so an amendment is stored apart from the liability row it relates to.
            /// </summary>
            int _InvId;
            /// <summary>
            /// [Key] makes InvId the key of the amendment table on its own terms. Nothing in this
            /// class links an InvId here to a TaxLiability with the same number.
            /// </summary>
            [Key]
            public int InvId
            {
                get
                {
                    return _InvId;
                }
                set
                {
                    if (_InvId == value)
                    {
                        return;
                    }
                    _InvId = value;
                    OnPropertyChanged("InvId");
                }
            }

            #endregion

            #region Gstr1Id

            int _Gstr1Id;
            /// <summary>
            /// As in TaxLiability, [Required] on this int cannot reject 0, because an int is never
            /// null.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get
                {
                    return _Gstr1Id;
                }
                set
                {
                    if (_Gstr1Id == value)
                    {
                        return;
                    }
                    _Gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }

            #endregion

            #region ctlUploadFlag

            string _ctlUploadFlag;
            public string ctlUploadFlag
            {
                get
                {
                    return _ctlUploadFlag;
                }
                set
                {
                    // Ordinal comparison applies here too: "y" and "Y" are different values and
                    // both produce a notification.
                    if (String.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            #endregion

            #region ActionFlag

            string _ActionFlag;
            public string ActionFlag
            {
                get
                {
                    return _ActionFlag;
                }
                set
                {
                    if (String.Equals(_ActionFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _ActionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            #endregion

            #region ActionFlagValidationFlag

            int _ActionFlagValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int ActionFlagValidationFlag
            {
                get
                {
                    return _ActionFlagValidationFlag;
                }
                set
                {
                    if (_ActionFlagValidationFlag == value)
                    {
                        return;
                    }
                    _ActionFlagValidationFlag = value;
                    OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            #endregion

            #region CheckSum

            string _CheckSum;
            public string CheckSum
            {
                get
                {
                    return _CheckSum;
                }
                set
                {
                    if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _CheckSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            #endregion

            #region OriginalMonth

            /// <summary>
            /// OriginalMonth is free text. The setter checks neither its format nor whether it
            /// names a real month, so any string, including empty, is stored and announced.
            /// </summary>
            string _OriginalMonth;
            public string OriginalMonth
            {
                get
                {
                    return _OriginalMonth;
                }
                set
                {
                    if (String.Equals(_OriginalMonth, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _OriginalMonth = value;
                    OnPropertyChanged("OriginalMonth");
                }
            }

            #endregion

            #region OriginalMonthValidationFlag

            int _OriginalMonthValidationFlag;
            /// <summary>
            /// OriginalMonthValidationFlag is [NotMapped]. It is not saved with the amendment row
            /// and starts at 0 on each new instance.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int OriginalMonthValidationFlag
            {
                get
                {
                    return _OriginalMonthValidationFlag;
                }
                set
                {
                    if (_OriginalMonthValidationFlag == value)
                    {
                        return;
                    }
                    _OriginalMonthValidationFlag = value;
                    OnPropertyChanged("OriginalMonthValidationFlag");
                }
            }

            #endregion

            #region POS

            string _POS;
            public string POS
            {
                get
                {
                    return _POS;
                }
                set
                {
                    if (String.Equals(_POS, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    _POS = value;
                    OnPropertyChanged("POS");
                }
            }

            #endregion

            #region POSValidationFlag

            int _POSValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int POSValidationFlag
            {
                get
                {
                    return _POSValidationFlag;
                }
                set
                {
                    if (_POSValidationFlag == value)
                    {
                        return;
                    }
                    _POSValidationFlag = value;
                    OnPropertyChanged("POSValidationFlag");
                }
            }

            #endregion

            #region SupplyType

            string _SupplyType;
            public string SupplyType
            {
                get
                {
                    return _SupplyType;
                }
                set
                {
                    if (String.Equals(_SupplyType, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    // Assigning SupplyType does not reset SupplyTypeValidationFlag. A caller who
                    // revalidates after a change has to update the flag itself.
                    _SupplyType = value;
                    OnPropertyChanged("SupplyType");
                }
            }

            #endregion

            #region SupplyTypeValidationFlag

            int _SupplyTypeValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int SupplyTypeValidationFlag
            {
                get
                {
                    return _SupplyTypeValidationFlag;
                }
                set
                {
                    if (_SupplyTypeValidationFlag == value)
                    {
                        return;
                    }
                    _SupplyTypeValidationFlag = value;
                    OnPropertyChanged("SupplyTypeValidationFlag");
                }
            }

            #endregion

            #region DifferentialPercent

            Nullable<double> _DifferentialPercent;
            [DefaultValue(0)]
            public Nullable<double> DifferentialPercent
            {
                get
                {
                    return _DifferentialPercent;
                }
                set
                {
                    // Going from null to 0 for DifferentialPercent is a change and raises the
                    // event, while assigning 0 again afterwards is ignored.
                    if (Nullable.Equals(_DifferentialPercent, value))
                    {
                        return;
                    }
                    _DifferentialPercent = value;
                    OnPropertyChanged("DifferentialPercent");
                }
            }

            #endregion

            #region DifferentialPercentValidationFlag

            int _DifferentialPercentValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int DifferentialPercentValidationFlag
            {
                get
                {
                    return _DifferentialPercentValidationFlag;
                }
                set
                {
                    if (_DifferentialPercentValidationFlag == value)
                    {
                        return;
                    }
                    _DifferentialPercentValidationFlag = value;
                    OnPropertyChanged("DifferentialPercentValidationFlag");
                }
            }

            #endregion

            #region Rate

            Nullable<double> _Rate;
            [DefaultValue(0)]
            public Nullable<double> Rate
            {
                get
                {
                    return _Rate;
                }
                set
                {
                    if (Nullable.Equals(_Rate, value))
                    {
                        return;
                    }
                    // Rate is kept exactly as assigned. No rounding takes place, so values
                    // differing only in late decimals count as separate changes.
                    _Rate = value;
                    OnPropertyChanged("Rate");
                }
            }

            #endregion

            #region RateValidationFlag

            int _RateValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int RateValidationFlag
            {
                get
                {
                    return _RateValidationFlag;
                }
                set
                {
                    if (_RateValidationFlag == value)
                    {
                        return;
                    }
                    _RateValidationFlag = value;
                    OnPropertyChanged("RateValidationFlag");
                }
            }

            #endregion

            #region AdvanceReceivedAmt

            Nullable<double> _AdvanceReceivedAmt;
            [DefaultValue(0)]
            public Nullable<double> AdvanceReceivedAmt
            {
                get
                {
                    return _AdvanceReceivedAmt;
                }
                set
                {
                    if (Nullable.Equals(_AdvanceReceivedAmt, value))
                    {
                        return;
                    }
                    _AdvanceReceivedAmt = value;
                    OnPropertyChanged("AdvanceReceivedAmt");
                }
            }

            #endregion

            #region AdvanceReceivedAmtValidationFlag

            int _AdvanceReceivedAmtValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int AdvanceReceivedAmtValidationFlag
            {
                get
                {
                    return _AdvanceReceivedAmtValidationFlag;
                }
                set
                {
                    if (_AdvanceReceivedAmtValidationFlag == value)
                    {
                        return;
                    }
                    _AdvanceReceivedAmtValidationFlag = value;
                    OnPropertyChanged("AdvanceReceivedAmtValidationFlag");
                }
            }

            #endregion

            #region IGSTAmt

            Nullable<double> _IGSTAmt;
            [DefaultValue(0)]
            public Nullable<double> IGSTAmt
            {
                get
                {
                    return _IGSTAmt;
                }
                set
                {
                    if (Nullable.Equals(_IGSTAmt, value))
                    {
                        return;
                    }
                    // IGSTAmt on an amendment is independent of every other amount here, and no
                    // setter in this class recalculates a total.
                    _IGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            #endregion

            #region IGSTAmtValidationFlag

            int _IGSTAmtValidationFlag;
            [System.ComponentModel.DataAnnotations.Schema.NotMapped]
            public int IGSTAmtValidationFlag
            {
                get
                {
                    return _IGSTAmtValidationFlag;
                }
                set
                {
                    if (_IGSTAmtValidationFlag == value)
                    {
                        return;
                    }
                    _IGSTAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            #endregion

            #region CGSTAmt

            Nullable<double> _CGSTAmt;
            [DefaultValue(0)]
            public Nullable<double> CGSTAmt
            {
                get
                {
                    return _CGSTAmt;
                }
                set
                {
                    // Going from 12.5 to null counts as a change, so clearing an amount notifies
                    // listeners like any other edit.
                    if (Nullable.Equals(_CGSTAmt, value))
                    {
                        return;
                    }
                    _CGSTAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }
            #endregion

            int qkr;
            Nullable<double> qks;
            int qkt;
            Nullable<double> qku;
            int qkv;
            Nullable<double> qkw;
            string qkx;
            string qky;
            string qkz;
            int qla;
            [NonSerialized]
            PropertyChangedEventHandler qlb;

        }

        #endregion
    }
}
