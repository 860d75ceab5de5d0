/*
 * Holds the rows of three tables of a Gstr9 form as classes nested in Gstr9, each implementing
 * INotifyPropertyChanged so that bound views and other listeners learn of edits. Every setter
 * takes the same path: it compares the incoming value with its backing field, stores it only if it
 * differs, then calls OnPropertyChanged with the property's name, which hands a
 * PropertyChangedEventArgs to the subscribed handlers. Amounts are nullable doubles, so an unset
 * figure stays distinct from zero, and strings compare ordinally. Table10 and Table14 carry
 * DataAnnotations attributes naming their table, key and required column.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr9 : INotifyPropertyChanged
    {
        #region Table9

        public partial class Table9DetailsOfTaxPaid : INotifyPropertyChanged
        {
            /// <summary>
            /// DefaultValue(0) is metadata only, read by tools such as designers and serializers.
            /// It does not initialize the property, so a new row returns null here until something
            /// assigns a value.
            /// </summary>
            [DefaultValue(0)]
            public double? PenaltyPaidByCash
            {
                get { return _penaltyPaidByCash; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and null as unequal to any number.
                    // Assigning 0 to an unset amount therefore raises PropertyChanged once, while
                    // assigning null to one that is already null raises nothing.
                    if (!Nullable.Equals(_penaltyPaidByCash, value))
                    {
                        _penaltyPaidByCash = value;
                        // The literal must match the property name exactly. A listener that
                        // filters on PropertyName, such as a data binding, ignores a name that
                        // does not match.
                        OnPropertyChanged("PenaltyPaidByCash");
                    }
                }
            }

            [DefaultValue(0)]
            public double? PenaltyTotalTaxPaid
            {
                get { return _penaltyTotalTaxPaid; }
                set
                {
                    // The comparison goes through double.Equals, under which NaN equals NaN and
                    // 0.0 equals -0.0. Storing NaN twice raises one notification, and assigning
                    // -0.0 over 0.0 keeps the old field value and raises none.
                    if (!Nullable.Equals(_penaltyTotalTaxPaid, value))
                    {
                        _penaltyTotalTaxPaid = value;
                        OnPropertyChanged("PenaltyTotalTaxPaid");
                    }
                }
            }

            [DefaultValue(0)]
            public double? PenaltyDifference
            {
                get { return _penaltyDifference; }
                set
                {
                    // The setter only stores what it is given. It derives nothing from
                    // PenaltyPaidByCash or PenaltyTotalTaxPaid, so a caller that changes those
                    // must set this value itself.
                    if (!Nullable.Equals(_penaltyDifference, value))
                    {
                        _penaltyDifference = value;
                        OnPropertyChanged("PenaltyDifference");
                    }
                }
            }

            [DefaultValue(0)]
            public double? OtherPayable
            {
                get { return _otherPayable; }
                set
                {
                    if (!Nullable.Equals(_otherPayable, value))
                    {
                        // The field is written before the event is raised, so a handler that reads
                        // OtherPayable sees the new value.
                        _otherPayable = value;
                        OnPropertyChanged("OtherPayable");
                    }
                }
            }

            [DefaultValue(0)]
            public double? OtherPaidByCash
            {
                get { return _otherPaidByCash; }
                set
                {
                    if (!Nullable.Equals(_otherPaidByCash, value))
                    {
                        _otherPaidByCash = value;
                        OnPropertyChanged("OtherPaidByCash");
                    }
                }
            }

            [DefaultValue(0)]
            public double? OtherTotalTaxPaid
            {
                get { return _otherTotalTaxPaid; }
                set
                {
                    if (!Nullable.Equals(_otherTotalTaxPaid, value))
                    {
                        // A handler that sets another property of this row from inside the event
                        // runs that setter's own check, and it may raise a nested notification
                        // before this call returns.
                        _otherTotalTaxPaid = value;
                        OnPropertyChanged("OtherTotalTaxPaid");
                    }
                }
            }

            [DefaultValue(0)]
            public double? OtherDifference
            {
                get { return _otherDifference; }
                set
                {
                    if (!Nullable.Equals(_otherDifference, value))
                    {
                        _otherDifference = value;
                        OnPropertyChanged("OtherDifference");
                    }
                }
            }

            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    // The ordinal comparison goes code point by code point: changing "abc" to
                    // "ABC" raises the event. Null and the empty string also count as different,
                    // so clearing a message from null to "" still notifies listeners.
                    if (!string.Equals(_errorMessage, value, StringComparison.Ordinal))
                    {
                        _errorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    // The ordinal rule is the same as for ErrorMessage. Setting the code does not
                    // touch ErrorMessage, so the two are updated and notified independently.
                    if (!string.Equals(_errorCode, value, StringComparison.Ordinal))
                    {
                        _errorCode = value;
                        OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// The event is written with explicit accessors so that subscriptions are stored in the
            /// _propertyChanged field. OnPropertyChanged reads that same field, so any other way of raising the
            /// event has to go through _propertyChanged as well.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // += and -= build new combined delegates. Removing a handler that was never added
                // leaves the field unchanged, and removing the last one sets it back to null,
                // which OnPropertyChanged reads as no listeners.
                add { _propertyChanged += value; }
                remove { _propertyChanged -= value; }
            }

            /// <summary>
            /// The method is virtual so a subclass can change how notifications go out. Each setter
            /// above calls it only after its field is stored.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the field into a local first means the null check and the call use the
                // same delegate, even if the last handler is removed on another thread in between.
                PropertyChangedEventHandler handler = _propertyChanged;
                if (handler != null)
                {
                    // The sender is this row, and a new PropertyChangedEventArgs is allocated for
                    // every raised change.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

        }

        #endregion

        #region Table10

        /// <summary>
        /// Table maps this class to the FormGSTR9Table10 table for an object-relational mapper that
        /// reads these attributes. Key below marks Id as its primary key.
        /// </summary>
        [Table("FormGSTR9Table10")]
        public class Table10PrevYearTranDeclaredInCurrentFY : INotifyPropertyChanged
        {
            private int _id;
            /// <summary>
            /// Ints compare with != here, so setting the same id twice raises nothing. A new row's
            /// id is 0 until it is assigned.
            /// </summary>
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id != value)
                    {
                        _id = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            private int _gstr9Id;
            /// <summary>
            /// Because int can never be null, DataAnnotations validation of Required passes for any
            /// value, 0 included. The attribute mainly tells a mapper that the column is not
            /// nullable.
            /// </summary>
            [Required]
            public int Gstr9Id
            {
                get { return _gstr9Id; }
                set 
                {
                    if (_gstr9Id != value) 
                    {
                        _gstr9Id = value;
                        OnPropertyChanged("Gstr9Id");
                    }
                }
            }

            /// <summary>
            /// ActionFlag is compared ordinally like the error strings. The class gives the flag no
            /// meaning of its own and accepts any text, null included.
            /// </summary>
            private string _actionFlag;

            public string ActionFlag
            {
                get { return _actionFlag; }
                set
                {
                    if (!string.Equals(_actionFlag, value, StringComparison.Ordinal))
                    {
                        _actionFlag = value;
                        OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>
            /// CheckSum is stored as given. No member of this class computes or verifies it, and
            /// changing an amount does not update it.
            /// </summary>
            private string _checkSum;

            public string CheckSum
            {
                get { return _checkSum; }
                set
                {
                    if (!string.Equals(_checkSum, value, StringComparison.Ordinal))
                    {
                        _checkSum = value;
                        OnPropertyChanged("CheckSum");
                    }
                }
            }

            private double? _debitNoteAmendmentTaxableValue;
            /// <summary>
            /// As on every amount below, DefaultValue(0) only annotates. The field starts as null.
            /// </summary>
            [DefaultValue(0)]
            public double? DebitNoteAmendmentTaxableValue
            {
                get { return _debitNoteAmendmentTaxableValue; }
                set
                {
                    if (!Nullable.Equals(_debitNoteAmendmentTaxableValue, value))
                    {
                        _debitNoteAmendmentTaxableValue = value;
                        OnPropertyChanged("DebitNoteAmendmentTaxableValue");
                    }
                }
            }

            private double? _debitNoteAmendmentCgst;
            /// <summary>
            /// The debit note group is a taxable value plus one amount each for Cgst, Sgst, Igst
            /// and Cess. Each amount has its own setter, and none is checked against the taxable
            /// value or summed with the others.
            /// </summary>
            [DefaultValue(0)]
            public double? DebitNoteAmendmentCgst
            {
                get { return _debitNoteAmendmentCgst; }
                set
                {
                    if (!Nullable.Equals(_debitNoteAmendmentCgst, value))
                    {
                        _debitNoteAmendmentCgst = value;
                        OnPropertyChanged("DebitNoteAmendmentCgst");
                    }
                }
            }

            private double? _debitNoteAmendmentSgst;
            [DefaultValue(0)]
            public double? DebitNoteAmendmentSgst
            {
                get { return _debitNoteAmendmentSgst; }
                set
                {
                    if (!Nullable.Equals(_debitNoteAmendmentSgst, value))
                    {
                        _debitNoteAmendmentSgst = value;
                        OnPropertyChanged("DebitNoteAmendmentSgst");
                    }
                }
            }

            private double? _debitNoteAmendmentIgst;
            [DefaultValue(0)]
            public double? DebitNoteAmendmentIgst
            {
                get { return _debitNoteAmendmentIgst; }
                set
                {
                    if (!Nullable.Equals(_debitNoteAmendmentIgst, value))
                    {
                        _debitNoteAmendmentIgst = value;
                        OnPropertyChanged("DebitNoteAmendmentIgst");
                    }
                }
            }

            private double? _debitNoteAmendmentCess;
            [DefaultValue(0)]
            public double? DebitNoteAmendmentCess
            {
                get { return _debitNoteAmendmentCess; }
                set
                {
                    if (!Nullable.Equals(_debitNoteAmendmentCess, value))
                    {
                        _debitNoteAmendmentCess = value;
                        OnPropertyChanged("DebitNoteAmendmentCess");
                    }
                }
            }

            /// <summary>
            /// The credit note amounts mirror the debit note group field for field. No setter here
            /// nets one group against the other.
            /// </summary>
            private double? _creditNoteAmendmentTaxableValue;
            [DefaultValue(0)]
            public double? CreditNoteAmendmentTaxableValue
            {
                get { return _creditNoteAmendmentTaxableValue; }
                set
                {
                    if (!Nullable.Equals(_creditNoteAmendmentTaxableValue, value))
                    {
                        _creditNoteAmendmentTaxableValue = value;
                        OnPropertyChanged("CreditNoteAmendmentTaxableValue");
                    }
                }
            }

            private double? _creditNoteAmendmentCgst;
            [DefaultValue(0)]
            public double? CreditNoteAmendmentCgst
            {
                get { return _creditNoteAmendmentCgst; }
                set
                {
                    if (!Nullable.Equals(_creditNoteAmendmentCgst, value))
                    {
                        _creditNoteAmendmentCgst = value;
                        OnPropertyChanged("CreditNoteAmendmentCgst");
                    }
                }
            }

            private double? _creditNoteAmendmentSgst;
            [DefaultValue(0)]
            public double? CreditNoteAmendmentSgst
            {
                get { return _creditNoteAmendmentSgst; }
                set
                {
                    if (!Nullable.Equals(_creditNoteAmendmentSgst, value))
                    {
                        _creditNoteAmendmentSgst = value;
                        OnPropertyChanged("CreditNoteAmendmentSgst");
                    }
                }
            }

            private double? _creditNoteAmendmentIgst;
            [DefaultValue(0)]
            public double? CreditNoteAmendmentIgst
            {
                get { return _creditNoteAmendmentIgst; }
                set
                {
                    if (!Nullable.Equals(_creditNoteAmendmentIgst, value))
                    {
                        _creditNoteAmendmentIgst = value;
                        OnPropertyChanged("CreditNoteAmendmentIgst");
                    }
                }
            }

            private double? _creditNoteAmendmentCess;
            [DefaultValue(0)]
            public double? CreditNoteAmendmentCess
            {
                get { return _creditNoteAmendmentCess; }
                set
                {
                    if (!Nullable.Equals(_creditNoteAmendmentCess, value))
                    {
                        _creditNoteAmendmentCess = value;
                        OnPropertyChanged("CreditNoteAmendmentCess");
                    }
                }
            }

            /// <summary>
            /// Unlike the note groups, the reversal group has no taxable value, only four tax
            /// amounts.
            /// </summary>
            private double? _itcReversalCgst;
            [DefaultValue(0)]
            public double? ItcReversalCgst
            {
                get { return _itcReversalCgst; }
                set
                {
                    if (!Nullable.Equals(_itcReversalCgst, value))
                    {
                        _itcReversalCgst = value;
                        OnPropertyChanged("ItcReversalCgst");
                    }
                }
            }

            private double? _itcReversalSgst;
            [DefaultValue(0)]
            public double? ItcReversalSgst
            {
                get { return _itcReversalSgst; }
                set
                {
                    if (!Nullable.Equals(_itcReversalSgst, value))
                    {
                        _itcReversalSgst = value;
                        OnPropertyChanged("ItcReversalSgst");
                    }
                }
            }

            private double? _itcReversalIgst;
            [DefaultValue(0)]
            public double? ItcReversalIgst
            {
                get { return _itcReversalIgst; }
                set
                {
                    if (!Nullable.Equals(_itcReversalIgst, value))
                    {
                        _itcReversalIgst = value;
                        OnPropertyChanged("ItcReversalIgst");
                    }
                }
            }

            private double? _itcReversalCess;
            [DefaultValue(0)]
            public double? ItcReversalCess
            {
                get { return _itcReversalCess; }
                set
                {
                    if (!Nullable.Equals(_itcReversalCess, value))
                    {
                        _itcReversalCess = value;
                        OnPropertyChanged("ItcReversalCess");
                    }

                }
            }

            /// <summary>
            /// Reversal and availed amounts are stored separately. Nothing in this class computes
            /// one from the other.
            /// </summary>
            private double? _itcAvailedCgst;
            [DefaultValue(0)]
            public double? ItcAvailedCgst
            {
                get { return _itcAvailedCgst; }
                set
                {
                    if (!Nullable.Equals(_itcAvailedCgst, value))
                    {
                        _itcAvailedCgst = value;
                        OnPropertyChanged("ItcAvailedCgst");
                    }
                }
            }

            private double? _itcAvailedSgst;
            [DefaultValue(0)]
            public double? ItcAvailedSgst
            {
                get { return _itcAvailedSgst; }
                set
                {
                    if (!Nullable.Equals(_itcAvailedSgst, value))
                    {
                        _itcAvailedSgst = value;
                        OnPropertyChanged("ItcAvailedSgst");
                    }
                }
            }

            private double? _itcAvailedIgst;
            [DefaultValue(0)]
            public double? ItcAvailedIgst
            {
                get { return _itcAvailedIgst; }
                set
                {
                    if (!Nullable.Equals(_itcAvailedIgst, value))
                    {
                        _itcAvailedIgst = value;
                        OnPropertyChanged("ItcAvailedIgst");
                    }
                }
            }

            private double? _itcAvailedCess;
            [DefaultValue(0)]
            public double? ItcAvailedCess
            {
                get { return _itcAvailedCess; }
                set
                {

                    if (!Nullable.Equals(_itcAvailedCess, value))
                    {
                        _itcAvailedCess = value;
                        OnPropertyChanged("ItcAvailedCess");
                    }
                }
            }

            /// <summary>
            /// The turnover group is stored as given. It is not recomputed from the debit, credit
            /// or ITC groups above, so a caller that needs these to agree must keep them consistent
            /// itself.
            /// </summary>
            private double? _totalTurnoverTaxableValue;
            [DefaultValue(0)]
            public double? TotalTurnoverTaxableValue
            {
                get { return _totalTurnoverTaxableValue; }
                set
                {

                    if (!Nullable.Equals(_totalTurnoverTaxableValue, value))
                    {
                        _totalTurnoverTaxableValue = value;
                        OnPropertyChanged("TotalTurnoverTaxableValue");
                    }
                }
            }

            private double? _totalTurnoverCgst;
            [DefaultValue(0)]
            public double? TotalTurnoverCgst
            {
                get { return _totalTurnoverCgst; }
                set
                {

                    if (!Nullable.Equals(_totalTurnoverCgst, value))
                    {
                        _totalTurnoverCgst = value;
                        OnPropertyChanged("TotalTurnoverCgst");
                    }
                }
            }

            private double? _totalTurnoverSgst;
            [DefaultValue(0)]
            public double? TotalTurnoverSgst
            {
                get { return _totalTurnoverSgst; }
                set
                {

                    if (!Nullable.Equals(_totalTurnoverSgst, value))
                    {
                        _totalTurnoverSgst = value;
                        OnPropertyChanged("TotalTurnoverSgst");
                    }

                }
            }

            private double? _totalTurnoverIgst;
            [DefaultValue(0)]
            public double? TotalTurnoverIgst
            {
                get { return _totalTurnoverIgst; }
                set
                {

                    if (!Nullable.Equals(_totalTurnoverIgst, value))
                    {
                        _totalTurnoverIgst = value;
                        OnPropertyChanged("TotalTurnoverIgst");
                    }

                }
            }

            private double? _totalTurnoverCess;
            [DefaultValue(0)]
            public double? TotalTurnoverCess
            {
                get { return _totalTurnoverCess; }
                set
                {

                    if (!Nullable.Equals(_totalTurnoverCess, value))
                    {
                        _totalTurnoverCess = value;
                        OnPropertyChanged("TotalTurnoverCess");
                    }

                }
            }

            /// <summary>
            /// The error fields are plain state kept beside the figures. Setting an amount neither
            /// clears nor sets them.
            /// </summary>
            private string _errorMessage;
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    if (!string.Equals(_errorMessage, value, StringComparison.Ordinal))
                    {
                        _errorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            private string _errorCode;
            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (!string.Equals(_errorCode, value, StringComparison.Ordinal))
                    {
                        _errorCode = value;
                        OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// C# keeps the subscribers of a field-like event in a backing field, and the field:
            /// target puts NonSerialized on that field. Serializing a row therefore leaves its
            /// listeners out, and a deserialized copy starts with none.
            /// </summary>
            [field: NonSerialized]public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Unlike Table9, this method reads the PropertyChanged event directly. Inside its own
            /// class a field-like event can be tested and invoked like a delegate.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Nothing is raised while no handler is subscribed. The setters still store their
                // values in that case.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

        #region Table 14

        [Table("FormGSTR9Table14")]
        public partial class Table14DifferentialTaxPaid : INotifyPropertyChanged
        {

            #region properties

            /// <summary>
            /// Table14 setters return early instead of wrapping the assignment in an if. The effect
            /// is the same: an unchanged value raises nothing.
            /// </summary>
            private int _id;
            [Key]
            public int Id
            {
                get { return _id; }
                set
                {
                    // For example, if Id is 7, setting it to 7 leaves at once, while setting it to
                    // 8 stores 8 and raises one notification named Id.
                    if (_id == value)
                        return;

                    _id = value;
                    OnPropertyChanged("Id");
                }
            }

            private int _gstr9Id;
            /// <summary>
            /// As in Table10, Required on an int never fails validation because the value cannot be
            /// null. Any int is accepted, 0 included.
            /// </summary>
            [Required]
            public int Gstr9Id
            {
                get { return _gstr9Id; }
                set
                {
                    if (_gstr9Id == value)
                        return;

                    _gstr9Id = value;
                    OnPropertyChanged("Gstr9Id");
                }
            }

            private string _actionFlag;
            public string ActionFlag
            {
                get { return _actionFlag; }
                set
                {
                    if (!string.Equals(_actionFlag, value, StringComparison.Ordinal))
                    {
                        _actionFlag = value;
                        OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>
            /// Changing a payable or paid amount does not touch CheckSum. The two are set
            /// separately.
            /// </summary>
            private string _checkSum;
            public string CheckSum
            {
                get { return _checkSum; }
                set
                {
                    if (!string.Equals(_checkSum, value, StringComparison.Ordinal))
                    {
                        _checkSum = value;
                        OnPropertyChanged("CheckSum");
                    }
                }
            }

            /// <summary>
            /// Each tax kind comes as a pair of Payable and Paid amounts: Igst, Cgst, Sgst, Cess
            /// and interest. Each amount is stored independently by its own setter.
            /// </summary>
            private double? _igstTaxPayable;
            [DefaultValue(0)]
            public double? IgstTaxPayable
            {
                get { return _igstTaxPayable; }
                set
                {
                    if (!Nullable.Equals(_igstTaxPayable, value))
                    {
                        _igstTaxPayable = value;
                        OnPropertyChanged("IgstTaxPayable");
                    }
                }
            }

            /// <summary>
            /// Setting IgstTaxPaid does not compare it with IgstTaxPayable or write any difference
            /// field. It raises one notification named IgstTaxPaid.
            /// </summary>
            private double? _igstTaxPaid;
            [DefaultValue(0)]
            public double? IgstTaxPaid
            {
                get { return _igstTaxPaid; }
                set
                {
                    if (!Nullable.Equals(_igstTaxPaid, value))
                    {
                        _igstTaxPaid = value;
                        OnPropertyChanged("IgstTaxPaid");
                    }
                }
            }

            private double? _cgstTaxPayable;
            [DefaultValue(0)]
            public double? CgstTaxPayable
            {
                get { return _cgstTaxPayable; }
                set
                {
                    if (!Nullable.Equals(_cgstTaxPayable, value))
                    {
                        _cgstTaxPayable = value;
                        OnPropertyChanged("CgstTaxPayable");
                    }
                }
            }

            private double? _cgstTaxPaid;
            [DefaultValue(0)]
            public double? CgstTaxPaid
            {
                get { return _cgstTaxPaid; }
                set
                {
                    if (!Nullable.Equals(_cgstTaxPaid, value))
                    {
                        _cgstTaxPaid = value;
                        OnPropertyChanged("CgstTaxPaid");
                    }
                }
            }

            private double? _sgstTaxPayable;
            [DefaultValue(0)]
            public double? SgstTaxPayable
            {
                get { return _sgstTaxPayable; }
                set
                {
                    if (!Nullable.Equals(_sgstTaxPayable, value))
                    {
                        _sgstTaxPayable = value;
                        OnPropertyChanged("SgstTaxPayable");
                    }
                }
            }

            private double? _sgstTaxPaid;
            [DefaultValue(0)]
            public double? SgstTaxPaid
            {
                get { return _sgstTaxPaid; }
                set
                {
                    if (!Nullable.Equals(_sgstTaxPaid, value))
                    {
                        _sgstTaxPaid = value;
                        OnPropertyChanged("SgstTaxPaid");
                    }
                }
            }

            private double? _cessTaxPayable;
            [DefaultValue(0)]
            public double? CessTaxPayable
            {
                get { return _cessTaxPayable; }
                set
                {
                    if (!Nullable.Equals(_cessTaxPayable, value))
                    {
                        _cessTaxPayable = value;
                        OnPropertyChanged("CessTaxPayable");
                    }
                }
            }

            private double? _cessTaxPaid;
            [DefaultValue(0)]
            public double? CessTaxPaid
            {
                get { return _cessTaxPaid; }
                set
                {
                    if (!Nullable.Equals(_cessTaxPaid, value))
                    {
                        _cessTaxPaid = value;
                        OnPropertyChanged("CessTaxPaid");
                    }
                }
            }

            /// <summary>
            /// Interest has its own payable and paid pair with no split by tax kind. For example,
            /// setting InterestPayable from null to 150.5 raises one notification named
            /// InterestPayable and changes nothing else.
            /// </summary>
            private double? _interestPayable;
            [DefaultValue(0)]
            public double? InterestPayable
            {
                get { return _interestPayable; }
                set
                {
                    if (!Nullable.Equals(_interestPayable, value))
                    {
                        _interestPayable = value;
                        OnPropertyChanged("InterestPayable");
                    }
                }
            }

            private double? _interestPaid;
            [DefaultValue(0)]
            public double? InterestPaid
            {
                get { return _interestPaid; }
                set
                {
                    if (!Nullable.Equals(_interestPaid, value))
                    {
                        _interestPaid = value;
                        OnPropertyChanged("InterestPaid");
                    }
                }
            }

            /// <summary>
            /// These are the backing fields for the per-kind difference amounts. None of the
            /// payable or paid setters above writes them, so a change to either side leaves them as
            /// they were.
            /// </summary>
            private double? _igstDifference;
            private double? _cgstDifference;
            private double? _sgstDifference;
            private double? _cessDifference;
            private double? _interestDifference;
            /// <summary>
            /// These error strings are held apart from the amounts, so setting a figure does not
            /// clear or change them.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;

            /// <summary>
            /// NonSerialized keeps the delegate in _propertyChanged, and so every subscriber it holds, out of
            /// the serialized form. A deserialized copy starts with no listeners.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;
            
            #endregion
        }

        #endregion
    }
}
