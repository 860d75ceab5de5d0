/*
 * Two nested classes inside the partial Gstr2 class hold tax detail values and report every change
 * through INotifyPropertyChanged. IsdDtls carries a return period, an amendment type and four
 * nullable tax amounts. EcomDetails is an entity mapped to a database table: it holds key,
 * counterparty and invoice fields, a byte mismatch flag after most value fields, tax amounts, and
 * filing-status text. Every property setter compares the incoming value with its backing field and
 * returns early when they are equal; otherwise it stores the value and then calls
 * OnPropertyChanged with the property's name. Each class keeps its subscribers in one delegate
 * field that is updated by a compare-and-swap loop, and OnPropertyChanged reads that field once
 * before invoking it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using EvviTo.Core;
using EvviTo.API;

namespace EvviTo.Core
{
    #region Gstr2  Model
    public partial class Gstr2
    {
        #region Isd  Model
        public partial class IsdDtls : INotifyPropertyChanged
        {
            #region  Public Methods
            /// <summary>
            /// The setter compares ordinally, so the check is exact and case-sensitive: changing
            /// "ab" to "AB" raises PropertyChanged, while assigning the same text again does
            /// nothing. Null and an empty string count as different values, so going from null to
            /// "" notifies.
            /// </summary>
            public string ReturnPeriod
            {
                get
                {
                    return _returnPeriod;
                }
                set
                {
                    // Returning before the assignment means subscribers hear only real changes. It
                    // also means a handler that writes the same value back during the event ends
                    // the chain instead of recursing.
                    if (String.Equals(_returnPeriod, value, StringComparison.Ordinal))
                        return;
                    // The field is written before the notification so that a handler reading
                    // ReturnPeriod during the event already sees the new value; swapping these two
                    // lines would hand listeners the stale value.
                    _returnPeriod = value;
                    OnPropertyChanged(nameof(ReturnPeriod));
                }
            }

            /// <summary>
            /// Follows the same ordinal rule as ReturnPeriod: the event fires only when the text
            /// differs byte for byte from the stored value, including a change between null and
            /// empty.
            /// </summary>
            public string AmendmentType
            {
                get
                {
                    return _amendmentType;
                }
                set
                {
                    if (String.Equals(_amendmentType, value, StringComparison.Ordinal))
                        return;
                    _amendmentType = value;
                    OnPropertyChanged(nameof(AmendmentType));
                }
            }


            /// <summary>
            /// DefaultValue(0) is descriptive metadata for designers and serializers and assigns
            /// nothing; the nullable amount reads as whatever the backing field holds until the
            /// setter is called.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get
                {
                    return _cGSTAmt;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal and a null and a number as
                    // unequal. Setting 0 over null therefore raises the event. It compares numbers
                    // with double.Equals, so 0.0 and -0.0 match, and NaN over NaN is treated as no
                    // change.
                    if (Nullable.Equals(_cGSTAmt, value))
                        return;
                    _cGSTAmt = value;
                    OnPropertyChanged(nameof(CGSTAmt));
                }
            }


            /// <summary>
            /// Example trace: setting 12.5 twice raises one notification; then setting null raises
            /// a second one, because a value and null are unequal under Nullable.Equals.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get
                {
                    return _sGSTAmt;
                }
                set
                {
                    if (Nullable.Equals(_sGSTAmt, value))
                        return;
                    _sGSTAmt = value;
                    OnPropertyChanged(nameof(SGSTAmt));
                }
            }


            /// <summary>
            /// Uses the same null-aware equality as CGSTAmt and SGSTAmt. None of the amount setters
            /// touch each other, so changing one amount never recalculates or notifies for another.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get
                {
                    return _iGSTAmt;
                }
                set
                {
                    if (Nullable.Equals(_iGSTAmt, value))
                        return;
                    _iGSTAmt = value;
                    OnPropertyChanged(nameof(IGSTAmt));
                }
            }


            /// <summary>
            /// Completes the four independent amounts of this class; the event fires with the name
            /// "CessAmt" only when the stored value actually changes.
            /// </summary>
            [DefaultValue(0)]
            public double? CessAmt
            {
                get
                {
                    return _cessAmt;
                }
                set
                {
                    if (Nullable.Equals(_cessAmt, value))
                        return;
                    _cessAmt = value;
                    OnPropertyChanged(nameof(CessAmt));
                }
            }


            /// <summary>
            /// Custom add and remove accessors store subscribers in the delegate field uid instead
            /// of a compiler-generated field. Both accessors change it only through the retry loops
            /// below.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // oldHandler is the snapshot this attempt builds on. currentHandler is what
                    // the field held when the swap was tried, and it seeds the next attempt if the
                    // swap loses.
                    PropertyChangedEventHandler oldHandler;
                    PropertyChangedEventHandler currentHandler = uid;
                    do
                    {
                        oldHandler = currentHandler;
                        // Delegate.Combine never changes its inputs; it returns a new delegate.
                        // With a null oldHandler it returns value itself, and with a null value it
                        // returns oldHandler unchanged.
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(oldHandler, value);
                        // CompareExchange writes newHandler only if uid still equals oldHandler,
                        // and it returns the value it found. If another thread changed uid in
                        // between, the loop condition sees a mismatch and retries with that
                        // fresher value, so no concurrent subscription is lost.
                        currentHandler = System.Threading.Interlocked.CompareExchange(ref uid, newHandler, oldHandler);
                    } while (currentHandler != (object)oldHandler);
                }
                remove
                {
                    // The removal loop mirrors the add loop, so a subscribe and an unsubscribe
                    // running at the same time cannot overwrite each other's result.
                    PropertyChangedEventHandler oldHandler;
                    PropertyChangedEventHandler currentHandler = uid;
                    do
                    {
                        oldHandler = currentHandler;
                        // Delegate.Remove drops the last matching entry from the invocation list.
                        // If value was never added, the list comes back unchanged. Removing the
                        // only subscriber yields null, which OnPropertyChanged then treats as
                        // having no listeners.
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(oldHandler, value);
                        currentHandler = System.Threading.Interlocked.CompareExchange(ref uid, newHandler, oldHandler);
                    } while (currentHandler != (object)oldHandler);
                }
            }

            /// <summary>
            /// Every setter routes through this virtual method, so an override sees each real
            /// change exactly once, after the new value is stored. An override that skips the base
            /// call silences all subscribers.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The field is read once into a local so that a concurrent unsubscribe cannot set
                // it to null between the null check and the invocation. The local keeps the list
                // that existed at that moment.
                PropertyChangedEventHandler H = uid;
                // With no subscribers nothing is allocated; the event args object is created only
                // when a handler will receive it.
                if (H != null)
                    H(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }
        #endregion Isd  Model

        #region EcomDetails  Model
        [Table("FormGSTR2EcomInv")]
        public partial class EcomDetails : INotifyPropertyChanged
        {
            #region Class Members
            /// <summary>
            /// Backing fields for the properties below. Each value field of the invoice is
            /// typically followed by a byte with MismatchFlag in its name, which starts at 0 and
            /// can hold 0 to 255.
            /// </summary>
            int _Id;
            int _Gstr2Id;
            string _ctlUploadFlag;
            string _CTIN;
            string _CTINTradeName;
            /// <summary>
            /// Like every mismatch byte here, this is exposed through a NotMapped property, so its
            /// value lives only in memory and is not stored in the table.
            /// </summary>
            byte _CTINMismatchFlag;
            string _CounterPartyFilingStatus;
            string _ActionFlag;
            string _CheckSum;
            string _InvoiceNum;
            byte _InvoiceNumMismatchFlag;
            /// <summary>
            /// Nullable, so an invoice row can have no date at all; it starts as null rather than
            /// DateTime.MinValue.
            /// </summary>
            DateTime? _InvoiceDate;
            byte _InvoiceDateMismatchFlag;
            /// <summary>
            /// Amount fields are nullable doubles that start as null, which is distinct from an
            /// amount of zero.
            /// </summary>
            double? _InvoiceValue;
            byte _InvoiceValueMismatchFlag;
            string _POS;
            byte _POSMismatchFlag;
            string _ReverseCharge;
            byte _ReverseChargeMismatchFlag;
            string _InvoiceType;
            byte _InvoiceTypeMismatchFlag;
            string _UploadedBy;
            /// <summary>
            /// A byte like the mismatch flags, but its property is mapped, so this flag is
            /// persisted with the row.
            /// </summary>
            byte _ReconcilationFlag;
            string _CounterPartyFlag;
            string _OriginalPeriod;
            /// <summary>
            /// Starts at 0, which matches the DefaultValue(0) declared on the LineNo property.
            /// </summary>
            int _LineNo;
            double? _TaxableValue;
            byte _TaxableValueMismatchFlag;
            double? _Rate;
            byte _RateMismatchFlag;
            double? _IGSTAmt;
            byte _IGSTAmtMismatchFlag;
            double? _CGSTAmt;
            byte _CGSTAmtMismatchFlag;
            double? _SGSTAmt;
            byte _SGSTAmtMismatchFlag;
            double? _InvCessAmt;
            byte _InvCessAmtMismatchFlag;
            double? _TotalAmount;
            /// <summary>
            /// The error text and code are plain mapped strings; nothing in this class sets them,
            /// so they change only when a caller assigns them.
            /// </summary>
            string _ErrorMessage;
            string _ErrorCode;
            string _ViewMode;
            /// <summary>
            /// FilingPeriod is in-memory only, unlike OriginalPeriod above it, which is mapped.
            /// </summary>
            string _FilingPeriod;
            string _Flag;
            string _Gstr3BFilingStatus;
            string _DateOfCancellationOfSupplier;
            string _DateOfFilingGstr1Or5OfSupplier;
            string _FilingPeriodOfGstr1Or5OfSupplier;
            string _ReturnPeriodInWhichOriginalInvoiceIsVisible;
            /// <summary>
            /// Shares its name with IsdDtls.AmendmentType, but each nested class keeps its own
            /// field.
            /// </summary>
            string _AmendmentType;
            #endregion

            #region  Public Methods
            /// <summary>
            /// Key marks Id as the entity's primary key for the Table mapping declared on the
            /// class. The int setter compares with ==, so assigning the current id is ignored.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return _Id;
                }
                set
                {
                    if (_Id == value)
                        return;
                    _Id = value;
                    // A notification on Id is raised like any other property's, so binding code
                    // sees a key change made after a row is saved.
                    OnPropertyChanged(nameof(Id));
                }
            }


            /// <summary>
            /// An int reference kept as a mapped column. It starts at 0 and raises the event only
            /// when it actually changes.
            /// </summary>
            public int Gstr2Id
            {
                get
                {
                    return _Gstr2Id;
                }
                set
                {
                    if (_Gstr2Id == value)
                        return;
                    _Gstr2Id = value;
                    OnPropertyChanged(nameof(Gstr2Id));
                }
            }

            /// <summary>
            /// The name is kept as it stands; the property is a mapped string with the same ordinal
            /// equality rule as the other text columns.
            /// </summary>
            public string ctlUploadFlag
            {
                get
                {
                    return _ctlUploadFlag;
                }
                set
                {
                    if (String.Equals(_ctlUploadFlag, value, StringComparison.Ordinal))
                        return;
                    _ctlUploadFlag = value;
                    OnPropertyChanged(nameof(ctlUploadFlag));
                }
            }

            /// <summary>
            /// CTIN is mapped and compared ordinally, so values that differ only in letter case
            /// count as a change and notify.
            /// </summary>
            public string CTIN
            {
                get
                {
                    return _CTIN;
                }
                set
                {
                    if (String.Equals(_CTIN, value, StringComparison.Ordinal))
                        return;
                    _CTIN = value;
                    OnPropertyChanged(nameof(CTIN));
                }
            }

            /// <summary>
            /// NotMapped keeps this value out of the table. The setter still raises
            /// PropertyChanged, so bound views update even though the value is never saved.
            /// </summary>
            [NotMapped]
            public string CTINTradeName
            {
                get
                {
                    return _CTINTradeName;
                }
                set
                {
                    if (String.Equals(_CTINTradeName, value, StringComparison.Ordinal))
                        return;
                    _CTINTradeName = value;
                    OnPropertyChanged(nameof(CTINTradeName));
                }
            }


            /// <summary>
            /// Starts at 0. Setting 0 again is ignored, while any other byte value raises the event
            /// once.
            /// </summary>
            [NotMapped]
            public byte CTINMismatchFlag
            {
                get
                {
                    return _CTINMismatchFlag;
                }
                set
                {
                    if (_CTINMismatchFlag == value)
                        return;
                    _CTINMismatchFlag = value;
                    OnPropertyChanged(nameof(CTINMismatchFlag));
                }
            }

            /// <summary>
            /// Stored as free text; the class does not check it against any fixed set of statuses.
            /// </summary>
            public string CounterPartyFilingStatus
            {
                get
                {
                    return _CounterPartyFilingStatus;
                }
                set
                {
                    if (String.Equals(_CounterPartyFilingStatus, value, StringComparison.Ordinal))
                        return;
                    _CounterPartyFilingStatus = value;
                    OnPropertyChanged(nameof(CounterPartyFilingStatus));
                }
            }

            /// <summary>
            /// The setter raises PropertyChanged for every distinct value and does not restrict
            /// which values are accepted.
            /// </summary>
            public string ActionFlag
            {
                get
                {
                    return _ActionFlag;
                }
                set
                {
                    if (String.Equals(_ActionFlag, value, StringComparison.Ordinal))
                        return;
                    _ActionFlag = value;
                    OnPropertyChanged(nameof(ActionFlag));
                }
            }

            /// <summary>
            /// Held as text and compared exactly; the class neither computes nor verifies it.
            /// </summary>
            public string CheckSum
            {
                get
                {
                    return _CheckSum;
                }
                set
                {
                    if (String.Equals(_CheckSum, value, StringComparison.Ordinal))
                        return;
                    _CheckSum = value;
                    OnPropertyChanged(nameof(CheckSum));
                }
            }

            /// <summary>
            /// Invoice numbers are compared ordinally, so "inv1" and "INV1" are different values.
            /// </summary>
            public string InvoiceNum
            {
                get
                {
                    return _InvoiceNum;
                }
                set
                {
                    if (String.Equals(_InvoiceNum, value, StringComparison.Ordinal))
                        return;
                    _InvoiceNum = value;
                    OnPropertyChanged(nameof(InvoiceNum));
                }
            }

            [NotMapped]
            public byte InvoiceNumMismatchFlag
            {
                get
                {
                    return _InvoiceNumMismatchFlag;
                }
                set
                {
                    if (_InvoiceNumMismatchFlag == value)
                        return;
                    _InvoiceNumMismatchFlag = value;
                    OnPropertyChanged(nameof(InvoiceNumMismatchFlag));
                }
            }

            /// <summary>
            /// The lifted == compares only the Ticks of the two dates and ignores DateTimeKind. A
            /// Utc and a Local value with the same clock reading therefore count as equal and raise
            /// no event, while null against any date counts as a change.
            /// </summary>
            public DateTime? InvoiceDate
            {
                get
                {
                    return _InvoiceDate;
                }
                set
                {
                    if (_InvoiceDate == value)
                        return;
                    _InvoiceDate = value;
                    OnPropertyChanged(nameof(InvoiceDate));
                }
            }

            [NotMapped]
            public byte InvoiceDateMismatchFlag
            {
                get
                {
                    return _InvoiceDateMismatchFlag;
                }
                set
                {
                    if (_InvoiceDateMismatchFlag == value)
                        return;
                    _InvoiceDateMismatchFlag = value;
                    OnPropertyChanged(nameof(InvoiceDateMismatchFlag));
                }
            }


            /// <summary>
            /// Nullable.Equals decides change here: null to 0 notifies, 0 to 0 does not, and a
            /// repeated NaN is treated as unchanged.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get
                {
                    return _InvoiceValue;
                }
                set
                {
                    if (Nullable.Equals(_InvoiceValue, value))
                        return;
                    _InvoiceValue = value;
                    OnPropertyChanged(nameof(InvoiceValue));
                }
            }

            [NotMapped]
            public byte InvoiceValueMismatchFlag
            {
                get
                {
                    return _InvoiceValueMismatchFlag;
                }
                set
                {
                    if (_InvoiceValueMismatchFlag == value)
                        return;
                    _InvoiceValueMismatchFlag = value;
                    OnPropertyChanged(nameof(InvoiceValueMismatchFlag));
                }
            }

            /// <summary>
            /// POS is kept as text with no validation; changing only the case of the text still
            /// counts as a change.
            /// </summary>
            public string POS
            {
                get
                {
                    return _POS;
                }
                set
                {
                    if (String.Equals(_POS, value, StringComparison.Ordinal))
                        return;
                    _POS = value;
                    OnPropertyChanged(nameof(POS));
                }
            }

            [NotMapped]
            public byte POSMismatchFlag
            {
                get
                {
                    return _POSMismatchFlag;
                }
                set
                {
                    if (_POSMismatchFlag == value)
                        return;
                    _POSMismatchFlag = value;
                    OnPropertyChanged(nameof(POSMismatchFlag));
                }
            }

            /// <summary>
            /// Stored as a string rather than a bool, so any text is accepted and compared exactly.
            /// </summary>
            public string ReverseCharge
            {
                get
                {
                    return _ReverseCharge;
                }
                set
                {
                    if (String.Equals(_ReverseCharge, value, StringComparison.Ordinal))
                        return;
                    _ReverseCharge = value;
                    OnPropertyChanged(nameof(ReverseCharge));
                }
            }

            [NotMapped]
            public byte ReverseChargeMismatchFlag
            {
                get
                {
                    return _ReverseChargeMismatchFlag;
                }
                set
                {
                    if (_ReverseChargeMismatchFlag == value)
                        return;
                    _ReverseChargeMismatchFlag = value;
                    OnPropertyChanged(nameof(ReverseChargeMismatchFlag));
                }
            }

            /// <summary>
            /// Like the other mapped text columns, the value is stored verbatim and compared
            /// ordinally.
            /// </summary>
            public string InvoiceType
            {
                get
                {
                    return _InvoiceType;
                }
                set
                {
                    if (String.Equals(_InvoiceType, value, StringComparison.Ordinal))
                        return;
                    _InvoiceType = value;
                    OnPropertyChanged(nameof(InvoiceType));
                }
            }

            [NotMapped]
            public byte InvoiceTypeMismatchFlag
            {
                get
                {
                    return _InvoiceTypeMismatchFlag;
                }
                set
                {
                    if (_InvoiceTypeMismatchFlag == value)
                        return;
                    _InvoiceTypeMismatchFlag = value;
                    OnPropertyChanged(nameof(InvoiceTypeMismatchFlag));
                }
            }

            /// <summary>
            /// Plain mapped text; the class sets it only through this setter and fills in no
            /// default.
            /// </summary>
            public string UploadedBy
            {
                get
                {
                    return _UploadedBy;
                }
                set
                {
                    if (String.Equals(_UploadedBy, value, StringComparison.Ordinal))
                        return;
                    _UploadedBy = value;
                    OnPropertyChanged(nameof(UploadedBy));
                }
            }

            /// <summary>
            /// Mapped, unlike the mismatch bytes; its value 0 to 255 is saved with the row and
            /// reported on every real change.
            /// </summary>
            public byte ReconcilationFlag
            {
                get
                {
                    return _ReconcilationFlag;
                }
                set
                {
                    if (_ReconcilationFlag == value)
                        return;
                    _ReconcilationFlag = value;
                    OnPropertyChanged(nameof(ReconcilationFlag));
                }
            }

            /// <summary>
            /// Free text compared ordinally; it is independent of the similarly named
            /// CounterPartyFilingStatus.
            /// </summary>
            public string CounterPartyFlag
            {
                get
                {
                    return _CounterPartyFlag;
                }
                set
                {
                    if (String.Equals(_CounterPartyFlag, value, StringComparison.Ordinal))
                        return;
                    _CounterPartyFlag = value;
                    OnPropertyChanged(nameof(CounterPartyFlag));
                }
            }

            /// <summary>
            /// Kept as text with no parsing, so periods are compared as exact strings and not as
            /// dates.
            /// </summary>
            public string OriginalPeriod
            {
                get
                {
                    return _OriginalPeriod;
                }
                set
                {
                    if (String.Equals(_OriginalPeriod, value, StringComparison.Ordinal))
                        return;
                    _OriginalPeriod = value;
                    OnPropertyChanged(nameof(OriginalPeriod));
                }
            }


            /// <summary>
            /// DefaultValue(0) here only restates the int default of 0, and it assigns nothing at
            /// run time.
            /// </summary>
            [DefaultValue(0)]
            public int LineNo
            {
                get
                {
                    return _LineNo;
                }
                set
                {
                    if (_LineNo == value)
                        return;
                    _LineNo = value;
                    OnPropertyChanged(nameof(LineNo));
                }
            }


            /// <summary>
            /// TaxableValue and the tax amounts are stored separately; setting this value neither
            /// derives nor checks the amounts below it.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get
                {
                    return _TaxableValue;
                }
                set
                {
                    if (Nullable.Equals(_TaxableValue, value))
                        return;
                    _TaxableValue = value;
                    OnPropertyChanged(nameof(TaxableValue));
                }
            }

            [NotMapped]
            public byte TaxableValueMismatchFlag
            {
                get
                {
                    return _TaxableValueMismatchFlag;
                }
                set
                {
                    if (_TaxableValueMismatchFlag == value)
                        return;
                    _TaxableValueMismatchFlag = value;
                    OnPropertyChanged(nameof(TaxableValueMismatchFlag));
                }
            }


            /// <summary>
            /// The rate is stored as given and never applied to TaxableValue inside this class.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get
                {
                    return _Rate;
                }
                set
                {
                    if (Nullable.Equals(_Rate, value))
                        return;
                    _Rate = value;
                    OnPropertyChanged(nameof(Rate));
                }
            }

            [NotMapped]
            public byte RateMismatchFlag
            {
                get
                {
                    return _RateMismatchFlag;
                }
                set
                {
                    if (_RateMismatchFlag == value)
                        return;
                    _RateMismatchFlag = value;
                    OnPropertyChanged(nameof(RateMismatchFlag));
                }
            }


            /// <summary>
            /// This amount is mapped. Its mismatch byte just below is NotMapped and is not changed
            /// when the amount changes.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get
                {
                    return _IGSTAmt;
                }
                set
                {
                    if (Nullable.Equals(_IGSTAmt, value))
                        return;
                    _IGSTAmt = value;
                    OnPropertyChanged(nameof(IGSTAmt));
                }
            }

            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get
                {
                    return _IGSTAmtMismatchFlag;
                }
                set
                {
                    if (_IGSTAmtMismatchFlag == value)
                        return;
                    _IGSTAmtMismatchFlag = value;
                    OnPropertyChanged(nameof(IGSTAmtMismatchFlag));
                }
            }


            /// <summary>
            /// Same null-aware equality as IGSTAmt: setting 9 over 9 is silent, and setting null
            /// over 9 notifies.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get
                {
                    return _CGSTAmt;
                }
                set
                {
                    if (Nullable.Equals(_CGSTAmt, value))
                        return;
                    _CGSTAmt = value;
                    OnPropertyChanged(nameof(CGSTAmt));
                }
            }

            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get
                {
                    return _CGSTAmtMismatchFlag;
                }
                set
                {
                    if (_CGSTAmtMismatchFlag == value)
                        return;
                    _CGSTAmtMismatchFlag = value;
                    OnPropertyChanged(nameof(CGSTAmtMismatchFlag));
                }
            }


            /// <summary>
            /// Independent of CGSTAmt; the class does not enforce any relation between the two
            /// amounts.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get
                {
                    return _SGSTAmt;
                }
                set
                {
                    if (Nullable.Equals(_SGSTAmt, value))
                        return;
                    _SGSTAmt = value;
                    OnPropertyChanged(nameof(SGSTAmt));
                }
            }

            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get
                {
                    return _SGSTAmtMismatchFlag;
                }
                set
                {
                    if (_SGSTAmtMismatchFlag == value)
                        return;
                    _SGSTAmtMismatchFlag = value;
                    OnPropertyChanged(nameof(SGSTAmtMismatchFlag));
                }
            }


            /// <summary>
            /// The cess amount is held apart from IsdDtls.CessAmt and has its own mismatch flag
            /// below.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get
                {
                    return _InvCessAmt;
                }
                set
                {
                    if (Nullable.Equals(_InvCessAmt, value))
                        return;
                    _InvCessAmt = value;
                    OnPropertyChanged(nameof(InvCessAmt));
                }
            }

            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get
                {
                    return _InvCessAmtMismatchFlag;
                }
                set
                {
                    if (_InvCessAmtMismatchFlag == value)
                        return;
                    _InvCessAmtMismatchFlag = value;
                    OnPropertyChanged(nameof(InvCessAmtMismatchFlag));
                }
            }


            /// <summary>
            /// TotalAmount is stored, not computed: changing IGSTAmt, CGSTAmt, SGSTAmt or
            /// InvCessAmt leaves it as it was until a caller sets it.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get
                {
                    return _TotalAmount;
                }
                set
                {
                    if (Nullable.Equals(_TotalAmount, value))
                        return;
                    _TotalAmount = value;
                    OnPropertyChanged(nameof(TotalAmount));
                }
            }

            /// <summary>
            /// Mapped text; null and empty are distinct, so clearing a message from "" to null
            /// still raises an event.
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
                        return;
                    _ErrorMessage = value;
                    OnPropertyChanged(nameof(ErrorMessage));
                }
            }

            public string ErrorCode
            {
                get
                {
                    return _ErrorCode;
                }
                set
                {
                    if (String.Equals(_ErrorCode, value, StringComparison.Ordinal))
                        return;
                    _ErrorCode = value;
                    OnPropertyChanged(nameof(ErrorCode));
                }
            }

            /// <summary>
            /// In-memory only and kept out of the table; the setter raises PropertyChanged only
            /// when the text changes.
            /// </summary>
            [NotMapped]
            public string ViewMode
            {
                get
                {
                    return _ViewMode;
                }
                set
                {
                    if (String.Equals(_ViewMode, value, StringComparison.Ordinal))
                        return;
                    _ViewMode = value;
                    OnPropertyChanged(nameof(ViewMode));
                }
            }

            /// <summary>
            /// In-memory only, whereas OriginalPeriod and the supplier filing period below are
            /// mapped columns.
            /// </summary>
            [NotMapped]
            public string FilingPeriod
            {
                get
                {
                    return _FilingPeriod;
                }
                set
                {
                    if (String.Equals(_FilingPeriod, value, StringComparison.Ordinal))
                        return;
                    _FilingPeriod = value;
                    OnPropertyChanged(nameof(FilingPeriod));
                }
            }

            /// <summary>
            /// Not persisted. It has no tie to ctlUploadFlag or CounterPartyFlag in this class.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get
                {
                    return _Flag;
                }
                set
                {
                    if (String.Equals(_Flag, value, StringComparison.Ordinal))
                        return;
                    _Flag = value;
                    OnPropertyChanged(nameof(Flag));
                }
            }

            /// <summary>
            /// A mapped text column stored exactly as assigned.
            /// </summary>
            public string Gstr3BFilingStatus
            {
                get
                {
                    return _Gstr3BFilingStatus;
                }
                set
                {
                    if (String.Equals(_Gstr3BFilingStatus, value, StringComparison.Ordinal))
                        return;
                    _Gstr3BFilingStatus = value;
                    OnPropertyChanged(nameof(Gstr3BFilingStatus));
                }
            }

            /// <summary>
            /// Held as a string and not parsed as a DateTime, so two spellings of the same day
            /// count as a change.
            /// </summary>
            public string DateOfCancellationOfSupplier
            {
                get
                {
                    return _DateOfCancellationOfSupplier;
                }
                set
                {
                    if (String.Equals(_DateOfCancellationOfSupplier, value, StringComparison.Ordinal))
                        return;
                    _DateOfCancellationOfSupplier = value;
                    OnPropertyChanged(nameof(DateOfCancellationOfSupplier));
                }
            }

            /// <summary>
            /// Text compared ordinally, with no date parsing or validation of any kind.
            /// </summary>
            public string DateOfFilingGstr1Or5OfSupplier
            {
                get
                {
                    return _DateOfFilingGstr1Or5OfSupplier;
                }
                set
                {
                    if (String.Equals(_DateOfFilingGstr1Or5OfSupplier, value, StringComparison.Ordinal))
                        return;
                    _DateOfFilingGstr1Or5OfSupplier = value;
                    OnPropertyChanged(nameof(DateOfFilingGstr1Or5OfSupplier));
                }
            }

            /// <summary>
            /// Mapped text, separate from the NotMapped FilingPeriod property.
            /// </summary>
            public string FilingPeriodOfGstr1Or5OfSupplier
            {
                get
                {
                    return _FilingPeriodOfGstr1Or5OfSupplier;
                }
                set
                {
                    if (String.Equals(_FilingPeriodOfGstr1Or5OfSupplier, value, StringComparison.Ordinal))
                        return;
                    _FilingPeriodOfGstr1Or5OfSupplier = value;
                    OnPropertyChanged(nameof(FilingPeriodOfGstr1Or5OfSupplier));
                }
            }

            /// <summary>
            /// Stored verbatim. The class does not check it against OriginalPeriod or FilingPeriod.
            /// </summary>
            public string ReturnPeriodInWhichOriginalInvoiceIsVisible
            {
                get
                {
                    return _ReturnPeriodInWhichOriginalInvoiceIsVisible;
                }
                set
                {
                    if (String.Equals(_ReturnPeriodInWhichOriginalInvoiceIsVisible, value, StringComparison.Ordinal))
                        return;
                    _ReturnPeriodInWhichOriginalInvoiceIsVisible = value;
                    OnPropertyChanged(nameof(ReturnPeriodInWhichOriginalInvoiceIsVisible));
                }
            }

            /// <summary>
            /// The last mapped column; it follows the same ordinal check as AmendmentType in
            /// IsdDtls.
            /// </summary>
            public string AmendmentType
            {
                get
                {
                    return _AmendmentType;
                }
                set
                {
                    if (String.Equals(_AmendmentType, value, StringComparison.Ordinal))
                        return;
                    _AmendmentType = value;
                    OnPropertyChanged(nameof(AmendmentType));
                }
            }

            #endregion

            #region  PropertyChanged implementation
            /// <summary>
            /// NonSerialized keeps subscriber delegates out of binary serialization of the entity,
            /// so a copy made that way starts with no listeners.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _PropertyChanged;
            /// <summary>
            /// These accessors repeat the compare-and-swap scheme of IsdDtls, working on
            /// _PropertyChanged.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    PropertyChangedEventHandler oldHandler;
                    PropertyChangedEventHandler currentHandler = _PropertyChanged;
                    do
                    {
                        // Each attempt starts from the value last seen in the field, so the
                        // combined list always includes every handler added by other threads.
                        oldHandler = currentHandler;
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(oldHandler, value);
                        // If another thread changed the field first, the returned value differs
                        // from oldHandler and the loop rebuilds the list from that value.
                        currentHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, newHandler, oldHandler);
                    } while (currentHandler != (object)oldHandler);
                }
                remove
                {
                    PropertyChangedEventHandler oldHandler;
                    PropertyChangedEventHandler currentHandler = _PropertyChanged;
                    do
                    {
                        oldHandler = currentHandler;
                        // Removing a handler that was never added leaves the list as it was;
                        // removing the last one stores null.
                        PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(oldHandler, value);
                        currentHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, newHandler, oldHandler);
                    } while (currentHandler != (object)oldHandler);
                }
            }

            /// <summary>
            /// All setters in EcomDetails call this after storing their value; an override must
            /// call the base method for subscribers to be told.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Reading the field once into H means an unsubscribe racing with this call cannot
                // cause a null dereference between the check and the call.
                PropertyChangedEventHandler H = _PropertyChanged;
                if (H != null)
                    H(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }
        #endregion EcomDetails  Model

    }
    #endregion Gstr2  Model
}
