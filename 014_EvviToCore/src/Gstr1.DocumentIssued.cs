/*
 * Defines bindable record types nested in Gstr1: TaxPaidAmedment, DocumentIssued mapped to
 * FormGSTR1DocIssued, and DBSupEcoSec9Of5Detail mapped to FormGSTR1SupEcoSec9Of5Detail. Every
 * property follows one pattern. The getter returns a private field. The setter compares the new
 * value with the stored one and, only when they differ, writes the field and then calls
 * OnPropertyChanged with the property's name, which runs PropertyChanged subscribers
 * synchronously. Persisted values sit beside NotMapped int validation flags, byte mismatch flags
 * and a PayLoadGeneratedFlag, which live only in memory. No property reads or updates another, so
 * the code that assigns them must keep flags, totals and counts consistent.
 */
namespace EvviTo.Core
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class Gstr1 : INotifyPropertyChanged
    {

        public partial class TaxPaidAmedment : INotifyPropertyChanged
        {
            #region Properties

            /// <summary>
            /// NotMapped keeps this flag out of the database. A record loaded through Entity
            /// Framework starts with 0 and must be re-validated to set it again.
            /// </summary>
            [NotMapped]
            public int RateValidationFlag
            {
                // The getter has no side effects, so a PropertyChanged handler can read the flag
                // without setting off further notifications.
                get
                {
                    return this._rateValidationFlag;
                }
                set
                {
                    // The equality guard prevents redundant notifications. It also stops a two-way
                    // bound control from looping when it writes back the value it just received.
                    if (this._rateValidationFlag != value)
                    {
                        // The field is written before the notification, so a handler that reads
                        // RateValidationFlag back sees the new value. For example, a move from 0
                        // to 2 stores 2 and then raises one event named RateValidationFlag.
                        this._rateValidationFlag = value;
                        // The name is a literal string and must match the property name exactly. A
                        // subscriber that filters on a different spelling would never see this
                        // change.
                        this.OnPropertyChanged("RateValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DefaultValue is metadata only; it does not initialise the backing field. A new
            /// record holds null here until a value is assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? AdvanceAdjustedAmount
            {
                get
                {
                    return this._advanceAdjustedAmount;
                }
                set
                {
                    // Nullable.Equals treats null and 0 as different. Changing from null to 0, or
                    // from 0 to null, therefore raises a notification, while 0 to 0 does not.
                    if (!System.Nullable.Equals(this._advanceAdjustedAmount, value))
                    {
                        // The amount is stored before the notification here as well. When 150.5
                        // replaces null, a handler that refreshes on the event reads 150.5.
                        this._advanceAdjustedAmount = value;
                        this.OnPropertyChanged("AdvanceAdjustedAmount");
                    }
                }
            }
            /// <summary>
            /// Memory-only companion to AdvanceAdjustedAmount. As an int it starts at 0, so a new
            /// or reloaded record reports 0 until an explicit assignment changes it.
            /// </summary>
            [NotMapped]
            public int AdvanceAdjustedAmountValidationFlag
            {
                get
                {
                    return this._advanceAdjustedAmountValidationFlag;
                }
                set
                {
                    // Plain int comparison: assigning 1 twice raises one notification, and the
                    // second assignment returns without touching the field.
                    if (this._advanceAdjustedAmountValidationFlag != value)
                    {
                        this._advanceAdjustedAmountValidationFlag = value;
                        this.OnPropertyChanged("AdvanceAdjustedAmountValidationFlag");
                    }
                }
            }

            /// <summary>
            /// Nullable.Equals compares present values with double equality. Storing 0.1 + 0.2 and
            /// then assigning 0.3 counts as a change and notifies, while NaN assigned over NaN
            /// counts as equal and stays silent.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get
                {
                    return this._iGSTAmt;
                }
                set
                {
                    // Null over null is equal, so clearing an amount that is already empty does
                    // nothing.
                    if (!System.Nullable.Equals(this._iGSTAmt, value))
                    {
                        this._iGSTAmt = value;
                        this.OnPropertyChanged("IGSTAmt");
                    }
                }
            }
            /// <summary>
            /// Validation state for IGSTAmt only. Writing IGSTAmt never resets this flag, so a
            /// caller that edits the amount must reset or recompute the flag itself if it should
            /// follow the new value.
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get
                {
                    return this._iGSTAmtValidationFlag;
                }
                set
                {
                    if (this._iGSTAmtValidationFlag != value)
                    {
                        this._iGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// CGSTAmt follows the IGSTAmt pattern: it starts null, and no setter here adds it into
            /// TotalAmount.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get
                {
                    return this._cGSTAmt;
                }
                set
                {
                    if (!System.Nullable.Equals(this._cGSTAmt, value))
                    {
                        this._cGSTAmt = value;
                        this.OnPropertyChanged("CGSTAmt");
                    }
                }
            }

            /// <summary>
            /// In-memory flag for CGSTAmt. It starts at 0, and because it is not mapped, every
            /// reload brings it back to 0.
            /// </summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get
                {
                    return this._cGSTAmtValidationFlag;
                }
                set
                {
                    if (this._cGSTAmtValidationFlag != value)
                    {
                        this._cGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// SGSTAmt is stored independently of CGSTAmt; neither setter compares or balances the
            /// two.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get
                {
                    return this._sGSTAmt;
                }
                set
                {
                    if (!System.Nullable.Equals(this._sGSTAmt, value))
                    {
                        this._sGSTAmt = value;
                        this.OnPropertyChanged("SGSTAmt");
                    }
                }
            }
            /// <summary>
            /// Companion flag for SGSTAmt, with the same int equality guard as the other validation
            /// flags.
            /// </summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get
                {
                    return this._sGSTAmtValidationFlag;
                }
                set
                {
                    if (this._sGSTAmtValidationFlag != value)
                    {
                        this._sGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// A record can hold a cess of null, which differs from an explicit 0 both in whether a
            /// notification is raised and in what is persisted.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get
                {
                    return this._invCessAmt;
                }
                set
                {
                    if (!System.Nullable.Equals(this._invCessAmt, value))
                    {
                        this._invCessAmt = value;
                        this.OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            /// <summary>
            /// Not mapped, so the result of the cess check lasts only as long as this instance.
            /// </summary>
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get
                {
                    return this._invCessAmtValidationFlag;
                }
                set
                {
                    if (this._invCessAmtValidationFlag != value)
                    {
                        this._invCessAmtValidationFlag = value;
                        this.OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// None of the amount setters touch TotalAmount. After IGSTAmt changes from 100 to 120,
            /// the total still reads its old value until something assigns it.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get
                {
                    return this._totalAmount;
                }
                set
                {
                    if (!System.Nullable.Equals(this._totalAmount, value))
                    {
                        this._totalAmount = value;
                        this.OnPropertyChanged("TotalAmount");
                    }
                }
            }
            /// <summary>
            /// Carries the error text reported for this record. It is mapped, so it is persisted
            /// along with the amounts.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return this._errorMessage;
                }
                set
                {
                    // Ordinal comparison means a change of case alone counts as a change and
                    // raises a notification. A null and an empty string are also treated as
                    // different values.
                    if (String.Equals(this._errorMessage, value, System.StringComparison.Ordinal))
                    {
                        // Returning early keeps the stored reference and raises nothing, so
                        // writing the same message text again is silent.
                        return;
                    }

                    // Null is accepted here; the setter places no length or content rule on the
                    // text.
                    this._errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }
            /// <summary>
            /// ErrorCode is set independently of ErrorMessage; assigning one does not clear or
            /// change the other.
            /// </summary>
            public string ErrorCode
            {
                get
                {
                    return this._errorCode;
                }
                set
                {
                    if (String.Equals(this._errorCode, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this._errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }


            /// <summary>
            /// Stored as free text and compared ordinally. The setter applies no validation to the
            /// value.
            /// </summary>
            public string AdvAdjustApplicableTo
            {
                get
                {
                    return this._advAdjustApplicableTo;
                }
                set
                {
                    // Case matters: replacing a stored value with the same letters in a different
                    // case counts as a change and is notified.
                    if (String.Equals(this._advAdjustApplicableTo, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this._advAdjustApplicableTo = value;
                    this.OnPropertyChanged("AdvAdjustApplicableTo");
                }
            }

            #endregion


            /// <summary>
            /// Explicit accessors store subscribers in the same field that OnPropertyChanged reads.
            /// A handler added here is invoked with this record as sender.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Delegate combination appends the handler, so subscribing the same handler
                    // twice makes it run twice for every change.
                    this._propertyChanged += value;
                }
                remove
                {
                    // Delegate removal takes out one occurrence of the handler. Removing a handler
                    // that was never added leaves the list as it was.
                    this._propertyChanged -= value;
                }
            }

            /// <summary>
            /// Raises PropertyChanged for the named property. The handler is copied to a local
            /// first so that a subscriber removed between the null check and the call cannot cause
            /// a NullReferenceException. Virtual so a derived type can add work around the
            /// notification.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Take one snapshot of the delegate list, and use only that snapshot from here on.
                PropertyChangedEventHandler handler = this._propertyChanged;
                // With no subscribers the method does nothing, so a setter on an unbound record
                // costs only the comparison and the field write.
                if (handler != null)
                {
                    // Handlers run synchronously inside the setter. If one throws, the exception
                    // leaves the setter after the new value has already been stored.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// NotMapped, so this state lives only in memory and resets to 0 whenever the record is
            /// reloaded.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get
                {
                    // Reads qnk directly, with no conversion.
                    return this.qnk;
                }
                set
                {
                    // Int guard: setting the flag to its current value, such as 0 over 0 on a
                    // fresh record, raises no notification.
                    if (this.qnk != value)
                    {
                        this.qnk = value;
                        this.OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }
        }

        /// <summary>
        /// One row of the documents-issued summary, mapped to the FormGSTR1DocIssued table.
        /// Persisted fields raise change notifications; the validation flags are memory-only.
        /// </summary>
        [Table("FormGSTR1DocIssued")]
        public class DocumentIssued : INotifyPropertyChanged
        {
            #region Backing items

            /// <summary>
            /// Backs DocId and holds 0 on a new record.
            /// </summary>
            private int docId;
            /// <summary>
            /// Backing value for Gstr1Id; 0 on a new instance.
            /// </summary>
            private int _Gstr1Id;
            private string _ctlUploadFlag;
            private string _ActionFlag;
            /// <summary>
            /// Validation flags are ints that start at 0 and are never persisted, because each of
            /// their properties is NotMapped.
            /// </summary>
            private int _ActionFlagValidationFlag;
            private string _CheckSum;
            /// <summary>
            /// DocumentNo is a non-nullable int, so it reads 0 when unset. The serial number and
            /// the counts below are nullable and read null.
            /// </summary>
            private int _DocumentNo;
            private int _DocumentNoValidationFlag;
            private System.Nullable<int> _SerialNo;
            private int _SerialNoValidationFlag;
            /// <summary>
            /// The range bounds are strings, unlike SerialNo, so leading zeros and any non-digit
            /// text are kept unchanged.
            /// </summary>
            private string _FromSerailNo;
            private int _FromSerailNoValidationFlag;
            private string _ToSerialNo;
            private int _ToSerialNoValidationFlag;
            /// <summary>
            /// Nullable ints keep an absent count (null) apart from a reported count of 0.
            /// </summary>
            private System.Nullable<int> _TotalNo;
            private System.Nullable<int> _NetIssue;
            private System.Nullable<int> _Cancelled;
            private string _ErrorMessage;
            private string _ErrorCode;
            /// <summary>
            /// Backs the NotMapped PayLoadGeneratedFlag, so it is never read from or written to the
            /// table.
            /// </summary>
            private int _payLoadGeneratedFlag;

            /// <summary>
            /// The attribute targets the compiler-generated delegate field, so serializing a record
            /// does not try to serialize the UI objects listening to it.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            #endregion


            #region Properties

            /// <summary>
            /// Primary key for the table. Entity Framework assigns it on insert when the column is
            /// generated by the store.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key]
            public int DocId
            {
                get
                {
                    return this.docId;
                }
                set
                {
                    // Int guard: assigning the key it already holds raises nothing, while a new
                    // key notifies DocId as soon as it is set.
                    if (this.docId != value)
                    {
                        this.docId = value;
                        this.OnPropertyChanged("DocId");
                    }
                }
            }
            /// <summary>
            /// Required on a non-nullable int is always satisfied, because the default value is 0.
            /// A 0 here therefore passes annotation validation even when no parent return has been
            /// set.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            public int Gstr1Id
            {
                get
                {
                    return this._Gstr1Id;
                }
                set
                {
                    // Moving a row to another parent is a plain assignment; the setter does not
                    // check that the new Gstr1Id exists.
                    if (this._Gstr1Id != value)
                    {
                        this._Gstr1Id = value;
                        this.OnPropertyChanged("Gstr1Id");
                    }
                }
            }
            /// <summary>
            /// Mapped string compared ordinally. It is persisted with the row, unlike the
            /// validation flags.
            /// </summary>
            public string ctlUploadFlag
            {
                get
                {
                    return this._ctlUploadFlag;
                }
                set
                {
                    if (String.Equals(this._ctlUploadFlag, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this._ctlUploadFlag = value;
                    this.OnPropertyChanged("ctlUploadFlag");
                }
            }
            /// <summary>
            /// The setter accepts any string here, null included, and does not update
            /// ActionFlagValidationFlag.
            /// </summary>
            public string ActionFlag
            {
                get
                {
                    return this._ActionFlag;
                }
                set
                {
                    if (String.Equals(this._ActionFlag, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this._ActionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }
            /// <summary>
            /// Starts at 0 and changes only by explicit assignment.
            /// </summary>
            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get
                {
                    return this._ActionFlagValidationFlag;
                }
                set
                {
                    if (this._ActionFlagValidationFlag != value)
                    {
                        this._ActionFlagValidationFlag = value;
                        this.OnPropertyChanged("ActionFlagValidationFlag");
                    }
                }
            }
            /// <summary>
            /// The checksum is stored as given. No setter here computes or checks it, so editing
            /// other fields leaves it unchanged.
            /// </summary>
            public string CheckSum
            {
                get
                {
                    return this._CheckSum;
                }
                set
                {
                    if (String.Equals(this._CheckSum, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this._CheckSum = value;
                    this.OnPropertyChanged("CheckSum");
                }
            }
            /// <summary>
            /// Non-nullable, so this property never supplies null for the column; an unset number
            /// is stored as 0.
            /// </summary>
            public int DocumentNo
            {
                get
                {
                    return this._DocumentNo;
                }
                set
                {
                    if (this._DocumentNo != value)
                    {
                        this._DocumentNo = value;
                        this.OnPropertyChanged("DocumentNo");
                    }
                }
            }
            /// <summary>
            /// Paired with DocumentNo, but it is not updated when DocumentNo changes.
            /// </summary>
            [NotMapped]
            public int DocumentNoValidationFlag
            {
                get
                {
                    return this._DocumentNoValidationFlag;
                }
                set
                {
                    if (this._DocumentNoValidationFlag != value)
                    {
                        this._DocumentNoValidationFlag = value;
                        this.OnPropertyChanged("DocumentNoValidationFlag");
                    }
                }
            }

            /// <summary>
            /// Nullable, so an unset serial number stays null rather than 0, despite the
            /// DefaultValue attribute.
            /// </summary>
            [DefaultValue(0)]
            public int? SerialNo
            {
                get
                {
                    return this._SerialNo;
                }
                set
                {
                    // Null over null and 5 over 5 are equal and silent. Null to 0 notifies,
                    // because Nullable.Equals treats a missing value and a present 0 as different.
                    if (!System.Nullable.Equals(this._SerialNo, value))
                    {
                        this._SerialNo = value;
                        this.OnPropertyChanged("SerialNo");
                    }
                }
            }
            /// <summary>
            /// Memory-only flag for SerialNo; each loaded row starts with 0.
            /// </summary>
            [NotMapped]
            public int SerialNoValidationFlag
            {
                get
                {
                    return this._SerialNoValidationFlag;
                }
                set
                {
                    if (this._SerialNoValidationFlag != value)
                    {
                        this._SerialNoValidationFlag = value;
                        this.OnPropertyChanged("SerialNoValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Serial bounds are held as strings, so ordering compares text: "10" sorts before "9".
            /// Numeric range checks must parse the values first.
            /// </summary>
            public string FromSerailNo
            {
                get
                {
                    return this._FromSerailNo;
                }
                set
                {
                    // Ordinal equality means "001" replacing "1" counts as a change and notifies,
                    // even though both parse to the same number.
                    if (String.Equals(this._FromSerailNo, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this._FromSerailNo = value;
                    this.OnPropertyChanged("FromSerailNo");
                }
            }
            /// <summary>
            /// Validation result for FromSerailNo; it is not persisted.
            /// </summary>
            [NotMapped]
            public int FromSerailNoValidationFlag
            {
                get
                {
                    return this._FromSerailNoValidationFlag;
                }
                set
                {
                    if (this._FromSerailNoValidationFlag != value)
                    {
                        this._FromSerailNoValidationFlag = value;
                        this.OnPropertyChanged("FromSerailNoValidationFlag");
                    }
                }
            }
            /// <summary>
            /// Set independently of FromSerailNo; the setter does not check that the upper bound
            /// follows the lower one.
            /// </summary>
            public string ToSerialNo
            {
                get
                {
                    return this._ToSerialNo;
                }
                set
                {
                    if (String.Equals(this._ToSerialNo, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this._ToSerialNo = value;
                    this.OnPropertyChanged("ToSerialNo");
                }
            }
            /// <summary>
            /// Memory-only flag for ToSerialNo, with the same int guard.
            /// </summary>
            [NotMapped]
            public int ToSerialNoValidationFlag
            {
                get
                {
                    return this._ToSerialNoValidationFlag;
                }
                set
                {
                    if (this._ToSerialNoValidationFlag != value)
                    {
                        this._ToSerialNoValidationFlag = value;
                        this.OnPropertyChanged("ToSerialNoValidationFlag");
                    }
                }
            }

            /// <summary>
            /// TotalNo, NetIssue and Cancelled are independent nullable counts. Nothing in this
            /// class keeps them consistent with one another, so any arithmetic check between them
            /// belongs to the validation step.
            /// </summary>
            [DefaultValue(0)]
            public int? TotalNo
            {
                get
                {
                    return this._TotalNo;
                }
                set
                {
                    // Null and 0 are distinct here as well, so clearing a count raises a
                    // notification.
                    if (!System.Nullable.Equals(this._TotalNo, value))
                    {
                        this._TotalNo = value;
                        this.OnPropertyChanged("TotalNo");
                    }
                }
            }

            /// <summary>
            /// A null NetIssue stays null until assigned. Assigning 0 notifies once, and assigning
            /// 0 again is silent.
            /// </summary>
            [DefaultValue(0)]
            public int? NetIssue
            {
                get
                {
                    return this._NetIssue;
                }
                set
                {
                    if (!System.Nullable.Equals(this._NetIssue, value))
                    {
                        this._NetIssue = value;
                        this.OnPropertyChanged("NetIssue");
                    }
                }
            }

            /// <summary>
            /// Cancelled accepts negative values as well, since the setter checks only equality.
            /// </summary>
            [DefaultValue(0)]
            public int? Cancelled
            {
                get
                {
                    return this._Cancelled;
                }
                set
                {
                    if (!System.Nullable.Equals(this._Cancelled, value))
                    {
                        this._Cancelled = value;
                        this.OnPropertyChanged("Cancelled");
                    }
                }
            }
            /// <summary>
            /// Ordinal comparison: an empty string replacing null counts as a change and notifies.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return this._ErrorMessage;
                }
                set
                {
                    if (String.Equals(this._ErrorMessage, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this._ErrorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }
            /// <summary>
            /// Held apart from ErrorMessage; clearing one leaves the other as it was.
            /// </summary>
            public string ErrorCode
            {
                get
                {
                    return this._ErrorCode;
                }
                set
                {
                    if (String.Equals(this._ErrorCode, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this._ErrorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }


            /// <summary>
            /// NotMapped, so this value is not saved and is 0 after each load.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get
                {
                    return this._payLoadGeneratedFlag;
                }
                set
                {
                    // Same int guard as the validation flags; a fresh or reloaded row starts at 0.
                    if (this._payLoadGeneratedFlag != value)
                    {
                        this._payLoadGeneratedFlag = value;
                        this.OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }

            #endregion


            /// <summary>
            /// Same snapshot pattern as the event raiser above: read PropertyChanged once so a
            /// concurrent unsubscribe cannot null it between the test and the call.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Inside the class the event name refers to its delegate field, so this line reads
                // the current subscriber list directly.
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    // The event arguments carry only the property name. A handler that needs the
                    // new value must read it from the sender.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        [Table("FormGSTR1SupEcoSec9Of5Detail")]	
        public partial class DBSupEcoSec9Of5Detail : INotifyPropertyChanged
        {
            #region Backing items

            /// <summary>
            /// Backs the Id key; 0 on a new instance.
            /// </summary>
            private int id;
            private int gstr1id;
            private string _ctlUploadFlag;
            /// <summary>
            /// ETIN text, stored as given; the setter applies no format check.
            /// </summary>
            private string _ETIN;
            /// <summary>
            /// Mismatch flags are bytes, while validation flags are ints. Code that assigns between
            /// the two kinds must convert explicitly.
            /// </summary>
            private byte _ETINMismatchFlag;
            /// <summary>
            /// Validation flags here are ints that start at 0, as in the other record types.
            /// </summary>
            private int eTINValidationFlag;
            /// <summary>
            /// Backs the NotMapped ETINTradeName, so it is never loaded from the table.
            /// </summary>
            private string eTINTradeName;
            private string _ActionFlag;
            /// <summary>
            /// Each amount that follows is a nullable double, then its byte mismatch flag, then its
            /// int validation flag.
            /// </summary>
            private System.Nullable<double> _SupplierVal;
            private byte _SupplierValMismatchFlag;
            private int _SupplierValValidationFlag;
            private System.Nullable<double> _IGSTAmt;
            private byte _IGSTAmtMismatchFlag;
            private int _IGSTAmtValidationFlag;
            private System.Nullable<double> _CGSTAmt;
            private byte _CGSTAmtMismatchFlag;
            private int _CGSTAmtValidationFlag;
            private System.Nullable<double> _SGSTAmt;
            private byte _SGSTAmtMismatchFlag;
            private int _SGSTAmtValidationFlag;
            private System.Nullable<double> _CessAmt;
            private byte _CessAmtMismatchFlag;
            private int _CessAmtValidationFlag;
            /// <summary>
            /// TotalAmount has a mismatch flag but no validation flag among these fields.
            /// </summary>
            private System.Nullable<double> _TotalAmount;
            private byte _TotalAmountMismatchFlag;
            private string _ErrorMessage;
            private string _ErrorCode;
            private int _payLoadGeneratedFlag;
            /// <summary>
            /// Row-level mismatch flag, kept alongside the per-field flags. Nothing in this class
            /// derives it from them.
            /// </summary>
            private byte _RowMismatchFlag;
            /// <summary>
            /// CheckSum and Remarks are plain strings, and this class applies no rule to them.
            /// </summary>
            private string _CheckSum;
            private string _Remarks;

            /// <summary>
            /// The handler field is marked NonSerialized so subscribers are not carried along when
            /// a record is serialized.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            #endregion


            #region Properties

            /// <summary>
            /// Primary key for this table.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key]
            public int Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    // Int guard: equal keys are silent, so reassigning the same Id raises nothing.
                    if (this.id != value)
                    {
                        this.id = value;
                        this.OnPropertyChanged("Id");
                    }
                }
            }
            /// <summary>
            /// As with the documents summary, Required cannot reject 0 on a non-nullable int.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            public int Gstr1Id
            {
                get
                {
                    return this.gstr1id;
                }
                set
                {
                    // Notifies Gstr1Id once for each new value; the setter does not check that the
                    // referenced record exists.
                    if (this.gstr1id != value)
                    {
                        this.gstr1id = value;
                        this.OnPropertyChanged("Gstr1Id");
                    }
                }
            }
            /// <summary>
            /// Mapped marker compared ordinally, the same way as in DocumentIssued.
            /// </summary>
            public string ctlUploadFlag
            {
                get
                {
                    return this._ctlUploadFlag;
                }
                set
                {
                    if (String.Equals(this._ctlUploadFlag, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this._ctlUploadFlag = value;
                    this.OnPropertyChanged("ctlUploadFlag");
                }
            }
            public string ETIN
            {
                get
                {
                    return this._ETIN;
                }
                set
                {
                    // Ordinal comparison, so an ETIN differing only in letter case is treated as a
                    // new value and notified.
                    if (String.Equals(this._ETIN, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this._ETIN = value;
                    this.OnPropertyChanged("ETIN");
                }
            }
            /// <summary>
            /// Byte flag, so only values 0 through 255 fit. NotMapped keeps it out of the table,
            /// and it reads 0 after each load.
            /// </summary>
            [NotMapped]
            public byte ETINMismatchFlag
            {
                get
                {
                    return this._ETINMismatchFlag;
                }
                set
                {
                    // Byte comparison: assigning the current value again is silent.
                    if (this._ETINMismatchFlag != value)
                    {
                        this._ETINMismatchFlag = value;
                        this.OnPropertyChanged("ETINMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// Int validation flag for ETIN, separate from ETINMismatchFlag; setting one never
            /// changes the other.
            /// </summary>
            [NotMapped]
            public int ETINValidationFlag
            {
                get
                {
                    return this.eTINValidationFlag;
                }
                set
                {
                    if (this.eTINValidationFlag != value)
                    {
                        this.eTINValidationFlag = value;
                        this.OnPropertyChanged("ETINValidationFlag");
                    }
                }
            }
            /// <summary>
            /// NotMapped display value. It is not stored with the row and is empty after a reload
            /// until it is filled in again.
            /// </summary>
            [NotMapped]
            public string ETINTradeName
            {
                get
                {
                    return this.eTINTradeName;
                }
                set
                {
                    // Null and an empty string compare unequal, so switching between them
                    // notifies.
                    if (String.Equals(this.eTINTradeName, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.eTINTradeName = value;
                    this.OnPropertyChanged("ETINTradeName");
                }
            }
            /// <summary>
            /// Free text with ordinal comparison; the setter puts no restriction on which values
            /// may appear.
            /// </summary>
            public string ActionFlag
            {
                get
                {
                    return this._ActionFlag;
                }
                set
                {
                    if (String.Equals(this._ActionFlag, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    this._ActionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }
            /// <summary>
            /// No DefaultValue attribute here, unlike the tax amounts, but the behaviour is the
            /// same: the value starts null.
            /// </summary>
            public double? SupplierVal
            {
                get
                {
                    return this._SupplierVal;
                }
                set
                {
                    // Null and 0 compare unequal, so the first assignment of 0 still raises a
                    // notification.
                    if (!System.Nullable.Equals(this._SupplierVal, value))
                    {
                        this._SupplierVal = value;
                        this.OnPropertyChanged("SupplierVal");
                    }
                }
            }
            /// <summary>
            /// Mismatch flag for SupplierVal; it is not recalculated when SupplierVal changes.
            /// </summary>
            [NotMapped]
            public byte SupplierValMismatchFlag
            {
                get
                {
                    return this._SupplierValMismatchFlag;
                }
                set
                {
                    if (this._SupplierValMismatchFlag != value)
                    {
                        this._SupplierValMismatchFlag = value;
                        this.OnPropertyChanged("SupplierValMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// Validation flag for SupplierVal; it starts at 0 and is not persisted.
            /// </summary>
            [NotMapped]
            public int SupplierValValidationFlag
            {
                get
                {
                    return this._SupplierValValidationFlag;
                }
                set
                {
                    if (this._SupplierValValidationFlag != value)
                    {
                        this._SupplierValValidationFlag = value;
                        this.OnPropertyChanged("SupplierValValidationFlag");
                    }
                }
            }

            /// <summary>
            /// Starts null even though the attribute says 0. Sums over these amounts must treat
            /// null explicitly.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get
                {
                    return this._IGSTAmt;
                }
                set
                {
                    if (!System.Nullable.Equals(this._IGSTAmt, value))
                    {
                        this._IGSTAmt = value;
                        this.OnPropertyChanged("IGSTAmt");
                    }
                }
            }
            /// <summary>
            /// Byte mismatch flag for IGSTAmt. It is NotMapped and reads 0 after a reload.
            /// </summary>
            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get
                {
                    return this._IGSTAmtMismatchFlag;
                }
                set
                {
                    if (this._IGSTAmtMismatchFlag != value)
                    {
                        this._IGSTAmtMismatchFlag = value;
                        this.OnPropertyChanged("IGSTAmtMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// Int validation flag for IGSTAmt, kept separate from the byte mismatch flag above.
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get
                {
                    return this._IGSTAmtValidationFlag;
                }
                set
                {
                    if (this._IGSTAmtValidationFlag != value)
                    {
                        this._IGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// CGSTAmt starts null, and its setter does not touch the mismatch and validation flags
            /// that follow.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get
                {
                    return this._CGSTAmt;
                }
                set
                {
                    if (!System.Nullable.Equals(this._CGSTAmt, value))
                    {
                        this._CGSTAmt = value;
                        this.OnPropertyChanged("CGSTAmt");
                    }
                }
            }
            /// <summary>
            /// Byte mismatch flag for CGSTAmt; values range from 0 to 255, and it is not persisted.
            /// </summary>
            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get
                {
                    return this._CGSTAmtMismatchFlag;
                }
                set
                {
                    if (this._CGSTAmtMismatchFlag != value)
                    {
                        this._CGSTAmtMismatchFlag = value;
                        this.OnPropertyChanged("CGSTAmtMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// Int validation flag for CGSTAmt, changed only by explicit assignment.
            /// </summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get
                {
                    return this._CGSTAmtValidationFlag;
                }
                set
                {
                    if (this._CGSTAmtValidationFlag != value)
                    {
                        this._CGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// SGSTAmt is stored apart from CGSTAmt; the setter does not compare or balance the two
            /// amounts.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get
                {
                    return this._SGSTAmt;
                }
                set
                {
                    if (!System.Nullable.Equals(this._SGSTAmt, value))
                    {
                        this._SGSTAmt = value;
                        this.OnPropertyChanged("SGSTAmt");
                    }
                }
            }
            /// <summary>
            /// Byte mismatch flag for SGSTAmt; it reads 0 on every freshly loaded row.
            /// </summary>
            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get
                {
                    return this._SGSTAmtMismatchFlag;
                }
                set
                {
                    if (this._SGSTAmtMismatchFlag != value)
                    {
                        this._SGSTAmtMismatchFlag = value;
                        this.OnPropertyChanged("SGSTAmtMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// Int validation flag for SGSTAmt. Equal assignments are silent, and a changed value
            /// notifies once.
            /// </summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get
                {
                    return this._SGSTAmtValidationFlag;
                }
                set
                {
                    if (this._SGSTAmtValidationFlag != value)
                    {
                        this._SGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }

            #endregion
        }
    }
}
