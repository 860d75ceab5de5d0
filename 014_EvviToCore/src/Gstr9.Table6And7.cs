/*
 * Declares two nested data classes of Gstr9 that store per-head amounts as nullable doubles, plus
 * a few string and integer fields, behind properties that raise change notifications. Every setter
 * follows the same path: it compares the incoming value with its backing field, returns at once
 * when they are equal, and otherwise stores the value and calls OnPropertyChanged with the
 * property's name as a literal string. The Table 6 class declares its own PropertyChanged event
 * and raiser. The Table 7 class carries entity-mapping attributes that tie it to a named table
 * with an integer key. No property reads, computes or checks any other, so every total and
 * sub-total holds only what a caller assigned.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr9 : INotifyPropertyChanged
    {
        #region Table 6: Details Of ITC Availed During FY
        public partial class Table6DetailsOfItcAvailedDuringFY : INotifyPropertyChanged
        {
            /// <summary>
            /// The backing field starts as null, not 0. The DefaultValue attribute on the property
            /// below is only metadata that designers and serializers can read, and it does not
            /// initialize the field.
            /// </summary>
            private Double? _OtherItcIgst;
            [DefaultValue(0)]
            public Double? OtherItcIgst
            {
                get { return _OtherItcIgst; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and null versus any number as
                    // unequal. Going from null to 0 therefore still raises a notification. For
                    // example, with the field at 12.5, assigning 12.5 returns here, while
                    // assigning 13 stores 13 and raises one OtherItcIgst event.
                    if (Nullable.Equals(_OtherItcIgst, value))
                        return;
                    // The field is written before the event is raised, so a handler that reads the
                    // property back during the notification sees the new value rather than the old
                    // one.
                    _OtherItcIgst = value;
                    // The name is passed as a literal string, so it must match the property name
                    // exactly. If the property is renamed and this string is not, bound listeners
                    // keep waiting on a name that is never raised.
                    OnPropertyChanged("OtherItcIgst");
                }
            }
            /// <summary>
            /// The Cess amount for the same row uses the same null-start, compare, store and notify
            /// pattern as the Igst amount above.
            /// </summary>
            private Double? _OtherItcCess;
            [DefaultValue(0)]
            public Double? OtherItcCess
            {
                get { return _OtherItcCess; }
                set
                {
                    // Like every numeric setter here, there is no range check: negative, zero, NaN
                    // or infinite values are stored as given. Two NaN values compare equal through
                    // Nullable.Equals, so repeating NaN raises nothing.
                    if (Nullable.Equals(_OtherItcCess, value))
                        return;
                    _OtherItcCess = value;
                    OnPropertyChanged("OtherItcCess");
                }
            }
            /// <summary>
            /// The KtoM sub-total fields are plain storage. Nothing in this class adds other
            /// amounts into them, so they change only when a caller assigns them, and they are not
            /// refreshed when related amounts change.
            /// </summary>
            private Double? _SubTotalKtoMCgst;
            [DefaultValue(0)]
            public Double? SubTotalKtoMCgst
            {
                get { return _SubTotalKtoMCgst; }
                set
                {
                    // Assigning null to a field that already holds a number counts as a change
                    // here, so clearing a value raises a notification just as setting one does.
                    if (Nullable.Equals(_SubTotalKtoMCgst, value))
                        return;
                    _SubTotalKtoMCgst = value;
                    OnPropertyChanged("SubTotalKtoMCgst");
                }
            }
            private Double? _SubTotalKtoMSgst;
            [DefaultValue(0)]
            public Double? SubTotalKtoMSgst
            {
                get { return _SubTotalKtoMSgst; }
                set
                {
                    if (Nullable.Equals(_SubTotalKtoMSgst, value))
                        return;
                    _SubTotalKtoMSgst = value;
                    OnPropertyChanged("SubTotalKtoMSgst");
                }
            }
            /// <summary>
            /// The Igst sub-total follows the same rules as the Cgst and Sgst sub-totals above: it
            /// is stored, compared and notified independently of them.
            /// </summary>
            private Double? _SubTotalKtoMIgst;
            [DefaultValue(0)]
            public Double? SubTotalKtoMIgst
            {
                get { return _SubTotalKtoMIgst; }
                set
                {
                    if (Nullable.Equals(_SubTotalKtoMIgst, value))
                        return;
                    _SubTotalKtoMIgst = value;
                    OnPropertyChanged("SubTotalKtoMIgst");
                }
            }
            private Double? _SubTotalKtoMCess;
            [DefaultValue(0)]
            public Double? SubTotalKtoMCess
            {
                get { return _SubTotalKtoMCess; }
                set
                {
                    if (Nullable.Equals(_SubTotalKtoMCess, value))
                        return;
                    _SubTotalKtoMCess = value;
                    OnPropertyChanged("SubTotalKtoMCess");
                }
            }
            /// <summary>
            /// The availed totals are also independent fields rather than calculated properties. A
            /// caller that changes one of the amounts above must assign the matching total itself
            /// if the two need to agree.
            /// </summary>
            private Double? _TotalItcAvailedCgst;
            [DefaultValue(0)]
            public Double? TotalItcAvailedCgst
            {
                get { return _TotalItcAvailedCgst; }
                set
                {
                    // An unchanged total raises no event, so listeners that refresh only on
                    // notifications keep their last value when a recomputed total happens to be
                    // the same.
                    if (Nullable.Equals(_TotalItcAvailedCgst, value))
                        return;
                    _TotalItcAvailedCgst = value;
                    OnPropertyChanged("TotalItcAvailedCgst");
                }
            }
            private Double? _TotalItcAvailedSgst;
            [DefaultValue(0)]
            public Double? TotalItcAvailedSgst
            {
                get { return _TotalItcAvailedSgst; }
                set
                {
                    if (Nullable.Equals(_TotalItcAvailedSgst, value))
                        return;
                    _TotalItcAvailedSgst = value;
                    OnPropertyChanged("TotalItcAvailedSgst");
                }
            }
            private Double? _TotalItcAvailedIgst;
            [DefaultValue(0)]
            public Double? TotalItcAvailedIgst
            {
                get { return _TotalItcAvailedIgst; }
                set
                {
                    if (Nullable.Equals(_TotalItcAvailedIgst, value))
                        return;
                    _TotalItcAvailedIgst = value;
                    OnPropertyChanged("TotalItcAvailedIgst");
                }
            }
            private Double? _TotalItcAvailedCess;
            [DefaultValue(0)]
            public Double? TotalItcAvailedCess
            {
                get { return _TotalItcAvailedCess; }
                set
                {
                    if (Nullable.Equals(_TotalItcAvailedCess, value))
                        return;
                    _TotalItcAvailedCess = value;
                    OnPropertyChanged("TotalItcAvailedCess");
                }
            }
            /// <summary>
            /// ErrorMessage has no DefaultValue attribute and starts as null, so it reads as null
            /// until a caller sets it.
            /// </summary>
            private String _ErrorMessage;
            public String ErrorMessage
            {
                get { return _ErrorMessage; }
                set
                {
                    // The ordinal comparison matches strings by exact character codes. Null and an
                    // empty string count as different, and so do "a" and "A", so each of those
                    // switches raises a notification.
                    if (String.Equals(_ErrorMessage, value, StringComparison.Ordinal))
                        return;
                    _ErrorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
            /// <summary>
            /// ErrorCode is stored independently of ErrorMessage. Setting one does not clear or
            /// change the other, so a caller resetting an error state has to assign both.
            /// </summary>
            private String _ErrorCode;
            public String ErrorCode
            {
                get { return _ErrorCode; }
                set
                {
                    if (String.Equals(_ErrorCode, value, StringComparison.Ordinal))
                        return;
                    _ErrorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            #region INotifyPropertyChanged Implementation
            /// <summary>
            /// The field: target puts NonSerialized on the event's hidden delegate field. Binary
            /// serialization of a row then skips its subscribers instead of trying to serialize the
            /// listening objects as well.
            /// </summary>
            [field: NonSerialized]public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// The method is public and virtual, so any code can raise a notification for any name,
            /// and a derived class can override it to add behavior around every property change.
            /// </summary>
            public virtual void OnPropertyChanged(String propertyName)
            {
                // The handler is copied to a local first. If the last subscriber detaches on
                // another thread between the null check and the call, the call still uses the
                // copied delegate instead of a null one.
                var propertyChangedHandler = PropertyChanged;

                // When nothing is subscribed, nothing is raised and no event argument object is
                // created, so property sets cost only the comparison and the store.
                if (propertyChangedHandler != null)
                    propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }
        #endregion
        #region Table 7: Details Of ITC Reversed And Ineligible ITC
        [Table("FormGSTR9Table7")]
        public partial class Table7DetailsOfItcReversedAndIneligibleItc : INotifyPropertyChanged
        {
            /// <summary>
            /// Table7Id is marked with the Key attribute, so entity mapping treats it as the
            /// primary key of the table named on the class. Its value starts at 0.
            /// </summary>
            private Int32 _Table7Id;
            [Key]
            public Int32 Table7Id
            {
                get { return _Table7Id; }
                set
                {
                    // Integer equality is exact, so re-assigning the same key raises nothing.
                    // Changing it from 0 to 5 stores 5 and raises one Table7Id event.
                    if (_Table7Id == value)
                        return;
                    _Table7Id = value;
                    OnPropertyChanged("Table7Id");
                }
            }
            /// <summary>
            /// Gstr9Id carries the Required attribute. Because Int32 cannot be null, an unassigned
            /// value is 0 rather than missing, and a Required check on it does not catch that case.
            /// </summary>
            private Int32 _Gstr9Id;
            [Required]
            public Int32 Gstr9Id
            {
                get { return _Gstr9Id; }
                set
                {
                    if (_Gstr9Id == value)
                        return;
                    _Gstr9Id = value;
                    OnPropertyChanged("Gstr9Id");
                }
            }
            /// <summary>
            /// ActionFlag accepts any string, including null. No set of allowed values is enforced
            /// here, and the comparison below is ordinal, so a change in letter case alone counts
            /// as a change.
            /// </summary>
            private String _ActionFlag;
            public String ActionFlag
            {
                get { return _ActionFlag; }
                set
                {
                    if (String.Equals(_ActionFlag, value, StringComparison.Ordinal))
                        return;
                    _ActionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }
            /// <summary>
            /// CheckSum is stored exactly as given. Nothing in this class computes or verifies it
            /// against the other fields, and it is not updated when they change.
            /// </summary>
            private String _CheckSum;
            public String CheckSum
            {
                get { return _CheckSum; }
                set
                {
                    if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                        return;
                    _CheckSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }
            /// <summary>
            /// Each Rule37 property holds one tax head of a single row. It starts as null, with
            /// DefaultValue serving only as metadata, and raises its own notification independently
            /// of the other heads.
            /// </summary>
            private Double? _Rule37Cgst;
            [DefaultValue(0)]
            public Double? Rule37Cgst
            {
                get { return _Rule37Cgst; }
                set
                {
                    if (Nullable.Equals(_Rule37Cgst, value))
                        return;
                    _Rule37Cgst = value;
                    OnPropertyChanged("Rule37Cgst");
                }
            }
            private Double? _Rule37Sgst;
            [DefaultValue(0)]
            public Double? Rule37Sgst
            {
                get { return _Rule37Sgst; }
                set
                {
                    if (Nullable.Equals(_Rule37Sgst, value))
                        return;
                    _Rule37Sgst = value;
                    OnPropertyChanged("Rule37Sgst");
                }
            }
            private Double? _Rule37Igst;
            [DefaultValue(0)]
            public Double? Rule37Igst
            {
                get { return _Rule37Igst; }
                set
                {
                    if (Nullable.Equals(_Rule37Igst, value))
                        return;
                    _Rule37Igst = value;
                    OnPropertyChanged("Rule37Igst");
                }
            }
            private Double? _Rule37Cess;
            [DefaultValue(0)]
            public Double? Rule37Cess
            {
                get { return _Rule37Cess; }
                set
                {
                    if (Nullable.Equals(_Rule37Cess, value))
                        return;
                    _Rule37Cess = value;
                    OnPropertyChanged("Rule37Cess");
                }
            }
            /// <summary>
            /// The Rule37A group repeats the four-head layout of Rule37. Setting a Rule37A head has
            /// no effect on the matching Rule37 head, and the reverse holds as well.
            /// </summary>
            private Double? _Rule37ACgst;
            [DefaultValue(0)]
            public Double? Rule37ACgst
            {
                get { return _Rule37ACgst; }
                set
                {
                    if (Nullable.Equals(_Rule37ACgst, value))
                        return;
                    _Rule37ACgst = value;
                    OnPropertyChanged("Rule37ACgst");
                }
            }
            private Double? _Rule37ASgst;
            [DefaultValue(0)]
            public Double? Rule37ASgst
            {
                get { return _Rule37ASgst; }
                set
                {
                    if (Nullable.Equals(_Rule37ASgst, value))
                        return;
                    _Rule37ASgst = value;
                    OnPropertyChanged("Rule37ASgst");
                }
            }
            private Double? _Rule37AIgst;
            [DefaultValue(0)]
            public Double? Rule37AIgst
            {
                get { return _Rule37AIgst; }
                set
                {
                    if (Nullable.Equals(_Rule37AIgst, value))
                        return;
                    _Rule37AIgst = value;
                    OnPropertyChanged("Rule37AIgst");
                }
            }
            private Double? _Rule37ACess;
            [DefaultValue(0)]
            public Double? Rule37ACess
            {
                get { return _Rule37ACess; }
                set
                {
                    if (Nullable.Equals(_Rule37ACess, value))
                        return;
                    _Rule37ACess = value;
                    OnPropertyChanged("Rule37ACess");
                }
            }
            /// <summary>
            /// The Rule38, Rule39, Rule42 and Rule43 groups each use the same four heads: Cgst,
            /// Sgst, Igst and Cess. Each property is an independent nullable field with its own
            /// change notification.
            /// </summary>
            private Double? _Rule38Cgst;
            [DefaultValue(0)]
            public Double? Rule38Cgst
            {
                get { return _Rule38Cgst; }
                set
                {
                    if (Nullable.Equals(_Rule38Cgst, value))
                        return;
                    _Rule38Cgst = value;
                    OnPropertyChanged("Rule38Cgst");
                }
            }
            private Double? _Rule38Sgst;
            [DefaultValue(0)]
            public Double? Rule38Sgst
            {
                get { return _Rule38Sgst; }
                set
                {
                    if (Nullable.Equals(_Rule38Sgst, value))
                        return;
                    _Rule38Sgst = value;
                    OnPropertyChanged("Rule38Sgst");
                }
            }
            private Double? _Rule38Igst;
            [DefaultValue(0)]
            public Double? Rule38Igst
            {
                get { return _Rule38Igst; }
                set
                {
                    if (Nullable.Equals(_Rule38Igst, value))
                        return;
                    _Rule38Igst = value;
                    OnPropertyChanged("Rule38Igst");
                }
            }
            private Double? _Rule38Cess;
            [DefaultValue(0)]
            public Double? Rule38Cess
            {
                get { return _Rule38Cess; }
                set
                {
                    if (Nullable.Equals(_Rule38Cess, value))
                        return;
                    _Rule38Cess = value;
                    OnPropertyChanged("Rule38Cess");
                }
            }
            private Double? _Rule39Cgst;
            [DefaultValue(0)]
            public Double? Rule39Cgst
            {
                get { return _Rule39Cgst; }
                set
                {
                    if (Nullable.Equals(_Rule39Cgst, value))
                        return;
                    _Rule39Cgst = value;
                    OnPropertyChanged("Rule39Cgst");
                }
            }
            private Double? _Rule39Sgst;
            [DefaultValue(0)]
            public Double? Rule39Sgst
            {
                get { return _Rule39Sgst; }
                set
                {
                    if (Nullable.Equals(_Rule39Sgst, value))
                        return;
                    _Rule39Sgst = value;
                    OnPropertyChanged("Rule39Sgst");
                }
            }
            private Double? _Rule39Igst;
            [DefaultValue(0)]
            public Double? Rule39Igst
            {
                get { return _Rule39Igst; }
                set
                {
                    if (Nullable.Equals(_Rule39Igst, value))
                        return;
                    _Rule39Igst = value;
                    OnPropertyChanged("Rule39Igst");
                }
            }
            private Double? _Rule39Cess;
            [DefaultValue(0)]
            public Double? Rule39Cess
            {
                get { return _Rule39Cess; }
                set
                {
                    if (Nullable.Equals(_Rule39Cess, value))
                        return;
                    _Rule39Cess = value;
                    OnPropertyChanged("Rule39Cess");
                }
            }
            /// <summary>
            /// As with the other groups, nothing here is summed into TotalItcReversed. Changing a
            /// Rule42 head leaves the totals as they were until a caller assigns them.
            /// </summary>
            private Double? _Rule42Cgst;
            [DefaultValue(0)]
            public Double? Rule42Cgst
            {
                get { return _Rule42Cgst; }
                set
                {
                    if (Nullable.Equals(_Rule42Cgst, value))
                        return;
                    _Rule42Cgst = value;
                    OnPropertyChanged("Rule42Cgst");
                }
            }
            private Double? _Rule42Sgst;
            [DefaultValue(0)]
            public Double? Rule42Sgst
            {
                get { return _Rule42Sgst; }
                set
                {
                    if (Nullable.Equals(_Rule42Sgst, value))
                        return;
                    _Rule42Sgst = value;
                    OnPropertyChanged("Rule42Sgst");
                }
            }
            private Double? _Rule42Igst;
            [DefaultValue(0)]
            public Double? Rule42Igst
            {
                get { return _Rule42Igst; }
                set
                {
                    if (Nullable.Equals(_Rule42Igst, value))
                        return;
                    _Rule42Igst = value;
                    OnPropertyChanged("Rule42Igst");
                }
            }
            private Double? _Rule42Cess;
            [DefaultValue(0)]
            public Double? Rule42Cess
            {
                get { return _Rule42Cess; }
                set
                {
                    if (Nullable.Equals(_Rule42Cess, value))
                        return;
                    _Rule42Cess = value;
                    OnPropertyChanged("Rule42Cess");
                }
            }
            private Double? _Rule43Cgst;
            [DefaultValue(0)]
            public Double? Rule43Cgst
            {
                get { return _Rule43Cgst; }
                set
                {
                    if (Nullable.Equals(_Rule43Cgst, value))
                        return;
                    _Rule43Cgst = value;
                    OnPropertyChanged("Rule43Cgst");
                }
            }
            private Double? _Rule43Sgst;
            [DefaultValue(0)]
            public Double? Rule43Sgst
            {
                get { return _Rule43Sgst; }
                set
                {
                    if (Nullable.Equals(_Rule43Sgst, value))
                        return;
                    _Rule43Sgst = value;
                    OnPropertyChanged("Rule43Sgst");
                }
            }
            private Double? _Rule43Igst;
            [DefaultValue(0)]
            public Double? Rule43Igst
            {
                get { return _Rule43Igst; }
                set
                {
                    if (Nullable.Equals(_Rule43Igst, value))
                        return;
                    _Rule43Igst = value;
                    OnPropertyChanged("Rule43Igst");
                }
            }
            private Double? _Rule43Cess;
            [DefaultValue(0)]
            public Double? Rule43Cess
            {
                get { return _Rule43Cess; }
                set
                {
                    if (Nullable.Equals(_Rule43Cess, value))
                        return;
                    _Rule43Cess = value;
                    OnPropertyChanged("Rule43Cess");
                }
            }
            /// <summary>
            /// The Sec17 group also has four heads and follows the same compare, store and notify
            /// steps as the rule groups above it.
            /// </summary>
            private Double? _Sec17Cgst;
            [DefaultValue(0)]
            public Double? Sec17Cgst
            {
                get { return _Sec17Cgst; }
                set
                {
                    if (Nullable.Equals(_Sec17Cgst, value))
                        return;
                    _Sec17Cgst = value;
                    OnPropertyChanged("Sec17Cgst");
                }
            }
            private Double? _Sec17Sgst;
            [DefaultValue(0)]
            public Double? Sec17Sgst
            {
                get { return _Sec17Sgst; }
                set
                {
                    if (Nullable.Equals(_Sec17Sgst, value))
                        return;
                    _Sec17Sgst = value;
                    OnPropertyChanged("Sec17Sgst");
                }
            }
            private Double? _Sec17Igst;
            [DefaultValue(0)]
            public Double? Sec17Igst
            {
                get { return _Sec17Igst; }
                set
                {
                    if (Nullable.Equals(_Sec17Igst, value))
                        return;
                    _Sec17Igst = value;
                    OnPropertyChanged("Sec17Igst");
                }
            }
            private Double? _Sec17Cess;
            [DefaultValue(0)]
            public Double? Sec17Cess
            {
                get { return _Sec17Cess; }
                set
                {
                    if (Nullable.Equals(_Sec17Cess, value))
                        return;
                    _Sec17Cess = value;
                    OnPropertyChanged("Sec17Cess");
                }
            }
            /// <summary>
            /// The Tran1 and Tran2 reversal credits each have only Cgst and Sgst properties, not
            /// all four heads, so code that walks every group head by head must handle these two
            /// groups separately.
            /// </summary>
            private Double? _ReversalTran1CreditCgst;
            [DefaultValue(0)]
            public Double? ReversalTran1CreditCgst
            {
                get { return _ReversalTran1CreditCgst; }
                set
                {
                    if (Nullable.Equals(_ReversalTran1CreditCgst, value))
                        return;
                    _ReversalTran1CreditCgst = value;
                    OnPropertyChanged("ReversalTran1CreditCgst");
                }
            }
            private Double? _ReversalTran1CreditSgst;
            [DefaultValue(0)]
            public Double? ReversalTran1CreditSgst
            {
                get { return _ReversalTran1CreditSgst; }
                set
                {
                    if (Nullable.Equals(_ReversalTran1CreditSgst, value))
                        return;
                    _ReversalTran1CreditSgst = value;
                    OnPropertyChanged("ReversalTran1CreditSgst");
                }
            }
            /// <summary>
            /// The Tran2 credit follows the same two-head layout as Tran1 and is stored
            /// independently of it.
            /// </summary>
            private Double? _ReversalTran2CreditCgst;
            [DefaultValue(0)]
            public Double? ReversalTran2CreditCgst
            {
                get { return _ReversalTran2CreditCgst; }
                set
                {
                    if (Nullable.Equals(_ReversalTran2CreditCgst, value))
                        return;
                    _ReversalTran2CreditCgst = value;
                    OnPropertyChanged("ReversalTran2CreditCgst");
                }
            }
            private Double? _ReversalTran2CreditSgst;
            [DefaultValue(0)]
            public Double? ReversalTran2CreditSgst
            {
                get { return _ReversalTran2CreditSgst; }
                set
                {
                    if (Nullable.Equals(_ReversalTran2CreditSgst, value))
                        return;
                    _ReversalTran2CreditSgst = value;
                    OnPropertyChanged("ReversalTran2CreditSgst");
                }
            }
            /// <summary>
            /// The reversed totals are plain stored values. The class does not add up the rule,
            /// Sec17 or reversal credit groups into them, so they agree with those groups only if
            /// callers keep them in step.
            /// </summary>
            private Double? _TotalItcReversedCgst;
            [DefaultValue(0)]
            public Double? TotalItcReversedCgst
            {
                get { return _TotalItcReversedCgst; }
                set
                {
                    if (Nullable.Equals(_TotalItcReversedCgst, value))
                        return;
                    _TotalItcReversedCgst = value;
                    OnPropertyChanged("TotalItcReversedCgst");
                }
            }
            private Double? _TotalItcReversedSgst;
            [DefaultValue(0)]
            public Double? TotalItcReversedSgst
            {
                get { return _TotalItcReversedSgst; }
                set
                {
                    if (Nullable.Equals(_TotalItcReversedSgst, value))
                        return;
                    _TotalItcReversedSgst = value;
                    OnPropertyChanged("TotalItcReversedSgst");
                }
            }
            /// <summary>
            /// The Igst and Cess reversed totals still exist even though the Tran1 and Tran2 groups
            /// have no Igst or Cess heads. Any sum a caller builds for these two heads draws only
            /// from the four-head groups.
            /// </summary>
            private Double? _TotalItcReversedIgst;
            [DefaultValue(0)]
            public Double? TotalItcReversedIgst
            {
                get { return _TotalItcReversedIgst; }
                set
                {
                    if (Nullable.Equals(_TotalItcReversedIgst, value))
                        return;
                    _TotalItcReversedIgst = value;
                    OnPropertyChanged("TotalItcReversedIgst");
                }
            }
            private Double? _TotalItcReversedCess;
            [DefaultValue(0)]
            public Double? TotalItcReversedCess
            {
                get { return _TotalItcReversedCess; }
                set
                {
                    if (Nullable.Equals(_TotalItcReversedCess, value))
                        return;
                    _TotalItcReversedCess = value;
                    OnPropertyChanged("TotalItcReversedCess");
                }
            }
            /// <summary>
            /// The net available amounts are likewise assigned rather than derived. For example,
            /// the class does not compute net Cgst as availed minus reversed, so a value of 100
            /// stays 100 after TotalItcReversedCgst changes.
            /// </summary>
            private Double? _NetItcAvailableCgst;
            [DefaultValue(0)]
            public Double? NetItcAvailableCgst
            {
                get { return _NetItcAvailableCgst; }
                set
                {
                    if (Nullable.Equals(_NetItcAvailableCgst, value))
                        return;
                    _NetItcAvailableCgst = value;
                    OnPropertyChanged("NetItcAvailableCgst");
                }
            }
            private Double? _NetItcAvailableSgst;
            [DefaultValue(0)]
            public Double? NetItcAvailableSgst
            {
                get { return _NetItcAvailableSgst; }
                set
                {
                    if (Nullable.Equals(_NetItcAvailableSgst, value))
                        return;
                    _NetItcAvailableSgst = value;
                    OnPropertyChanged("NetItcAvailableSgst");
                }
            }
            private Double? _NetItcAvailableIgst;
            [DefaultValue(0)]
            public Double? NetItcAvailableIgst
            {
                get { return _NetItcAvailableIgst; }
                set
                {
                    if (Nullable.Equals(_NetItcAvailableIgst, value))
                        return;
                    _NetItcAvailableIgst = value;
                    OnPropertyChanged("NetItcAvailableIgst");
                }
            }
            private Double? _NetItcAvailableCess;
            [DefaultValue(0)]
            public Double? NetItcAvailableCess
            {
                get { return _NetItcAvailableCess; }
                set
                {
                    if (Nullable.Equals(_NetItcAvailableCess, value))
                        return;
                    _NetItcAvailableCess = value;
                    OnPropertyChanged("NetItcAvailableCess");
                }
            }
            /// <summary>
            /// These error fields start as null, like the error fields of the Table 6 row.
            /// </summary>
            private String _ErrorMessage;
            private String _ErrorCode;
            /// <summary>
            /// The collection field starts as null and holds Table7OtherReversal items in an
            /// ObservableCollection. Once it is created, that type raises its own collection-change
            /// events when items are added, removed or replaced, separately from PropertyChanged.
            /// </summary>
            private ObservableCollection<Table7OtherReversal> _Table7OtherReversals;
        }
        #endregion
    }
}
