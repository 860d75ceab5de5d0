/*
 * Stores two nested groups of amounts for the Gstr9 partial class as bindable data objects:
 * Table8OtherItcRelatedInfo and Table9DetailsOfTaxPaid. Each property pairs a private backing
 * field with a setter that compares the incoming value with the stored one and returns early when
 * they match. Otherwise it stores the value and calls OnPropertyChanged with the property's name,
 * so listeners hear only real changes. Table8OtherItcRelatedInfo keeps its own handler list,
 * updates it with a lock-free compare-and-swap loop, and raises the event from a snapshot of that
 * list. Table9DetailsOfTaxPaid carries data-annotation attributes that map it to a database table
 * with an integer key.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading;

namespace EvviTo.Core
{
    public partial class Gstr9 : INotifyPropertyChanged
    {
        public partial class Table8OtherItcRelatedInfo : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for the four ImportOfGoodsItcNotAvailed properties. Because they are
            /// double?, a fresh instance holds null in each, not 0, until a setter stores a value.
            /// </summary>
            private double? _importOfGoodsItcNotAvailedCgst;
            private double? _importOfGoodsItcNotAvailedSgst;
            private double? _importOfGoodsItcNotAvailedIgst;
            private double? _importOfGoodsItcNotAvailedCess;
            /// <summary>
            /// Error text and code start as null. Their setters compare strings by value, so
            /// assigning an equal string held in a different instance raises no notification.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;
            /// <summary>
            /// Head of the subscriber list that the custom event accessors below maintain and that
            /// OnPropertyChanged invokes. NonSerialized keeps the handlers out of field-based
            /// serialization that honours the attribute, so subscribers are not written out with
            /// the amounts.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// DefaultValue is metadata for designers and serializers only and does not initialise
            /// the backing field, which still starts null. The setter uses the pattern shared by
            /// every amount property here: it compares old and new with Nullable.Equals, returns on
            /// a match, and otherwise stores the value and then notifies.
            /// </summary>
            [DefaultValue(0)]
            public double? ImportOfGoodsItcAvailedNextFYSgst
            {
                get { return _importOfGoodsItcAvailedNextFySgst; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and a null and a value as unequal.
                    // For example, assigning 0.0 to a fresh instance moves the field from null to
                    // 0.0 and raises a notification, while assigning null again does not.
                    if (Nullable.Equals(_importOfGoodsItcAvailedNextFySgst, value))
                        return;
                    // The field is stored before the notification, so a handler that reads the
                    // property back inside the event sees the new value.
                    _importOfGoodsItcAvailedNextFySgst = value;
                    OnPropertyChanged(nameof(ImportOfGoodsItcAvailedNextFYSgst));
                }
            }

            /// <summary>
            /// Same compare, store and notify steps as the Sgst property above, on its own backing
            /// field and under its own property name.
            /// </summary>
            [DefaultValue(0)]
            public double? ImportOfGoodsItcAvailedNextFYIgst
            {
                get { return _importOfGoodsItcAvailedNextFyIgst; }
                set
                {
                    if (Nullable.Equals(_importOfGoodsItcAvailedNextFyIgst, value))
                        return;
                    _importOfGoodsItcAvailedNextFyIgst = value;
                    OnPropertyChanged(nameof(ImportOfGoodsItcAvailedNextFYIgst));
                }
            }

            /// <summary>
            /// The Cess amount in this group follows the same pattern. Setting it never touches the
            /// Sgst or Igst fields.
            /// </summary>
            [DefaultValue(0)]
            public double? ImportOfGoodsItcAvailedNextFYCess
            {
                get { return _importOfGoodsItcAvailedNextFyCess; }
                set
                {
                    if (Nullable.Equals(_importOfGoodsItcAvailedNextFyCess, value))
                        return;
                    _importOfGoodsItcAvailedNextFyCess = value;
                    OnPropertyChanged(nameof(ImportOfGoodsItcAvailedNextFYCess));
                }
            }

            /// <summary>
            /// Start of the DifferenceGH group. Like the others, it is only stored. No setter in
            /// this class derives this value from the other amounts, so callers must assign it
            /// themselves.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferenceGHCgst
            {
                get { return _differenceGhCgst; }
                set
                {
                    // The comparison is exact on doubles. For example, a stored 0.3 and an
                    // incoming 0.1 + 0.2 (0.30000000000000004) differ, so a recomputed value that
                    // drifts in its last bits still raises a notification.
                    if (Nullable.Equals(_differenceGhCgst, value))
                        return;
                    _differenceGhCgst = value;
                    OnPropertyChanged(nameof(DifferenceGHCgst));
                }
            }

            [DefaultValue(0)]
            public double? DifferenceGHSgst
            {
                get { return _differenceGhSgst; }
                set
                {
                    if (Nullable.Equals(_differenceGhSgst, value))
                        return;
                    _differenceGhSgst = value;
                    OnPropertyChanged(nameof(DifferenceGHSgst));
                }
            }

            [DefaultValue(0)]
            public double? DifferenceGHIgst
            {
                get { return _differenceGhIgst; }
                set
                {
                    if (Nullable.Equals(_differenceGhIgst, value))
                        return;
                    _differenceGhIgst = value;
                    OnPropertyChanged(nameof(DifferenceGHIgst));
                }
            }

            /// <summary>
            /// The Cess difference uses the same pattern. The name passed to OnPropertyChanged
            /// comes from nameof, so renaming the property keeps the event argument in step.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferenceGHCess
            {
                get { return _differenceGhCess; }
                set
                {
                    if (Nullable.Equals(_differenceGhCess, value))
                        return;
                    _differenceGhCess = value;
                    OnPropertyChanged(nameof(DifferenceGHCess));
                }
            }

            /// <summary>
            /// Start of the ImportOfGoodsItcNotAvailed group. It is backed by the four fields
            /// declared at the top of the class.
            /// </summary>
            [DefaultValue(0)]
            public double? ImportOfGoodsItcNotAvailedCgst
            {
                get { return _importOfGoodsItcNotAvailedCgst; }
                set
                {
                    // Nullable.Equals compares doubles through Double.Equals, which counts NaN as
                    // equal to NaN. Assigning NaN twice in a row therefore notifies only the first
                    // time.
                    if (Nullable.Equals(_importOfGoodsItcNotAvailedCgst, value))
                        return;
                    _importOfGoodsItcNotAvailedCgst = value;
                    OnPropertyChanged(nameof(ImportOfGoodsItcNotAvailedCgst));
                }
            }

            [DefaultValue(0)]
            public double? ImportOfGoodsItcNotAvailedSgst
            {
                get { return _importOfGoodsItcNotAvailedSgst; }
                set
                {
                    if (Nullable.Equals(_importOfGoodsItcNotAvailedSgst, value))
                        return;
                    _importOfGoodsItcNotAvailedSgst = value;
                    OnPropertyChanged(nameof(ImportOfGoodsItcNotAvailedSgst));
                }
            }

            [DefaultValue(0)]
            public double? ImportOfGoodsItcNotAvailedIgst
            {
                get { return _importOfGoodsItcNotAvailedIgst; }
                set
                {
                    if (Nullable.Equals(_importOfGoodsItcNotAvailedIgst, value))
                        return;
                    _importOfGoodsItcNotAvailedIgst = value;
                    OnPropertyChanged(nameof(ImportOfGoodsItcNotAvailedIgst));
                }
            }

            [DefaultValue(0)]
            public double? ImportOfGoodsItcNotAvailedCess
            {
                get { return _importOfGoodsItcNotAvailedCess; }
                set
                {
                    if (Nullable.Equals(_importOfGoodsItcNotAvailedCess, value))
                        return;
                    _importOfGoodsItcNotAvailedCess = value;
                    OnPropertyChanged(nameof(ImportOfGoodsItcNotAvailedCess));
                }
            }

            /// <summary>
            /// Start of the TotalItcLapsed group. Each of its four properties is independent
            /// storage with the same change check.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalItcLapsedCgst
            {
                get { return _totalItcLapsedCgst; }
                set
                {
                    if (Nullable.Equals(_totalItcLapsedCgst, value))
                        return;
                    _totalItcLapsedCgst = value;
                    OnPropertyChanged(nameof(TotalItcLapsedCgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalItcLapsedSgst
            {
                get { return _totalItcLapsedSgst; }
                set
                {
                    if (Nullable.Equals(_totalItcLapsedSgst, value))
                        return;
                    _totalItcLapsedSgst = value;
                    OnPropertyChanged(nameof(TotalItcLapsedSgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalItcLapsedIgst
            {
                get { return _totalItcLapsedIgst; }
                set
                {
                    if (Nullable.Equals(_totalItcLapsedIgst, value))
                        return;
                    _totalItcLapsedIgst = value;
                    OnPropertyChanged(nameof(TotalItcLapsedIgst));
                }
            }

            [DefaultValue(0)]
            public double? TotalItcLapsedCess
            {
                get { return _totalItcLapsedCess; }
                set
                {
                    if (Nullable.Equals(_totalItcLapsedCess, value))
                        return;
                    _totalItcLapsedCess = value;
                    OnPropertyChanged(nameof(TotalItcLapsedCess));
                }
            }

            /// <summary>
            /// Error text carried alongside the amounts. It is a plain string notified like the
            /// amounts, with no link to any numeric field in this class.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    // The string == operator compares by value, but null and the empty string are
                    // different. For example, going from null to "" raises a notification, while
                    // going from "" to "" does not.
                    if (_errorMessage == value)
                        return;
                    _errorMessage = value;
                    OnPropertyChanged(nameof(ErrorMessage));
                }
            }

            /// <summary>
            /// Companion code for ErrorMessage. It is set independently, so a caller clearing one
            /// should clear the other if both are shown together.
            /// </summary>
            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (_errorCode == value)
                        return;
                    _errorCode = value;
                    OnPropertyChanged(nameof(ErrorCode));
                }
            }

            /// <summary>
            /// Custom accessors replace the compiler-generated ones so that subscription can update
            /// _propertyChanged without a lock and still be correct when threads subscribe at the
            /// same time.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Take a snapshot of the current list. Delegates are immutable, so combining
                    // creates a new list and leaves the snapshot untouched.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        // Delegate.Combine with a null side returns the other side. The first
                        // subscription therefore turns null into the handler itself, and adding a
                        // null handler leaves the list unchanged.
                        PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(previous, value);
                        // CompareExchange writes combined only if the field still holds previous,
                        // and it returns whatever it found. If another thread changed the list in
                        // between, current differs from previous and the loop rebuilds from the
                        // newer list, so no subscription is lost.
                        current = Interlocked.CompareExchange(ref _propertyChanged, combined, previous);
                    } while (current != previous);
                }
                remove
                {
                    // Removal uses the same snapshot and retry loop as add, so a concurrent add or
                    // remove is never overwritten.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler previous;
                    do
                    {
                        previous = current;
                        // Delegate.Remove drops the last matching occurrence of value. If value
                        // was never added, it returns the list unchanged, and if value was the
                        // only handler, it returns null.
                        PropertyChangedEventHandler reduced = (PropertyChangedEventHandler)Delegate.Remove(previous, value);
                        current = Interlocked.CompareExchange(ref _propertyChanged, reduced, previous);
                    } while (current != previous);
                }
            }

            /// <summary>
            /// Raises PropertyChanged synchronously, so every handler runs before the setter that
            /// called it returns. CallerMemberName fills in the caller's member name when no
            /// argument is given. The setters here all pass nameof explicitly. Being virtual, it
            /// can be overridden, and an override that skips this body stops notifications.
            /// </summary>
            public virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
            {
                // Copying the field to a local means that a concurrent remove that empties the
                // list after the null check cannot cause a NullReferenceException on the call
                // below.
                PropertyChangedEventHandler handler = _propertyChanged;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [Table("FormGSTR9Table9")]
        public partial class Table9DetailsOfTaxPaid : INotifyPropertyChanged
        {
            /// <summary>
            /// The Table attribute maps instances of this class to the FormGSTR9Table9 table. The
            /// fields hold, for each of IGST, CGST, SGST and cess, the amount payable, the amounts
            /// paid by cash and by each ITC head, a total and a difference. Interest, late fees,
            /// penalty and other amounts have fewer columns.
            /// </summary>
            private int id;
            private int gstr9Id;
            private string actionFlag;
            private string checkSum;
            /// <summary>
            /// IGST fields. Payable, paid by cash, paid from each of the three ITC heads, the total
            /// and the difference are each stored separately as double?, all null on a new
            /// instance.
            /// </summary>
            private double? igstTaxPayable;
            private double? igstTaxPaidByCash;
            private double? igstTaxPaidByItcCgst;
            private double? igstTaxPaidByItcSgst;
            private double? igstTaxPaidByItcIgst;
            private double? igstTotalTaxPaid;
            private double? igstDifference;
            /// <summary>
            /// CGST fields. Unlike the IGST group, these carry ITC columns for CGST and IGST only,
            /// with no SGST column.
            /// </summary>
            private double? cgstTaxPayable;
            private double? cgstTaxPaidByCash;
            private double? cgstTaxPaidByItcCgst;
            private double? cgstTaxPaidByItcIgst;
            private double? cgstTotalTaxPaid;
            private double? cgstDifference;
            /// <summary>
            /// SGST fields. Their ITC columns are for SGST and IGST only, mirroring the CGST group.
            /// </summary>
            private double? sgstTaxPayable;
            private double? sgstTaxPaidByCash;
            private double? sgstTaxPaidByItcSgst;
            private double? sgstTaxPaidByItcIgst;
            private double? sgstTotalTaxPaid;
            private double? sgstDifference;
            /// <summary>
            /// Cess fields have one ITC column, paid by ITC cess, besides cash.
            /// </summary>
            private double? cessTaxPayable;
            private double? cessTaxPaidByCash;
            private double? cessTaxPaidByItcCess;
            private double? cessTotalTaxPaid;
            private double? cessDifference;
            /// <summary>
            /// Interest and late fee fields carry no ITC columns, only payable, cash, total and
            /// difference.
            /// </summary>
            private double? interestPayable;
            private double? interestPaidByCash;
            private double? interestTotalTaxPaid;
            private double? interestDifference;
            private double? lateFeesPayable;
            private double? lateFeesPaidByCash;
            private double? lateFeesTotalTaxPaid;
            private double? lateFeesDifference;
            /// <summary>
            /// Penalty and other amounts follow the same payable, cash, total and difference shape
            /// as interest and late fees.
            /// </summary>
            private double? penaltyPayable;
            private double? _penaltyPaidByCash;
            private double? _penaltyTotalTaxPaid;
            private double? _penaltyDifference;
            private double? _otherPayable;
            private double? _otherPaidByCash;
            private double? _otherTotalTaxPaid;
            private double? _otherDifference;
            /// <summary>
            /// Error text and code start null, like those in Table8OtherItcRelatedInfo.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;
            /// <summary>
            /// The handler list is kept out of field-based serialization that honours
            /// NonSerialized, so persisting or copying a row does not carry its subscribers.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            /// <summary>
            /// Key marks Id as the primary key column for data-annotation mapping. Being an int, it
            /// starts at 0 rather than null.
            /// </summary>
            [Key]
            public int Id
            {
                get { return id; }
                set
                {
                    // Integer equality here. Setting the same id again raises no notification, and
                    // a change from 0 to any other value does.
                    if (id == value)
                        return;
                    id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }

            /// <summary>
            /// Required marks the column as mandatory for data-annotation mapping and validation.
            /// Being a non-nullable int, the value is never null and is 0 until assigned.
            /// </summary>
            [Required]
            public int Gstr9Id
            {
                get { return gstr9Id; }
                set
                {
                    if (gstr9Id == value)
                        return;
                    gstr9Id = value;
                    OnPropertyChanged(nameof(Gstr9Id));
                }
            }

            /// <summary>
            /// Free-form string with no validation in the setter. Any value, including null and the
            /// empty string, is stored as given.
            /// </summary>
            public string ActionFlag
            {
                get { return actionFlag; }
                set
                {
                    if (actionFlag == value)
                        return;
                    actionFlag = value;
                    OnPropertyChanged(nameof(ActionFlag));
                }
            }

            /// <summary>
            /// Stored and notified like ActionFlag. The setter does not compute or verify this
            /// value from the other fields.
            /// </summary>
            public string CheckSum
            {
                get { return checkSum; }
                set
                {
                    if (checkSum == value)
                        return;
                    checkSum = value;
                    OnPropertyChanged(nameof(CheckSum));
                }
            }

            /// <summary>
            /// IGST amount payable. DefaultValue(0) is metadata only, so the field stays null until
            /// a value is set.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstTaxPayable
            {
                get { return igstTaxPayable; }
                set
                {
                    if (Nullable.Equals(igstTaxPayable, value))
                        return;
                    igstTaxPayable = value;
                    OnPropertyChanged(nameof(IgstTaxPayable));
                }
            }

            /// <summary>
            /// Paid by cash, stored independently of the payable and total amounts.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstTaxPaidByCash
            {
                get { return igstTaxPaidByCash; }
                set
                {
                    if (Nullable.Equals(igstTaxPaidByCash, value))
                        return;
                    igstTaxPaidByCash = value;
                    OnPropertyChanged(nameof(IgstTaxPaidByCash));
                }
            }

            /// <summary>
            /// The IGST group has one paid-by-ITC property per head. Each is stored and notified on
            /// its own.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstTaxPaidByItcCgst
            {
                get { return igstTaxPaidByItcCgst; }
                set
                {
                    if (Nullable.Equals(igstTaxPaidByItcCgst, value))
                        return;
                    igstTaxPaidByItcCgst = value;
                    OnPropertyChanged(nameof(IgstTaxPaidByItcCgst));
                }
            }

            [DefaultValue(0)]
            public double? IgstTaxPaidByItcSgst
            {
                get { return igstTaxPaidByItcSgst; }
                set
                {
                    if (Nullable.Equals(igstTaxPaidByItcSgst, value))
                        return;
                    igstTaxPaidByItcSgst = value;
                    OnPropertyChanged(nameof(IgstTaxPaidByItcSgst));
                }
            }

            [DefaultValue(0)]
            public double? IgstTaxPaidByItcIgst
            {
                get { return igstTaxPaidByItcIgst; }
                set
                {
                    if (Nullable.Equals(igstTaxPaidByItcIgst, value))
                        return;
                    igstTaxPaidByItcIgst = value;
                    OnPropertyChanged(nameof(IgstTaxPaidByItcIgst));
                }
            }

            /// <summary>
            /// The setter stores the total as given and does not add the cash and ITC columns. A
            /// caller that changes a component must also update this total if it needs to stay
            /// consistent.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstTotalTaxPaid
            {
                get { return igstTotalTaxPaid; }
                set
                {
                    if (Nullable.Equals(igstTotalTaxPaid, value))
                        return;
                    igstTotalTaxPaid = value;
                    OnPropertyChanged(nameof(IgstTotalTaxPaid));
                }
            }

            /// <summary>
            /// Also stored as given and not recomputed when the payable or the total changes.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstDifference
            {
                get { return igstDifference; }
                set
                {
                    if (Nullable.Equals(igstDifference, value))
                        return;
                    igstDifference = value;
                    OnPropertyChanged(nameof(IgstDifference));
                }
            }

            /// <summary>
            /// Start of the CGST properties, with the same compare, store and notify pattern as the
            /// IGST group.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstTaxPayable
            {
                get { return cgstTaxPayable; }
                set
                {
                    if (Nullable.Equals(cgstTaxPayable, value))
                        return;
                    cgstTaxPayable = value;
                    OnPropertyChanged(nameof(CgstTaxPayable));
                }
            }

            [DefaultValue(0)]
            public double? CgstTaxPaidByCash
            {
                get { return cgstTaxPaidByCash; }
                set
                {
                    if (Nullable.Equals(cgstTaxPaidByCash, value))
                        return;
                    cgstTaxPaidByCash = value;
                    OnPropertyChanged(nameof(CgstTaxPaidByCash));
                }
            }

            /// <summary>
            /// CGST paid through ITC. The CGST and IGST ITC columns each have their own property
            /// and notification.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstTaxPaidByItcCgst
            {
                get { return cgstTaxPaidByItcCgst; }
                set
                {
                    if (Nullable.Equals(cgstTaxPaidByItcCgst, value))
                        return;
                    cgstTaxPaidByItcCgst = value;
                    OnPropertyChanged(nameof(CgstTaxPaidByItcCgst));
                }
            }

            [DefaultValue(0)]
            public double? CgstTaxPaidByItcIgst
            {
                get { return cgstTaxPaidByItcIgst; }
                set
                {
                    if (Nullable.Equals(cgstTaxPaidByItcIgst, value))
                        return;
                    cgstTaxPaidByItcIgst = value;
                    OnPropertyChanged(nameof(CgstTaxPaidByItcIgst));
                }
            }

            [DefaultValue(0)]
            public double? CgstTotalTaxPaid
            {
                get { return cgstTotalTaxPaid; }
                set
                {
                    if (Nullable.Equals(cgstTotalTaxPaid, value))
                        return;
                    cgstTotalTaxPaid = value;
                    OnPropertyChanged(nameof(CgstTotalTaxPaid));
                }
            }

            [DefaultValue(0)]
            public double? CgstDifference
            {
                get { return cgstDifference; }
                set
                {
                    if (Nullable.Equals(cgstDifference, value))
                        return;
                    cgstDifference = value;
                    OnPropertyChanged(nameof(CgstDifference));
                }
            }

            /// <summary>
            /// Start of the SGST properties, which mirror the CGST group.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstTaxPayable
            {
                get { return sgstTaxPayable; }
                set
                {
                    if (Nullable.Equals(sgstTaxPayable, value))
                        return;
                    sgstTaxPayable = value;
                    OnPropertyChanged(nameof(SgstTaxPayable));
                }
            }

            [DefaultValue(0)]
            public double? SgstTaxPaidByCash
            {
                get { return sgstTaxPaidByCash; }
                set
                {
                    if (Nullable.Equals(sgstTaxPaidByCash, value))
                        return;
                    sgstTaxPaidByCash = value;
                    OnPropertyChanged(nameof(SgstTaxPaidByCash));
                }
            }

            [DefaultValue(0)]
            public double? SgstTaxPaidByItcSgst
            {
                get { return sgstTaxPaidByItcSgst; }
                set
                {
                    if (Nullable.Equals(sgstTaxPaidByItcSgst, value))
                        return;
                    sgstTaxPaidByItcSgst = value;
                    OnPropertyChanged(nameof(SgstTaxPaidByItcSgst));
                }
            }

            [DefaultValue(0)]
            public double? SgstTaxPaidByItcIgst
            {
                get { return sgstTaxPaidByItcIgst; }
                set
                {
                    if (Nullable.Equals(sgstTaxPaidByItcIgst, value))
                        return;
                    sgstTaxPaidByItcIgst = value;
                    OnPropertyChanged(nameof(SgstTaxPaidByItcIgst));
                }
            }

            /// <summary>
            /// Stored total. As in the other groups, nothing in this setter ties it to the cash or
            /// ITC columns.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstTotalTaxPaid
            {
                get { return sgstTotalTaxPaid; }
                set
                {
                    if (Nullable.Equals(sgstTotalTaxPaid, value))
                        return;
                    sgstTotalTaxPaid = value;
                    OnPropertyChanged(nameof(SgstTotalTaxPaid));
                }
            }

            [DefaultValue(0)]
            public double? SgstDifference
            {
                get { return sgstDifference; }
                set
                {
                    if (Nullable.Equals(sgstDifference, value))
                        return;
                    sgstDifference = value;
                    OnPropertyChanged(nameof(SgstDifference));
                }
            }

            /// <summary>
            /// Start of the cess properties. The single ITC property comes after the cash property.
            /// </summary>
            [DefaultValue(0)]
            public double? CessTaxPayable
            {
                get { return cessTaxPayable; }
                set
                {
                    if (Nullable.Equals(cessTaxPayable, value))
                        return;
                    cessTaxPayable = value;
                    OnPropertyChanged(nameof(CessTaxPayable));
                }
            }

            [DefaultValue(0)]
            public double? CessTaxPaidByCash
            {
                get { return cessTaxPaidByCash; }
                set
                {
                    if (Nullable.Equals(cessTaxPaidByCash, value))
                        return;
                    cessTaxPaidByCash = value;
                    OnPropertyChanged(nameof(CessTaxPaidByCash));
                }
            }

            [DefaultValue(0)]
            public double? CessTaxPaidByItcCess
            {
                get { return cessTaxPaidByItcCess; }
                set
                {
                    if (Nullable.Equals(cessTaxPaidByItcCess, value))
                        return;
                    cessTaxPaidByItcCess = value;
                    OnPropertyChanged(nameof(CessTaxPaidByItcCess));
                }
            }

            [DefaultValue(0)]
            public double? CessTotalTaxPaid
            {
                get { return cessTotalTaxPaid; }
                set
                {
                    if (Nullable.Equals(cessTotalTaxPaid, value))
                        return;
                    cessTotalTaxPaid = value;
                    OnPropertyChanged(nameof(CessTotalTaxPaid));
                }
            }

            [DefaultValue(0)]
            public double? CessDifference
            {
                get { return cessDifference; }
                set
                {
                    if (Nullable.Equals(cessDifference, value))
                        return;
                    cessDifference = value;
                    OnPropertyChanged(nameof(CessDifference));
                }
            }

            /// <summary>
            /// Start of the interest properties, covering payable, cash, total and difference.
            /// </summary>
            [DefaultValue(0)]
            public double? InterestPayable
            {
                get { return interestPayable; }
                set
                {
                    if (Nullable.Equals(interestPayable, value))
                        return;
                    interestPayable = value;
                    OnPropertyChanged(nameof(InterestPayable));
                }
            }

            [DefaultValue(0)]
            public double? InterestPaidByCash
            {
                get { return interestPaidByCash; }
                set
                {
                    if (Nullable.Equals(interestPaidByCash, value))
                        return;
                    interestPaidByCash = value;
                    OnPropertyChanged(nameof(InterestPaidByCash));
                }
            }

            [DefaultValue(0)]
            public double? InterestTotalTaxPaid
            {
                get { return interestTotalTaxPaid; }
                set
                {
                    if (Nullable.Equals(interestTotalTaxPaid, value))
                        return;
                    interestTotalTaxPaid = value;
                    OnPropertyChanged(nameof(InterestTotalTaxPaid));
                }
            }

            [DefaultValue(0)]
            public double? InterestDifference
            {
                get { return interestDifference; }
                set
                {
                    if (Nullable.Equals(interestDifference, value))
                        return;
                    interestDifference = value;
                    OnPropertyChanged(nameof(InterestDifference));
                }
            }

            /// <summary>
            /// Start of the late fee properties, which keep the same change check.
            /// </summary>
            [DefaultValue(0)]
            public double? LateFeesPayable
            {
                get { return lateFeesPayable; }
                set
                {
                    if (Nullable.Equals(lateFeesPayable, value))
                        return;
                    lateFeesPayable = value;
                    OnPropertyChanged(nameof(LateFeesPayable));
                }
            }

            [DefaultValue(0)]
            public double? LateFeesPaidByCash
            {
                get { return lateFeesPaidByCash; }
                set
                {
                    if (Nullable.Equals(lateFeesPaidByCash, value))
                        return;
                    lateFeesPaidByCash = value;
                    OnPropertyChanged(nameof(LateFeesPaidByCash));
                }
            }

            /// <summary>
            /// Unlike its neighbours, this property has no DefaultValue attribute, so
            /// metadata-driven consumers see no declared default. At runtime it still starts null
            /// like the rest.
            /// </summary>
            public double? LateFeesTotalTaxPaid
            {
                get { return lateFeesTotalTaxPaid; }
                set
                {
                    if (Nullable.Equals(lateFeesTotalTaxPaid, value))
                        return;
                    lateFeesTotalTaxPaid = value;
                    OnPropertyChanged(nameof(LateFeesTotalTaxPaid));
                }
            }

            /// <summary>
            /// No DefaultValue attribute either. Its behaviour is otherwise the same as the other
            /// amount properties.
            /// </summary>
            public double? LateFeesDifference
            {
                get { return lateFeesDifference; }
                set
                {
                    if (Nullable.Equals(lateFeesDifference, value))
                        return;
                    lateFeesDifference = value;
                    OnPropertyChanged(nameof(LateFeesDifference));
                }
            }

            /// <summary>
            /// Penalty amount payable, with the same DefaultValue metadata and change check as the
            /// other amounts.
            /// </summary>
            [DefaultValue(0)]
            public double? PenaltyPayable
            {
                get { return penaltyPayable; }
                set
                {
                    // For example, setting 100.0 twice raises one notification, and setting null
                    // afterwards raises a second one, because a value and null are unequal.
                    if (Nullable.Equals(penaltyPayable, value))
                        return;
                    penaltyPayable = value;
                    OnPropertyChanged(nameof(PenaltyPayable));
                }
            }
        }
    }
}
