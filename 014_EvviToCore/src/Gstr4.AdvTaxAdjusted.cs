/*
 * Defines change-notifying row classes nested in Gstr4 that hold tax amounts, place-of-supply and
 * supply-type text, rates, error text and an int validation flag beside most values. AdvTaxAdj and
 * AdvTaxAdjAmedment are mapped to named tables through Table attributes, with Id as the Key. Every
 * setter shown first compares the incoming value with its backing field. Only when they differ
 * does it store the value and then call OnPropertyChanged with the property's name, which invokes
 * the PropertyChanged subscribers synchronously. Each ValidationFlag property is NotMapped, so
 * those ints live only in memory, while amounts, keys and error text carry no such attribute. No
 * setter checks ranges or computes one field from another.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace EvviTo.Core
{
    public partial class Gstr4 : INotifyPropertyChanged
    {
        #region Sub Tables
        #region table AdvTaxPaidAmedment

        /// <summary>
        /// Gstr4 AdvTaxPaidAmedment
        /// </summary>
        public partial class AdvTaxPaidAmedment : INotifyPropertyChanged
        {
            /// <summary>
            ///Property CGSTAmt
            ///</summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                // Returns the stored field directly. The DefaultValue attribute above is only
                // metadata for designers and serializers and does not initialise anything, so the
                // value read here is whatever was last assigned.
                get { return _cGSTAmt; }
                set
                {
                    // Raises only when Equals reports a difference, so assigning the same amount
                    // twice notifies listeners once.
                    if ((_cGSTAmt.Equals(value) != true))
                    {
                        // The field is written before the notification, so a handler that reads
                        // CGSTAmt back sees the new amount rather than the old one.
                        _cGSTAmt = value;
                        this.OnPropertyChanged("CGSTAmt");
                    }
                }
            }

            /// <summary>
            ///Property CGSTAmtValidationFlag
            ///</summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                // Flag kept beside CGSTAmt. Because it is NotMapped, Entity Framework neither
                // writes nor reads it, and a row loaded from the store starts with the type's
                // default.
                get { return _cGSTAmtValidationFlag; }
                set
                {
                    // Setting 3 over 3 is silent, while setting 0 over 3 raises
                    // CGSTAmtValidationFlag. Bound views therefore refresh only on real changes.
                    if ((_cGSTAmtValidationFlag.Equals(value) != true))
                    {
                        _cGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property SGSTAmt
            ///</summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                // Reads xcg, the field this property both returns and writes. SGSTAmt has no other
                // logic, so the two always hold the same value.
                get { return xcg; }
                set
                {
                    // Same change test as CGSTAmt: assigning 12.5 after 12.5 compares equal and
                    // raises nothing, while a different amount raises SGSTAmt once.
                    if ((xcg.Equals(value) != true))
                    {
                        // Stored before raising, so listeners reading SGSTAmt inside their handler
                        // get the value just assigned.
                        xcg = value;
                        this.OnPropertyChanged("SGSTAmt");
                    }
                }
            }

            /// <summary>
            ///Property SGSTAmtValidationFlag
            ///</summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                // Returns the flag kept beside SGSTAmt. Nothing in these setters ties the two
                // together, so changing SGSTAmt leaves this flag as it was.
                get { return _sGSTAmtValidationFlag; }
                set
                {
                    // Only an unequal value raises SGSTAmtValidationFlag, so a handler that writes
                    // back the same flag does not set off another round of notifications.
                    if ((_sGSTAmtValidationFlag.Equals(value) != true))
                    {
                        _sGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property InvCessAmt
            ///</summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                // InvCessAmt is returned as stored and is not added into TotalAmount anywhere in
                // this class.
                get { return _invCessAmt; }
                set
                {
                    // Notifies only on an Equals difference. Callers that need listeners to
                    // refresh must assign a value that actually differs.
                    if ((_invCessAmt.Equals(value) != true))
                    {
                        _invCessAmt = value;
                        this.OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            /// <summary>
            ///Property InvCessAmtValidationFlag
            ///</summary>
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                // Flag for InvCessAmt. Like the other flags, it is excluded from mapping by
                // NotMapped.
                get { return _invCessAmtValidationFlag; }
                set
                {
                    // Skips the event when the flag is unchanged, so setting it from inside a
                    // PropertyChanged handler to the same value does not recurse.
                    if ((_invCessAmtValidationFlag.Equals(value) != true))
                    {
                        _invCessAmtValidationFlag = value;
                        this.OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property TotalAmount
            ///</summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                // Returns xck as assigned. TotalAmount is independent of the other amounts here:
                // assigning 10, 10 and 2 to CGSTAmt, SGSTAmt and InvCessAmt leaves it unchanged
                // until a caller sets 22 itself.
                get { return xck; }
                set
                {
                    // The change test decides by Equals alone, so any value that Equals reports as
                    // different, however close, raises TotalAmount.
                    if ((xck.Equals(value) != true))
                    {
                        xck = value;
                        this.OnPropertyChanged("TotalAmount");
                    }
                }
            }

            /// <summary>
            ///Property ErrorMessage
            ///</summary>
            public string ErrorMessage
            {
                // Returns the last message set on this row.
                get { return _errorMessage; }
                set
                {
                    // Ordinal comparison is per character and case-sensitive, so "Error" over
                    // "error" raises ErrorMessage. Null versus an empty string counts as
                    // different, while null over null is silent.
                    if (!string.Equals(_errorMessage, value, StringComparison.Ordinal))
                    {
                        _errorMessage = value;
                        this.OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            /// <summary>
            ///Property ErrorCode
            ///</summary>
            public string ErrorCode
            {
                // Reads xcm, the field this property stores into.
                get { return xcm; }
                set
                {
                    // Same ordinal rule as ErrorMessage: assigning "E01" twice raises ErrorCode
                    // only once.
                    if (!string.Equals(xcm, value, StringComparison.Ordinal))
                    {
                        xcm = value;
                        this.OnPropertyChanged("ErrorCode");
                    }
                }
            }


            #region event handler

            /// <summary>
            /// This Event is fired
            /// when ever property is changed
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Adding combines the handler into the multicast delegate. The same handler added
                // twice is therefore called twice per change and must be removed twice.
                add { _propertyChanged += value; }
                // Removal takes out the last matching occurrence of the handler. Removing one that
                // was never added leaves the invocation list as it was.
                remove { _propertyChanged -= value; }
            }

            /// <summary>
            /// This methos is called for Raise Property
            /// </summary>
            /// <param name="propertyName">
            /// this parameter is name of the
            /// property which is changed
            /// when this method is called Event is fired
            /// </param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copies the delegate into a local first, so a subscriber removed between the null
                // check and the call cannot turn it null mid-invocation. Delegates are immutable,
                // so the copy keeps the list exactly as it was at this moment.
                PropertyChangedEventHandler handler = _propertyChanged;
                // With no subscribers nothing is allocated or raised. Otherwise each handler runs
                // synchronously on the setter's thread, and an exception from one stops the later
                // handlers and propagates out of the setter after the field has already changed.
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            } // method
            #endregion event handler

        }
        #endregion AdvTaxPaidAmedment
        #region table AdvTaxAdj

        /// <summary>
        /// Gstr4 AdvTaxAdj
        /// </summary>
        [Table("FormGstr4AdvTaxAdjusted")]
        public class AdvTaxAdj : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing value for the Key property Id. It reads 0 until assigned or loaded.
            /// </summary>
            private int _Id;
            /// <summary>
            /// Non-nullable, so a row whose Gstr4Id was never set reads 0 rather than null.
            /// </summary>
            private int _Gstr4Id;
            private string _ctlUploadFlag;
            /// <summary>
            /// ActionFlag and each value after it up to InvCessAmt has a paired int validation
            /// field. Those pairs are NotMapped, so only the value fields reach the
            /// FormGstr4AdvTaxAdjusted table.
            /// </summary>
            private string _ActionFlag;
            private int _ActionFlagValidationFlag;
            /// <summary>
            /// CheckSum is held as plain text. No member of this class computes or verifies it from
            /// the other fields.
            /// </summary>
            private string _CheckSum;
            private string _POS;
            private int _POSValidationFlag;
            private string _SupplyType;
            private int _SupplyTypeValidationFlag;
            private int _LineNo;
            /// <summary>
            /// Amounts are double?, so null means "not supplied" and stays distinct from an
            /// explicit 0, both in storage and in the setters' change tests.
            /// </summary>
            private double? _Rate;
            private int _RateValidationFlag;
            private double? _AdvanceAdjustedAmt;
            private int _AdvanceAdjustedAmtValidationFlag;
            private double? _IGSTAmt;
            private int _IGSTAmtValidationFlag;
            private double? _CGSTAmt;
            private int _CGSTAmtValidationFlag;
            private double? _SGSTAmt;
            private int _SGSTAmtValidationFlag;
            private double? _InvCessAmt;
            private int _InvCessAmtValidationFlag;
            /// <summary>
            /// TotalAmount has no validation-flag partner, unlike the amounts listed above it.
            /// </summary>
            private double? _TotalAmount;
            /// <summary>
            /// The error text fields carry no NotMapped attribute, so a message set on a row is
            /// stored with it.
            /// </summary>
            private string _ErrorMessage;
            private string _ErrorCode;

            /// <summary>
            ///Property Id
            ///</summary>
            [Key]
            public int Id
            {
                // The Key attribute makes this the primary key Entity Framework uses for the
                // FormGstr4AdvTaxAdjusted table.
                get { return _Id; }
                set
                {
                    // Int equality: reassigning the same key is silent, and any other value raises
                    // Id.
                    if ((_Id.Equals(value) != true))
                    {
                        _Id = value;
                        this.OnPropertyChanged("Id");
                    }
                }
            }

            /// <summary>
            ///Property Gstr4Id
            ///</summary>
            public int Gstr4Id
            {
                // Returns the stored number. Nothing in this class checks that it refers to an
                // existing Gstr4 record.
                get { return _Gstr4Id; }
                set
                {
                    // Assigning 0 to a fresh row raises nothing, because the field already starts
                    // at 0.
                    if ((_Gstr4Id.Equals(value) != true))
                    {
                        _Gstr4Id = value;
                        this.OnPropertyChanged("Gstr4Id");
                    }
                }
            }

            /// <summary>
            ///Property ctlUploadFlag
            ///</summary>
            public string ctlUploadFlag
            {
                // Returns ctlUploadFlag text as set. Unlike the validation flags, it is mapped.
                get { return _ctlUploadFlag; }
                set
                {
                    // Ordinal test: null, an empty string and a single space are three distinct
                    // values, so moving between any two of them raises ctlUploadFlag.
                    if (!string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        _ctlUploadFlag = value;
                        this.OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            /// <summary>
            ///Property ActionFlag
            ///</summary>
            public string ActionFlag
            {
                get { return _ActionFlag; }
                set
                {
                    // Compared ordinally, so "U" over "u" is a change and raises ActionFlag.
                    if (!string.Equals(_ActionFlag, value, StringComparison.Ordinal))
                    {
                        _ActionFlag = value;
                        this.OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>
            ///Property ActionFlagValidationFlag
            ///</summary>
            [NotMapped]
            public int ActionFlagValidationFlag
            {
                // Flag paired with ActionFlag. NotMapped keeps it out of the table, so a reloaded
                // row reads 0 here.
                get { return _ActionFlagValidationFlag; }
                set
                {
                    if ((_ActionFlagValidationFlag.Equals(value) != true))
                    {
                        _ActionFlagValidationFlag = value;
                        this.OnPropertyChanged("ActionFlagValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property CheckSum
            ///</summary>
            public string CheckSum
            {
                get { return _CheckSum; }
                set
                {
                    // Stores the checksum exactly as received. Callers must set it themselves
                    // whenever they want it to reflect changed data.
                    if (!string.Equals(_CheckSum, value, StringComparison.Ordinal))
                    {
                        _CheckSum = value;
                        this.OnPropertyChanged("CheckSum");
                    }
                }
            }

            /// <summary>
            ///Property POS
            ///</summary>
            public string POS
            {
                // POS is held as text, so leading zeros or spaces are kept exactly as assigned.
                get { return _POS; }
                set
                {
                    // Ordinal compare: "x " and "x" differ, so trailing whitespace alone raises
                    // POS.
                    if (!string.Equals(_POS, value, StringComparison.Ordinal))
                    {
                        _POS = value;
                        this.OnPropertyChanged("POS");
                    }
                }
            }

            /// <summary>
            ///Property POSValidationFlag
            ///</summary>
            [NotMapped]
            public int POSValidationFlag
            {
                get { return _POSValidationFlag; }
                set
                {
                    // A changed flag raises POSValidationFlag. POS itself is left untouched by
                    // this setter.
                    if ((_POSValidationFlag.Equals(value) != true))
                    {
                        _POSValidationFlag = value;
                        this.OnPropertyChanged("POSValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property SupplyType
            ///</summary>
            public string SupplyType
            {
                // Returns SupplyType as text. No set of allowed values is enforced in this class.
                get { return _SupplyType; }
                set
                {
                    // Any ordinal difference, including case, raises SupplyType.
                    if (!string.Equals(_SupplyType, value, StringComparison.Ordinal))
                    {
                        _SupplyType = value;
                        this.OnPropertyChanged("SupplyType");
                    }
                }
            }

            /// <summary>
            ///Property SupplyTypeValidationFlag
            ///</summary>
            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get { return _SupplyTypeValidationFlag; }
                set
                {
                    // Int equality on the SupplyType flag: only a different number notifies.
                    if ((_SupplyTypeValidationFlag.Equals(value) != true))
                    {
                        _SupplyTypeValidationFlag = value;
                        this.OnPropertyChanged("SupplyTypeValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property LineNo
            ///</summary>
            [DefaultValue(0)]
            public int LineNo
            {
                // An int whose DefaultValue of 0 matches the value the field already starts with.
                get { return _LineNo; }
                set
                {
                    // Renumbering a row from 2 to 3 raises LineNo. The setter does not check that
                    // line numbers are unique or contiguous across rows.
                    if ((_LineNo.Equals(value) != true))
                    {
                        _LineNo = value;
                        this.OnPropertyChanged("LineNo");
                    }
                }
            }

            /// <summary>
            ///Property Rate
            ///</summary>
            [DefaultValue(0)]
            public double? Rate
            {
                // Rate is independent: no tax amount is derived from it here. A Rate of 18 on an
                // AdvanceAdjustedAmt of 100 leaves IGSTAmt, CGSTAmt and SGSTAmt as whatever
                // callers assigned.
                get { return _Rate; }
                set
                {
                    // Nullable<double>.Equals treats two nulls as equal and otherwise compares the
                    // wrapped doubles. Null over null is silent, 0 over null raises Rate, and 18
                    // over 18.0 is equal and silent.
                    if ((_Rate.Equals(value) != true))
                    {
                        _Rate = value;
                        this.OnPropertyChanged("Rate");
                    }
                }
            }

            /// <summary>
            ///Property RateValidationFlag
            ///</summary>
            [NotMapped]
            public int RateValidationFlag
            {
                get { return _RateValidationFlag; }
                set
                {
                    if ((_RateValidationFlag.Equals(value) != true))
                    {
                        _RateValidationFlag = value;
                        this.OnPropertyChanged("RateValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property AdvanceAdjustedAmt
            ///</summary>
            [DefaultValue(0)]
            public double? AdvanceAdjustedAmt
            {
                // Returns the adjusted advance amount as assigned. It may be null when not
                // supplied.
                get { return _AdvanceAdjustedAmt; }
                set
                {
                    // Exact double comparison: 100.000001 over 100 counts as a change and raises
                    // AdvanceAdjustedAmt.
                    if ((_AdvanceAdjustedAmt.Equals(value) != true))
                    {
                        _AdvanceAdjustedAmt = value;
                        this.OnPropertyChanged("AdvanceAdjustedAmt");
                    }
                }
            }

            /// <summary>
            ///Property AdvanceAdjustedAmtValidationFlag
            ///</summary>
            [NotMapped]
            public int AdvanceAdjustedAmtValidationFlag
            {
                get { return _AdvanceAdjustedAmtValidationFlag; }
                set
                {
                    // Int comparison for the AdvanceAdjustedAmt flag. The amount's own setter
                    // never touches this flag.
                    if ((_AdvanceAdjustedAmtValidationFlag.Equals(value) != true))
                    {
                        _AdvanceAdjustedAmtValidationFlag = value;
                        this.OnPropertyChanged("AdvanceAdjustedAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property IGSTAmt
            ///</summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                // Returns IGSTAmt. Nothing here checks it against CGSTAmt or SGSTAmt, so any
                // combination can be stored.
                get { return _IGSTAmt; }
                set
                {
                    // double.Equals treats NaN as equal to NaN and 0.0 as equal to -0.0. Assigning
                    // NaN twice, or flipping the sign of zero, raises IGSTAmt at most once.
                    if ((_IGSTAmt.Equals(value) != true))
                    {
                        _IGSTAmt = value;
                        this.OnPropertyChanged("IGSTAmt");
                    }
                }
            }

            /// <summary>
            ///Property IGSTAmtValidationFlag
            ///</summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return _IGSTAmtValidationFlag; }
                set
                {
                    // Only a different int raises IGSTAmtValidationFlag.
                    if ((_IGSTAmtValidationFlag.Equals(value) != true))
                    {
                        _IGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property CGSTAmt
            ///</summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                // Returns CGSTAmt as stored, with null meaning not supplied.
                get { return _CGSTAmt; }
                set
                {
                    // Assigning null over 5.0 is a change because HasValue differs, so CGSTAmt is
                    // raised.
                    if ((_CGSTAmt.Equals(value) != true))
                    {
                        _CGSTAmt = value;
                        this.OnPropertyChanged("CGSTAmt");
                    }
                }
            }

            /// <summary>
            ///Property CGSTAmtValidationFlag
            ///</summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return _CGSTAmtValidationFlag; }
                set
                {
                    if ((_CGSTAmtValidationFlag.Equals(value) != true))
                    {
                        _CGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property SGSTAmt
            ///</summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                // Returns SGSTAmt as stored. It is not tied to CGSTAmt in this class.
                get { return _SGSTAmt; }
                set
                {
                    // Same nullable change test: 5.0 over 5.0 is silent.
                    if ((_SGSTAmt.Equals(value) != true))
                    {
                        _SGSTAmt = value;
                        this.OnPropertyChanged("SGSTAmt");
                    }
                }
            }

            /// <summary>
            ///Property SGSTAmtValidationFlag
            ///</summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return _SGSTAmtValidationFlag; }
                set
                {
                    if ((_SGSTAmtValidationFlag.Equals(value) != true))
                    {
                        _SGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property InvCessAmt
            ///</summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                // Returns the cess amount. It is not folded into TotalAmount by this class.
                get { return _InvCessAmt; }
                set
                {
                    // Null and 0 are different here, so clearing a 0 to null raises InvCessAmt.
                    if ((_InvCessAmt.Equals(value) != true))
                    {
                        _InvCessAmt = value;
                        this.OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            /// <summary>
            ///Property InvCessAmtValidationFlag
            ///</summary>
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return _InvCessAmtValidationFlag; }
                set
                {
                    if ((_InvCessAmtValidationFlag.Equals(value) != true))
                    {
                        _InvCessAmtValidationFlag = value;
                        this.OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property TotalAmount
            ///</summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                // Returns TotalAmount exactly as last assigned. It is not recomputed when the
                // component amounts change.
                get { return _TotalAmount; }
                set
                {
                    // With IGSTAmt 18 and InvCessAmt 2 assigned, TotalAmount stays null until a
                    // caller sets it, for example to 20.
                    if ((_TotalAmount.Equals(value) != true))
                    {
                        _TotalAmount = value;
                        this.OnPropertyChanged("TotalAmount");
                    }
                }
            }

            /// <summary>
            ///Property ErrorMessage
            ///</summary>
            public string ErrorMessage
            {
                get { return _ErrorMessage; }
                set
                {
                    // Ordinal comparison: a change in case or whitespace alone raises
                    // ErrorMessage.
                    if (!string.Equals(_ErrorMessage, value, StringComparison.Ordinal))
                    {
                        _ErrorMessage = value;
                        this.OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            /// <summary>
            ///Property ErrorCode
            ///</summary>
            public string ErrorCode
            {
                get { return _ErrorCode; }
                set
                {
                    // Null over null is silent, while an empty string over null raises ErrorCode.
                    if (!string.Equals(_ErrorCode, value, StringComparison.Ordinal))
                    {
                        _ErrorCode = value;
                        this.OnPropertyChanged("ErrorCode");
                    }
                }
            }


            #region event handler

            /// <summary>
            /// NonSerialized keeps subscriber delegates out of field-based serialization, so a
            /// serialized row carries no references to the objects listening to it.
            /// </summary>
            [NonSerialized]
            PropertyChangedEventHandler _PropertyChanged;

            /// <summary>
            /// This Event is fired
            /// when ever property is changed
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Handlers are combined into _PropertyChanged. A handler added twice runs twice
                // per change.
                add { _PropertyChanged += value; }
                // Removes the last matching occurrence. A handler never added leaves the list
                // unchanged.
                remove { _PropertyChanged -= value; }
            }

            /// <summary>
            /// This methos is called for Raise Property
            /// </summary>
            /// <param name="propertyName">
            /// this parameter is name of the
            /// property which is changed
            /// when this method is called Event is fired
            /// </param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The local copy guards against the field becoming null between the check and the
                // call when another thread unsubscribes.
                PropertyChangedEventHandler handler = _PropertyChanged;
                // Handlers run synchronously and in subscription order. An exception in one skips
                // the remaining handlers and leaves the already-updated field in place.
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            } // method
            #endregion event handler

        }
        #endregion AdvTaxAdj
        #region table AdvTaxAdjAmedment

        /// <summary>
        /// Gstr4 AdvTaxAdjAmedment
        /// </summary>
        [Table("FormGstr4AdvTaxAdjustedAmedment")]
        public partial class AdvTaxAdjAmedment : INotifyPropertyChanged
        {
            /// <summary>
            /// Same layout as AdvTaxAdj with OriginalMonth and its flag added. The class maps to
            /// the FormGstr4AdvTaxAdjustedAmedment table.
            /// </summary>
            private int _Id;
            private int _Gstr4Id;
            private string _ctlUploadFlag;
            private string _ActionFlag;
            private int _ActionFlagValidationFlag;
            private string _CheckSum;
            /// <summary>
            /// OriginalMonth is free text, so its format is whatever the caller assigns.
            /// </summary>
            private string _OriginalMonth;
            private int _OriginalMonthValidationFlag;
            private string _POS;
            private int _POSValidationFlag;
            private string _SupplyType;
            private int _SupplyTypeValidationFlag;
            private int _LineNo;
            private double? _Rate;
            private int _RateValidationFlag;
            private double? _AdvanceAdjustedAmt;
            private int _AdvanceAdjustedAmtValidationFlag;
            private double? _IGSTAmt;
            private int _IGSTAmtValidationFlag;
            private double? _CGSTAmt;
            private int _CGSTAmtValidationFlag;
            private double? _sGSTAmt;
            private int _sGSTAmtValidationFlag;
            private double? _invCessAmt;
            private int _invCessAmtValidationFlag;
            private double? _totalAmount;
            private string _errorMessage;
            private string _errorCode;
            /// <summary>
            /// Excluded from field-based serialization, so listeners are never written out with the
            /// row.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            /// <summary>
            ///Property Id
            ///</summary>
            [Key]
            public int Id
            {
                // Primary key for the amendment table via the Key attribute.
                get { return _Id; }
                set
                {
                    // Reassigning the same Id is silent, and a new value raises Id.
                    if ((_Id.Equals(value) != true))
                    {
                        _Id = value;
                        this.OnPropertyChanged("Id");
                    }
                }
            }

            /// <summary>
            ///Property Gstr4Id
            ///</summary>
            public int Gstr4Id
            {
                get { return _Gstr4Id; }
                set
                {
                    // Gstr4Id starts at 0, so setting 0 on a fresh row raises nothing.
                    if ((_Gstr4Id.Equals(value) != true))
                    {
                        _Gstr4Id = value;
                        this.OnPropertyChanged("Gstr4Id");
                    }
                }
            }

            /// <summary>
            ///Property ctlUploadFlag
            ///</summary>
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    // Ordinal change test: null and an empty string are different values.
                    if (!string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        _ctlUploadFlag = value;
                        this.OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            /// <summary>
            ///Property ActionFlag
            ///</summary>
            public string ActionFlag
            {
                get { return _ActionFlag; }
                set
                {
                    // "U" over "u" is an ordinal change and raises ActionFlag.
                    if (!string.Equals(_ActionFlag, value, StringComparison.Ordinal))
                    {
                        _ActionFlag = value;
                        this.OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>
            ///Property ActionFlagValidationFlag
            ///</summary>
            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get { return _ActionFlagValidationFlag; }
                set
                {
                    // NotMapped flag: only an unequal int raises the event.
                    if ((_ActionFlagValidationFlag.Equals(value) != true))
                    {
                        _ActionFlagValidationFlag = value;
                        this.OnPropertyChanged("ActionFlagValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property CheckSum
            ///</summary>
            public string CheckSum
            {
                get { return _CheckSum; }
                set
                {
                    // The checksum is stored verbatim and not computed from this row's values.
                    if (!string.Equals(_CheckSum, value, StringComparison.Ordinal))
                    {
                        _CheckSum = value;
                        this.OnPropertyChanged("CheckSum");
                    }
                }
            }

            /// <summary>
            ///Property OriginalMonth
            ///</summary>
            public string OriginalMonth
            {
                // Returns OriginalMonth text unparsed. No date or month range is validated here.
                get { return _OriginalMonth; }
                set
                {
                    // Ordinal compare: "1" and "01" differ and raise OriginalMonth.
                    if (!string.Equals(_OriginalMonth, value, StringComparison.Ordinal))
                    {
                        _OriginalMonth = value;
                        this.OnPropertyChanged("OriginalMonth");
                    }
                }
            }

            /// <summary>
            ///Property OriginalMonthValidationFlag
            ///</summary>
            [NotMapped]
            public int OriginalMonthValidationFlag
            {
                get { return _OriginalMonthValidationFlag; }
                set
                {
                    // An in-memory flag for OriginalMonth that is lost when the row is reloaded,
                    // because it is NotMapped.
                    if ((_OriginalMonthValidationFlag.Equals(value) != true))
                    {
                        _OriginalMonthValidationFlag = value;
                        this.OnPropertyChanged("OriginalMonthValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property POS
            ///</summary>
            public string POS
            {
                get { return _POS; }
                set
                {
                    // Trailing spaces make POS values differ under ordinal comparison.
                    if (!string.Equals(_POS, value, StringComparison.Ordinal))
                    {
                        _POS = value;
                        this.OnPropertyChanged("POS");
                    }
                }
            }

            /// <summary>
            ///Property POSValidationFlag
            ///</summary>
            [NotMapped]
            public int POSValidationFlag
            {
                get { return _POSValidationFlag; }
                set
                {
                    if ((_POSValidationFlag.Equals(value) != true))
                    {
                        _POSValidationFlag = value;
                        this.OnPropertyChanged("POSValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property SupplyType
            ///</summary>
            public string SupplyType
            {
                get { return _SupplyType; }
                set
                {
                    // A case-only change to SupplyType still raises the event.
                    if (!string.Equals(_SupplyType, value, StringComparison.Ordinal))
                    {
                        _SupplyType = value;
                        this.OnPropertyChanged("SupplyType");
                    }
                }
            }

            /// <summary>
            ///Property SupplyTypeValidationFlag
            ///</summary>
            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get { return _SupplyTypeValidationFlag; }
                set
                {
                    if ((_SupplyTypeValidationFlag.Equals(value) != true))
                    {
                        _SupplyTypeValidationFlag = value;
                        this.OnPropertyChanged("SupplyTypeValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property LineNo
            ///</summary>
            [DefaultValue(0)]
            public int LineNo
            {
                get { return _LineNo; }
                set
                {
                    // Line numbers are not checked for duplicates, so two rows can both hold 1.
                    if ((_LineNo.Equals(value) != true))
                    {
                        _LineNo = value;
                        this.OnPropertyChanged("LineNo");
                    }
                }
            }

            /// <summary>
            ///Property Rate
            ///</summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _Rate; }
                set
                {
                    // Nullable Equals: null over null is silent, and 0 over null raises Rate.
                    if ((_Rate.Equals(value) != true))
                    {
                        _Rate = value;
                        this.OnPropertyChanged("Rate");
                    }
                }
            }

            /// <summary>
            ///Property RateValidationFlag
            ///</summary>
            [NotMapped]
            public int RateValidationFlag
            {
                get { return _RateValidationFlag; }
                set
                {
                    if ((_RateValidationFlag.Equals(value) != true))
                    {
                        _RateValidationFlag = value;
                        this.OnPropertyChanged("RateValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property AdvanceAdjustedAmt
            ///</summary>
            [DefaultValue(0)]
            public double? AdvanceAdjustedAmt
            {
                get { return _AdvanceAdjustedAmt; }
                set
                {
                    // An exact double comparison decides whether AdvanceAdjustedAmt is raised.
                    if ((_AdvanceAdjustedAmt.Equals(value) != true))
                    {
                        _AdvanceAdjustedAmt = value;
                        this.OnPropertyChanged("AdvanceAdjustedAmt");
                    }
                }
            }

            /// <summary>
            ///Property AdvanceAdjustedAmtValidationFlag
            ///</summary>
            [NotMapped]
            public int AdvanceAdjustedAmtValidationFlag
            {
                get { return _AdvanceAdjustedAmtValidationFlag; }
                set
                {
                    if ((_AdvanceAdjustedAmtValidationFlag.Equals(value) != true))
                    {
                        _AdvanceAdjustedAmtValidationFlag = value;
                        this.OnPropertyChanged("AdvanceAdjustedAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property IGSTAmt
            ///</summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _IGSTAmt; }
                set
                {
                    // NaN repeated or a sign flip of zero compares equal, so IGSTAmt is not raised
                    // for it.
                    if ((_IGSTAmt.Equals(value) != true))
                    {
                        _IGSTAmt = value;
                        this.OnPropertyChanged("IGSTAmt");
                    }
                }
            }

            /// <summary>
            ///Property IGSTAmtValidationFlag
            ///</summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return _IGSTAmtValidationFlag; }
                set
                {
                    if ((_IGSTAmtValidationFlag.Equals(value) != true))
                    {
                        _IGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            ///Property CGSTAmt
            ///</summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return _CGSTAmt; }
                set
                {
                    // Null over 5.0 is a change because HasValue differs.
                    if ((_CGSTAmt.Equals(value) != true))
                    {
                        _CGSTAmt = value;
                        this.OnPropertyChanged("CGSTAmt");
                    }
                }
            }

            /// <summary>
            ///Property CGSTAmtValidationFlag
            ///</summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return _CGSTAmtValidationFlag; }
                set
                {
                    // Only an unequal int raises CGSTAmtValidationFlag.
                    if ((_CGSTAmtValidationFlag.Equals(value) != true))
                    {
                        _CGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }
        }
        #endregion AdvTaxAdjAmedment
        #endregion sub tables
    }
}
