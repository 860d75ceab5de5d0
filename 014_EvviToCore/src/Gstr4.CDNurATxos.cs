/*
 * Defines three change-notifying record classes nested in Gstr4: CDNurA, and TXOS and TXOSA, which
 * the Table attribute maps to fixed database tables. Every property follows one path. The setter
 * compares the incoming value with its backing field and returns early when they are equal.
 * Otherwise it stores the value and then calls OnPropertyChanged with the property's own name,
 * which runs whatever handlers are subscribed. Most data properties have an int validation flag
 * beside them, marked NotMapped, so the flags live only in memory. The classes share no state, and
 * each instance keeps its own handler list.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Core;
using System.ComponentModel;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class Gstr4 : System.ComponentModel.INotifyPropertyChanged
    {
        public partial class CDNurA : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// The field is null until the first handler subscribes and becomes null again when the
            /// last one is removed. That is why OnPropertyChanged tests it before invoking.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// The handlers are kept in _propertyChanged rather than in a field-like event, so OnPropertyChanged
            /// must read _propertyChanged. Subscribing and unsubscribing have to go through the same field or
            /// notifications are lost.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Delegate combination appends. Adding the same handler twice makes it run
                    // twice for every change, in the order it was subscribed.
                    this._propertyChanged += value;
                }
                remove
                {
                    // Removal takes out only the last matching entry, so a handler added twice
                    // needs two removals. Removing a handler that was never added leaves the list
                    // as it was and throws nothing.
                    this._propertyChanged -= value;
                }
            }

            /// <summary>
            /// NotMapped keeps this flag out of the database, so it is 0 on every record loaded by
            /// Entity Framework and has to be set again after loading.
            /// </summary>
            [NotMapped]
            public int NoteNumValidationFlag
            {
                get
                {
                    // Returns the last value assigned. A new instance starts at 0, so reading the
                    // flag before anything sets it gives 0.
                    return this._noteNumValidationFlag;
                }
                set
                {
                    // The guard keeps the event from firing when the value is unchanged. This
                    // stops a handler that writes the same value back from looping.
                    if ((this._noteNumValidationFlag == value))
                    {
                        return;
                    }
                    // The store happens before the notification. If a handler throws, the
                    // exception leaves the setter with the new value already kept, and any
                    // handlers after the one that threw are not called.
                    this._noteNumValidationFlag = value;
                    // The name passed must match the property name exactly. Bindings match on this
                    // string, and a mismatch fails without any error.
                    this.OnPropertyChanged("NoteNumValidationFlag");
                }
            }

            public System.Nullable<System.DateTime> NoteDate
            {
                get
                {
                    // Null means no date has been assigned. The getter returns the nullable as
                    // stored and puts no default in its place.
                    return this._noteDate;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal, so setting null again raises
                    // nothing. A null and a value compare unequal, so clearing a date raises
                    // NoteDate.
                    if (System.Nullable.Equals<System.DateTime>(this._noteDate, value))
                    {
                        return;
                    }
                    // The full DateTime is stored, time of day included. Nothing here truncates it
                    // to a date, so two values on the same day but at different times compare
                    // unequal, and each one raises NoteDate.
                    this._noteDate = value;
                    this.OnPropertyChanged("NoteDate");
                }
            }

            [NotMapped]
            public int NoteDateValidationFlag
            {
                get
                {
                    return this._noteDateValidationFlag;
                }
                set
                {
                    // The setter puts no range on the flag, so negative numbers are accepted too.
                    // Going from 0 to 3 and back to 0 raises NoteDateValidationFlag twice.
                    if ((this._noteDateValidationFlag == value))
                    {
                        return;
                    }
                    this._noteDateValidationFlag = value;
                    this.OnPropertyChanged("NoteDateValidationFlag");
                }
            }

            public string InvoiceNum
            {
                get
                {
                    // The string is returned as it was stored. The setter does no trimming or case
                    // folding, so "INV 1 " and "INV 1" are kept as two different values.
                    return this._invoiceNum;
                }
                set
                {
                    // String == compares contents ordinally. "abc" over "abc" raises nothing, but
                    // "ABC" over "abc" and "" over null both raise.
                    if ((this._invoiceNum == value))
                    {
                        return;
                    }
                    this._invoiceNum = value;
                    this.OnPropertyChanged("InvoiceNum");
                }
            }

            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get
                {
                    return this._invoiceNumValidationFlag;
                }
                set
                {
                    if ((this._invoiceNumValidationFlag == value))
                    {
                        return;
                    }
                    this._invoiceNumValidationFlag = value;
                    this.OnPropertyChanged("InvoiceNumValidationFlag");
                }
            }

            public System.Nullable<System.DateTime> InvoiceDate
            {
                get
                {
                    // Returns null until a date is assigned, because the nullable backing field
                    // starts out null.
                    return this._invoiceDate;
                }
                set
                {
                    // DateTime equality compares ticks only and ignores Kind. Assigning a Utc date
                    // over a Local date with the same ticks therefore returns here, and the stored
                    // value keeps its old Kind with no event raised.
                    if (System.Nullable.Equals<System.DateTime>(this._invoiceDate, value))
                    {
                        return;
                    }
                    this._invoiceDate = value;
                    this.OnPropertyChanged("InvoiceDate");
                }
            }

            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get
                {
                    return this._invoiceDateValidationFlag;
                }
                set
                {
                    // As with the other flags, only a real change of the int raises the event.
                    // Writing 1 three times in a row raises InvoiceDateValidationFlag once.
                    if ((this._invoiceDateValidationFlag == value))
                    {
                        return;
                    }
                    this._invoiceDateValidationFlag = value;
                    this.OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }

            public string PreGSTRegime
            {
                get
                {
                    return this._preGSTRegime;
                }
                set
                {
                    // Whitespace counts in the comparison. "N" over "N " raises PreGSTRegime,
                    // because the value is not trimmed before it is compared.
                    if ((this._preGSTRegime == value))
                    {
                        return;
                    }
                    this._preGSTRegime = value;
                    this.OnPropertyChanged("PreGSTRegime");
                }
            }

            [NotMapped]
            public int PreGSTRegimeValidationFlag
            {
                get
                {
                    return this._preGSTRegimeValidationFlag;
                }
                set
                {
                    if ((this._preGSTRegimeValidationFlag == value))
                    {
                        return;
                    }
                    // Each flag is independent of its data property. Setting
                    // PreGSTRegimeValidationFlag neither reads nor changes PreGSTRegime, and the
                    // reverse holds as well.
                    this._preGSTRegimeValidationFlag = value;
                    this.OnPropertyChanged("PreGSTRegimeValidationFlag");
                }
            }

            public string NoteType
            {
                get
                {
                    return this._noteType;
                }
                set
                {
                    // The setter accepts any string, null included, and checks it against no list
                    // of allowed note types.
                    if ((this._noteType == value))
                    {
                        return;
                    }
                    this._noteType = value;
                    this.OnPropertyChanged("NoteType");
                }
            }

            [NotMapped]
            public int NoteTypeValidationFlag
            {
                get
                {
                    return this._noteTypeValidationFlag;
                }
                set
                {
                    if ((this._noteTypeValidationFlag == value))
                    {
                        return;
                    }
                    // Only NoteTypeValidationFlag is raised here. Listeners on NoteType are not
                    // told when its flag changes.
                    this._noteTypeValidationFlag = value;
                    this.OnPropertyChanged("NoteTypeValidationFlag");
                }
            }

            public string Reason
            {
                get
                {
                    return this._reason;
                }
                set
                {
                    // Reason can be set to any length of text. The only thing the setter does with
                    // the value is compare it with the current one.
                    if ((this._reason == value))
                    {
                        return;
                    }
                    this._reason = value;
                    this.OnPropertyChanged("Reason");
                }
            }

            [NotMapped]
            public int ReasonValidationFlag
            {
                get
                {
                    return this._reasonValidationFlag;
                }
                set
                {
                    if ((this._reasonValidationFlag == value))
                    {
                        return;
                    }
                    this._reasonValidationFlag = value;
                    this.OnPropertyChanged("ReasonValidationFlag");
                }
            }

            public string InvoiceType
            {
                get
                {
                    return this._invoiceType;
                }
                set
                {
                    // InvoiceType and SupplyType are plain strings with no link between them.
                    // Changing one raises only its own name.
                    if ((this._invoiceType == value))
                    {
                        return;
                    }
                    this._invoiceType = value;
                    this.OnPropertyChanged("InvoiceType");
                }
            }

            [NotMapped]
            public int InvoiceTypeValidationFlag
            {
                get
                {
                    return this._invoiceTypeValidationFlag;
                }
                set
                {
                    if ((this._invoiceTypeValidationFlag == value))
                    {
                        return;
                    }
                    // The flag's backing int starts at 0, so the first assignment of 0 raises
                    // nothing, while the first assignment of any other number raises
                    // InvoiceTypeValidationFlag.
                    this._invoiceTypeValidationFlag = value;
                    this.OnPropertyChanged("InvoiceTypeValidationFlag");
                }
            }

            public string SupplyType
            {
                get
                {
                    return this._supplyType;
                }
                set
                {
                    // Comparison is case-sensitive. Changing only the capitalisation of SupplyType
                    // still stores the new text and raises SupplyType.
                    if ((this._supplyType == value))
                    {
                        return;
                    }
                    this._supplyType = value;
                    this.OnPropertyChanged("SupplyType");
                }
            }

            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get
                {
                    return this._supplyTypeValidationFlag;
                }
                set
                {
                    if ((this._supplyTypeValidationFlag == value))
                    {
                        return;
                    }
                    this._supplyTypeValidationFlag = value;
                    this.OnPropertyChanged("SupplyTypeValidationFlag");
                }
            }

            public System.Nullable<double> NoteValue
            {
                get
                {
                    // Returns null until a value is assigned. Callers that add NoteValue to other
                    // amounts get a null result from lifted arithmetic while it is unset.
                    return this._noteValue;
                }
                set
                {
                    // Nullable.Equals compares with double.Equals. Setting 0.0 over -0.0 raises
                    // nothing, and setting NaN over NaN raises nothing because NaN equals itself
                    // here. Setting 0 over null does raise, so callers can tell "zero" apart from
                    // "not entered".
                    if (System.Nullable.Equals<double>(this._noteValue, value))
                    {
                        return;
                    }
                    this._noteValue = value;
                    this.OnPropertyChanged("NoteValue");
                }
            }

            [NotMapped]
            public int NoteValueValidationFlag
            {
                get
                {
                    return this._noteValueValidationFlag;
                }
                set
                {
                    // Flags use plain int equality, so there are no null or NaN cases here, unlike
                    // the nullable double amounts.
                    if ((this._noteValueValidationFlag == value))
                    {
                        return;
                    }
                    this._noteValueValidationFlag = value;
                    this.OnPropertyChanged("NoteValueValidationFlag");
                }
            }

            /// <summary>
            /// DefaultValue is metadata only and does not set the field. LineNo starts at 0 because
            /// that is the int default.
            /// </summary>
            [DefaultValue(0)]
            public int LineNo
            {
                get
                {
                    return this._lineNo;
                }
                set
                {
                    // The field starts at 0, so assigning LineNo = 0 on a new instance raises
                    // nothing, and the first assignment of 1 raises LineNo once. Negative numbers
                    // pass the guard like any other int.
                    if ((this._lineNo == value))
                    {
                        return;
                    }
                    this._lineNo = value;
                    this.OnPropertyChanged("LineNo");
                }
            }

            /// <summary>
            /// DefaultValue(0) does not initialise the field, so Rate is null on a new instance
            /// until something assigns it.
            /// </summary>
            [DefaultValue(0)]
            public System.Nullable<double> Rate
            {
                get
                {
                    return this._rate;
                }
                set
                {
                    // Rate is compared exactly, with no rounding or tolerance. Assigning 0.1 + 0.2
                    // (0.30000000000000004) over a stored 0.3 counts as a change and raises Rate.
                    if (System.Nullable.Equals<double>(this._rate, value))
                    {
                        return;
                    }
                    this._rate = value;
                    this.OnPropertyChanged("Rate");
                }
            }

            [NotMapped]
            public int RateValidationFlag
            {
                get
                {
                    return this._rateValidationFlag;
                }
                set
                {
                    if ((this._rateValidationFlag == value))
                    {
                        return;
                    }
                    // Rate and RateValidationFlag raise separate events, so setting both raises
                    // two notifications, in the order the assignments are made.
                    this._rateValidationFlag = value;
                    this.OnPropertyChanged("RateValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> TaxableValue
            {
                get
                {
                    return this._taxableValue;
                }
                set
                {
                    // Assigning 0 to a new instance raises TaxableValue, because the field starts
                    // null and null is not equal to 0, whatever the DefaultValue(0) above says.
                    if (System.Nullable.Equals<double>(this._taxableValue, value))
                    {
                        return;
                    }
                    this._taxableValue = value;
                    this.OnPropertyChanged("TaxableValue");
                }
            }

            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get
                {
                    return this._taxableValueValidationFlag;
                }
                set
                {
                    if ((this._taxableValueValidationFlag == value))
                    {
                        return;
                    }
                    this._taxableValueValidationFlag = value;
                    this.OnPropertyChanged("TaxableValueValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> IGSTAmt
            {
                get
                {
                    return this._iGSTAmt;
                }
                set
                {
                    // Each tax amount is stored on its own. Setting IGSTAmt raises only IGSTAmt
                    // and does not touch CGSTAmt, SGSTAmt or TotalAmount on the same record.
                    if (System.Nullable.Equals<double>(this._iGSTAmt, value))
                    {
                        return;
                    }
                    this._iGSTAmt = value;
                    this.OnPropertyChanged("IGSTAmt");
                }
            }

            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get
                {
                    return this._iGSTAmtValidationFlag;
                }
                set
                {
                    if ((this._iGSTAmtValidationFlag == value))
                    {
                        return;
                    }
                    this._iGSTAmtValidationFlag = value;
                    this.OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> CGSTAmt
            {
                get
                {
                    return this._cGSTAmt;
                }
                set
                {
                    // Negative amounts pass the guard like any other double. The setter applies no
                    // sign or range check.
                    if (System.Nullable.Equals<double>(this._cGSTAmt, value))
                    {
                        return;
                    }
                    this._cGSTAmt = value;
                    this.OnPropertyChanged("CGSTAmt");
                }
            }

            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get
                {
                    return this._cGSTAmtValidationFlag;
                }
                set
                {
                    if ((this._cGSTAmtValidationFlag == value))
                    {
                        return;
                    }
                    this._cGSTAmtValidationFlag = value;
                    this.OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> SGSTAmt
            {
                get
                {
                    return this._sGSTAmt;
                }
                set
                {
                    // Same pattern as CGSTAmt: an exact comparison through Nullable.Equals, then
                    // store, then notify under the name SGSTAmt.
                    if (System.Nullable.Equals<double>(this._sGSTAmt, value))
                    {
                        return;
                    }
                    this._sGSTAmt = value;
                    this.OnPropertyChanged("SGSTAmt");
                }
            }

            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get
                {
                    return this._sGSTAmtValidationFlag;
                }
                set
                {
                    if ((this._sGSTAmtValidationFlag == value))
                    {
                        return;
                    }
                    this._sGSTAmtValidationFlag = value;
                    this.OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> InvCessAmt
            {
                get
                {
                    return this._invCessAmt;
                }
                set
                {
                    // As with the other amounts, assigning null over a value counts as a change.
                    // It stores null and raises InvCessAmt.
                    if (System.Nullable.Equals<double>(this._invCessAmt, value))
                    {
                        return;
                    }
                    this._invCessAmt = value;
                    this.OnPropertyChanged("InvCessAmt");
                }
            }

            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get
                {
                    return this._invCessAmtValidationFlag;
                }
                set
                {
                    if ((this._invCessAmtValidationFlag == value))
                    {
                        return;
                    }
                    this._invCessAmtValidationFlag = value;
                    this.OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            /// <summary>
            /// TotalAmount is stored as assigned. Nothing here adds up the tax amounts, so changing
            /// IGSTAmt, CGSTAmt, SGSTAmt or InvCessAmt leaves it as it was. It also has no
            /// validation flag, unlike the amounts.
            /// </summary>
            [DefaultValue(0)]
            public System.Nullable<double> TotalAmount
            {
                get
                {
                    return this._totalAmount;
                }
                set
                {
                    // Because no total is computed, TotalAmount can disagree with the amounts. For
                    // example, IGSTAmt 18 and InvCessAmt 2 leave TotalAmount at whatever was last
                    // assigned, which is null on a new instance.
                    if (System.Nullable.Equals<double>(this._totalAmount, value))
                    {
                        return;
                    }
                    this._totalAmount = value;
                    this.OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode carry no NotMapped, so unlike the validation flags they
            /// are saved with the record.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return this._errorMessage;
                }
                set
                {
                    // The message text is compared ordinally. Replacing a message with identical
                    // text raises nothing, so a listener that waits for ErrorMessage to be raised
                    // again misses a repeated identical error.
                    if ((this._errorMessage == value))
                    {
                        return;
                    }
                    this._errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            public string ErrorCode
            {
                get
                {
                    return this._errorCode;
                }
                set
                {
                    // ErrorCode is a string, so to this setter "01" and "1" are different codes
                    // and switching between them raises ErrorCode.
                    if ((this._errorCode == value))
                    {
                        return;
                    }
                    this._errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// Every setter calls this only after the backing field holds the new value, so a
            /// handler that reads the property back sees the updated value. Overrides should raise
            /// the event or call the base, or bound views stop refreshing.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local before the null test means a handler removed on
                // another thread between the test and the call cannot leave the call with a null
                // delegate.
                System.ComponentModel.PropertyChangedEventHandler handler = this._propertyChanged;
                // With no subscribers the method returns without allocating any event arguments.
                if ((handler != null))
                {
                    // Handlers run synchronously on the calling thread, in subscription order,
                    // with this instance as sender. The setter that triggered them does not return
                    // until every handler has finished.
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
        
        /// <summary>
        /// The table name is fixed here, so renaming the class does not move its rows to another
        /// table.
        /// </summary>
        [Table("FormGSTR4TaxOutSupply")]
        public class TXOS : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields start at their type defaults: 0 for the ints, and null for the
            /// strings and nullable doubles. The first assignment of a matching default therefore
            /// raises nothing.
            /// </summary>
            private int _Id;

            private int _Gstr4Id;

            private string _ctlUploadFlag;

            private string _ActionFlag;

            /// <summary>
            /// Validation flag fields are plain ints kept beside their data fields. The NotMapped
            /// on their properties keeps them out of the table.
            /// </summary>
            private int _ActionFlagValidationFlag;

            private string _CheckSum;

            private System.Nullable<double> _Rate;

            private int _RateValidationFlag;

            private System.Nullable<double> _Turnover;

            private System.Nullable<double> _CGSTAmt;

            private int _CGSTAmtValidationFlag;

            private System.Nullable<double> _SGSTAmt;

            private int _SGSTAmtValidationFlag;

            private System.Nullable<double> _TotalAmount;

            private string _ErrorMessage;

            private string _ErrorCode;

            /// <summary>
            /// field: places NonSerialized on the compiler-generated delegate field, so subscribed
            /// handlers are not carried along when the object is binary-serialized.
            /// </summary>
            [field: NonSerialized]
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Key marks Id as the primary key. The guard means that re-assigning the same Id
            /// raises no notification.
            /// </summary>
            [Key()]
            public int Id
            {
                get
                {
                    return this._Id;
                }
                set
                {
                    if ((this._Id == value))
                    {
                        return;
                    }
                    // Id follows the same pattern as every other property, so changing the key
                    // value on an instance raises Id like any ordinary field.
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Gstr4Id holds the parent return's id as a plain int. It is 0 until assigned, because
            /// it is not nullable.
            /// </summary>
            public int Gstr4Id
            {
                get
                {
                    return this._Gstr4Id;
                }
                set
                {
                    // Zero is both the starting value and a valid assignment, so setting 0 on a
                    // new record raises nothing.
                    if ((this._Gstr4Id == value))
                    {
                        return;
                    }
                    this._Gstr4Id = value;
                    this.OnPropertyChanged("Gstr4Id");
                }
            }

            public string ctlUploadFlag
            {
                get
                {
                    return this._ctlUploadFlag;
                }
                set
                {
                    // The value is stored verbatim. The setter places no limit on its length or
                    // content, and null is allowed.
                    if ((this._ctlUploadFlag == value))
                    {
                        return;
                    }
                    this._ctlUploadFlag = value;
                    this.OnPropertyChanged("ctlUploadFlag");
                }
            }

            public string ActionFlag
            {
                get
                {
                    return this._ActionFlag;
                }
                set
                {
                    // ActionFlag and its validation flag are independent. Changing ActionFlag does
                    // not reset ActionFlagValidationFlag.
                    if ((this._ActionFlag == value))
                    {
                        return;
                    }
                    this._ActionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// This flag is not persisted, so it only lives on the in-memory object.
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
                    if ((this._ActionFlagValidationFlag == value))
                    {
                        return;
                    }
                    this._ActionFlagValidationFlag = value;
                    this.OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            public string CheckSum
            {
                get
                {
                    return this._CheckSum;
                }
                set
                {
                    // CheckSum is kept exactly as assigned. Nothing in this class computes it or
                    // checks it against the other fields, so changing Rate or an amount leaves
                    // CheckSum as it was.
                    if ((this._CheckSum == value))
                    {
                        return;
                    }
                    this._CheckSum = value;
                    this.OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// A null Rate and a 0 Rate are different values here. DefaultValue does not turn null
            /// into 0.
            /// </summary>
            [DefaultValue(0)]
            public System.Nullable<double> Rate
            {
                get
                {
                    return this._Rate;
                }
                set
                {
                    // Setting Rate to 12 and then to 12.0 raises Rate once, because both are the
                    // same double. Setting it to null afterwards raises Rate again.
                    if (System.Nullable.Equals<double>(this._Rate, value))
                    {
                        return;
                    }
                    this._Rate = value;
                    this.OnPropertyChanged("Rate");
                }
            }

            [NotMapped]
            public int RateValidationFlag
            {
                get
                {
                    return this._RateValidationFlag;
                }
                set
                {
                    if ((this._RateValidationFlag == value))
                    {
                        return;
                    }
                    this._RateValidationFlag = value;
                    // The flag's event name is RateValidationFlag. Listeners that filter on "Rate"
                    // do not see flag changes.
                    this.OnPropertyChanged("RateValidationFlag");
                }
            }

            /// <summary>
            /// Turnover has no matching validation flag, unlike Rate and the tax amounts.
            /// </summary>
            [DefaultValue(0)]
            public System.Nullable<double> Turnover
            {
                get
                {
                    return this._Turnover;
                }
                set
                {
                    // Turnover is compared exactly like the amounts. Null over null and equal
                    // doubles raise nothing.
                    if (System.Nullable.Equals<double>(this._Turnover, value))
                    {
                        return;
                    }
                    this._Turnover = value;
                    this.OnPropertyChanged("Turnover");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> CGSTAmt
            {
                get
                {
                    return this._CGSTAmt;
                }
                set
                {
                    // TXOS carries CGST and SGST amounts but no IGST or cess amounts, unlike
                    // CDNurA.
                    if (System.Nullable.Equals<double>(this._CGSTAmt, value))
                    {
                        return;
                    }
                    this._CGSTAmt = value;
                    this.OnPropertyChanged("CGSTAmt");
                }
            }

            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get
                {
                    return this._CGSTAmtValidationFlag;
                }
                set
                {
                    if ((this._CGSTAmtValidationFlag == value))
                    {
                        return;
                    }
                    // The flag is stored before the event is raised, so a handler reading
                    // CGSTAmtValidationFlag sees the new number.
                    this._CGSTAmtValidationFlag = value;
                    this.OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> SGSTAmt
            {
                get
                {
                    return this._SGSTAmt;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this._SGSTAmt, value))
                    {
                        return;
                    }
                    this._SGSTAmt = value;
                    this.OnPropertyChanged("SGSTAmt");
                }
            }

            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get
                {
                    return this._SGSTAmtValidationFlag;
                }
                set
                {
                    if ((this._SGSTAmtValidationFlag == value))
                    {
                        return;
                    }
                    this._SGSTAmtValidationFlag = value;
                    this.OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> TotalAmount
            {
                get
                {
                    return this._TotalAmount;
                }
                set
                {
                    // TotalAmount has no validation flag here, and it is stored independently of
                    // CGSTAmt and SGSTAmt. Setting those two leaves it unchanged.
                    if (System.Nullable.Equals<double>(this._TotalAmount, value))
                    {
                        return;
                    }
                    this._TotalAmount = value;
                    this.OnPropertyChanged("TotalAmount");
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return this._ErrorMessage;
                }
                set
                {
                    // An empty string and null are distinct messages to this comparison, so
                    // clearing with "" over null raises ErrorMessage.
                    if ((this._ErrorMessage == value))
                    {
                        return;
                    }
                    this._ErrorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            public string ErrorCode
            {
                get
                {
                    return this._ErrorCode;
                }
                set
                {
                    if ((this._ErrorCode == value))
                    {
                        return;
                    }
                    this._ErrorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// The event is read twice here, once for the test and once for the call. Unlike the
            /// copy-to-local pattern in CDNurA, a handler removed between the two reads takes
            /// effect before the call.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if ((this.PropertyChanged != null))
                {
                    // Each notification allocates a new PropertyChangedEventArgs that carries the
                    // property name passed in.
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
        
        [Table("FormGSTR4TaxOutSupplyAmedment")]
        public partial class TXOSA : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// The fields match TXOS one for one and add an original return period and an original
            /// rate, each with its own validation flag.
            /// </summary>
            private int _Id;

            private int _Gstr4Id;

            private string _ctlUploadFlag;

            private string _ActionFlag;

            private int _ActionFlagValidationFlag;

            private string _CheckSum;

            private string _OriginalReturnPeriod;

            private int _OriginalReturnPeriodValidationFlag;

            /// <summary>
            /// OriginalRate and Rate are separate fields. Changing one never updates the other, so
            /// a record can hold, for example, OriginalRate 5 and Rate 12 at once.
            /// </summary>
            private System.Nullable<double> _OriginalRate;

            private int _OriginalRateValidationFlag;

            private System.Nullable<double> _Rate;

            private int _RateValidationFlag;

            /// <summary>
            /// Like TXOS, this record keeps Turnover without a matching validation flag field.
            /// </summary>
            private System.Nullable<double> _Turnover;

            private System.Nullable<double> _CGSTAmt;

            private int _CGSTAmtValidationFlag;

            private System.Nullable<double> _SGSTAmt;

            private int _SGSTAmtValidationFlag;

            private System.Nullable<double> _TotalAmount;

            private string _ErrorMessage;

            private string _ErrorCode;

            /// <summary>
            /// NonSerialized on this delegate field keeps handlers out of binary serialization of
            /// the record.
            /// </summary>
            [NonSerialized]
            private System.ComponentModel.PropertyChangedEventHandler _PropertyChanged;

            [Key()]
            public int Id
            {
                get
                {
                    return this._Id;
                }
                set
                {
                    if ((this._Id == value))
                    {
                        return;
                    }
                    this._Id = value;
                    // The name passed is "Id", so this change reaches listeners the same way as
                    // any other property change.
                    this.OnPropertyChanged("Id");
                }
            }

            public int Gstr4Id
            {
                get
                {
                    return this._Gstr4Id;
                }
                set
                {
                    if ((this._Gstr4Id == value))
                    {
                        return;
                    }
                    this._Gstr4Id = value;
                    // Gstr4Id is a plain non-nullable int. Assigning the same parent id again, or
                    // 0 on a new record, raises nothing.
                    this.OnPropertyChanged("Gstr4Id");
                }
            }

            public string ctlUploadFlag
            {
                get
                {
                    return this._ctlUploadFlag;
                }
                set
                {
                    if ((this._ctlUploadFlag == value))
                    {
                        return;
                    }
                    this._ctlUploadFlag = value;
                    // Stored exactly as given. The setter compares ordinally and does no trimming
                    // or case change.
                    this.OnPropertyChanged("ctlUploadFlag");
                }
            }

            public string ActionFlag
            {
                get
                {
                    return this._ActionFlag;
                }
                set
                {
                    if ((this._ActionFlag == value))
                    {
                        return;
                    }
                    this._ActionFlag = value;
                    // Assigning a different ActionFlag leaves ActionFlagValidationFlag unchanged.
                    // The two are set independently.
                    this.OnPropertyChanged("ActionFlag");
                }
            }

            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get
                {
                    return this._ActionFlagValidationFlag;
                }
                set
                {
                    if ((this._ActionFlagValidationFlag == value))
                    {
                        return;
                    }
                    this._ActionFlagValidationFlag = value;
                    this.OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            public string CheckSum
            {
                get
                {
                    return this._CheckSum;
                }
                set
                {
                    if ((this._CheckSum == value))
                    {
                        return;
                    }
                    this._CheckSum = value;
                    // CheckSum is not recomputed when other fields change. It keeps whatever
                    // string was last assigned.
                    this.OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// Each change, including to or from null, raises OriginalReturnPeriod. The value is
            /// stored as given, with no parsing or format check here.
            /// </summary>
            public string OriginalReturnPeriod
            {
                get
                {
                    return this._OriginalReturnPeriod;
                }
                set
                {
                    if ((this._OriginalReturnPeriod == value))
                    {
                        return;
                    }
                    this._OriginalReturnPeriod = value;
                    this.OnPropertyChanged("OriginalReturnPeriod");
                }
            }

            /// <summary>
            /// Like the other flags, this is not saved and is 0 after loading.
            /// </summary>
            [NotMapped]
            public int OriginalReturnPeriodValidationFlag
            {
                get
                {
                    return this._OriginalReturnPeriodValidationFlag;
                }
                set
                {
                    if ((this._OriginalReturnPeriodValidationFlag == value))
                    {
                        return;
                    }
                    this._OriginalReturnPeriodValidationFlag = value;
                    // Only the flag's own name is raised, so listeners on OriginalReturnPeriod are
                    // not told when its flag changes.
                    this.OnPropertyChanged("OriginalReturnPeriodValidationFlag");
                }
            }

            /// <summary>
            /// Nullable.Equals means re-assigning the same OriginalRate, or null over null, raises
            /// no event. DefaultValue(0) leaves a new instance at null.
            /// </summary>
            [DefaultValue(0)]
            public System.Nullable<double> OriginalRate
            {
                get
                {
                    return this._OriginalRate;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this._OriginalRate, value))
                    {
                        return;
                    }
                    this._OriginalRate = value;
                    // The string passed names OriginalRate exactly, not Rate, so listeners on Rate
                    // are not told when the original rate changes.
                    this.OnPropertyChanged("OriginalRate");
                }
            }
        }
    }
}
