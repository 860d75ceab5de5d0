/*
 * Holds one invoice row of a GSTR1 B2B set as an entity class nested in the partial Gstr1 class,
 * mapped by the Table attribute to FormGSTR1B2BInv. Each public property wraps one private field,
 * and its setter follows the same three steps: compare the incoming value with the stored one,
 * return early if they are equal, otherwise store it and call OnPropertyChanged with the
 * property's own name. Properties marked NotMapped, mostly the per-field MismatchFlag and
 * ValidationFlag pairs plus the two trade names, are kept in memory only, while the rest map to
 * table columns. No property reads, derives or updates another, so setters can be called in any
 * order and each one raises at most one notification, for its own name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr1 : INotifyPropertyChanged
    {
        [Table("FormGSTR1B2BInv")]
        public partial class B2BInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for the properties below; the only state the class holds. Until
            /// assigned, the ints and bytes are 0, the strings are null and every nullable type is
            /// null, so a freshly constructed row has no amounts, no date and all flags at zero.
            /// </summary>
            private int mInvId;
            private int mGstr1Id;
            private string mctlUploadFlag;
            private string mCTIN;
            /// <summary>
            /// Mismatch flags are stored as byte (0 to 255) while validation flags are int; the two
            /// kinds for the same column are set independently and nothing here keeps them
            /// consistent with each other or with the value they describe.
            /// </summary>
            private byte mCTINMismatchFlag;
            private int mCtinValidationFlag;
            private string mCTINTradeName;
            private string mCounterPartyFilingStatus;
            private string mActionFlag;
            private string mCheckSum;
            private string mUploadedBy;
            private string mInvoiceNum;
            private byte mInvoiceNumMismatchFlag;
            private int mInvoiceNumValidationFlag;
            private DateTime? mInvoiceDate;
            private byte mInvoiceDateMismatchFlag;
            private int mInvoiceDateValidationFlag;
            private double? mInvoiceValue;
            /// <summary>
            /// Unlike the other mismatch fields this one is an int, matching the int type of the
            /// InvoiceValueMismatchFlag property that exposes it.
            /// </summary>
            private int mInvoiceValueMismatchFlag;
            private int mInvoiceValueValidationFlag;
            private string mPOS;
            private byte mPOSMismatchFlag;
            private int mPOSValidationFlag;
            private string mReverseCharge;
            private byte mReverseChargeMismatchFlag;
            private int mReverseChargeValidationFlag;
            private string mEcomCTIN;
            private byte mEcomCTINMismatchFlag;
            private int mEcomCTINValidationFlag;
            private string mEcomCTINTradeName;
            private string mInvoiceType;
            private byte mInvoiceTypeMismatchFlag;
            private int mInvoiceTypeValidationFlag;
            private double? mDifferentialPercent;
            private byte mDifferentialPercentMismatchFlag;
            private int mDifferentialPercentValidationFlag;
            private string mCounterPartyFlag;
            private string mOriginalPeriod;
            private int? mLineNo;
            private double? mRate;
            private byte mRateMismatchFlag;
            private int mRateValidationFlag;
            private double? mTaxableValue;
            private byte mTaxableValueMismatchFlag;
            private int mTaxableValueValidationFlag;
            private double? mIGSTAmt;
            private byte mIGSTAmtMismatchFlag;
            private int mIGSTAmtValidationFlag;
            private double? mCGSTAmt;
            private byte mCGSTAmtMismatchFlag;
            private int mCGSTAmtValidationFlag;
            private double? mSGSTAmt;
            private byte mSGSTAmtMismatchFlag;
            private int mSGSTAmtValidationFlag;
            private double? mInvCessAmt;
            private byte mInvCessAmtMismatchFlag;
            private int mInvCessAmtValidationFlag;
            private double? mTotalAmount;
            private byte mTotalAmountMismatchFlag;
            private string mErrorMessage;
            private string mInvoiceStatus;
            private int mRowNo;
            private string mIrn;
            private string mIrnSource;
            private DateTime? mIrnDate;
            private string mEInvoiceStatus;
            private string mCounterPartyRemarks;
            private string mSupplierTradeName;
            private byte mSupplierTradeNameMismatchFlag;
            private string mOriginalInvoiceNum;
            private string mOriginalCTIN;

            /// <summary>
            /// Key marks InvId as the entity's primary key, so two rows tracked by the same context
            /// must not share a value.
            /// </summary>
            [Key]
            public int InvId
            {
                get { return mInvId; }
                set
                {
                    // Equality guard: writing the value already held, for example 5 over 5,
                    // returns here and raises no PropertyChanged, which stops listeners that write
                    // the value back from looping on their own notifications.
                    if (mInvId == value)
                    {
                        return;
                    }
                    mInvId = value;
                    // The name is a hard-coded literal, so it must match the property name
                    // exactly; if the property is renamed without changing this string, listeners
                    // filtering on the new name never hear about the change.
                    OnPropertyChanged("InvId");
                }
            }

            /// <summary>
            /// Required on a non-nullable int can never fail, because the value is never null; a
            /// Gstr1Id of 0 passes annotation validation just as any other number does.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get { return mGstr1Id; }
                set
                {
                    if (mGstr1Id == value)
                    {
                        return;
                    }
                    mGstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }

            public string ctlUploadFlag
            {
                get { return mctlUploadFlag; }
                set
                {
                    // Ordinal comparison is case-sensitive and culture-independent, so changing
                    // "y" to "Y" counts as a change and raises the event; null and "" are also
                    // treated as different, while null over null returns early.
                    if (string.Equals(mctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            public string CTIN
            {
                get { return mCTIN; }
                set
                {
                    if (string.Equals(mCTIN, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mCTIN = value;
                    OnPropertyChanged("CTIN");
                }
            }


            /// <summary>
            /// NotMapped keeps this flag out of the table mapping: it is neither saved nor loaded,
            /// so it resets to 0 whenever the row is read back from the database and must be
            /// recomputed by whatever code fills it.
            /// </summary>
            [NotMapped]
            public byte CTINMismatchFlag
            {
                get { return mCTINMismatchFlag; }
                set
                {
                    if (mCTINMismatchFlag == value)
                    {
                        return;
                    }
                    mCTINMismatchFlag = value;
                    OnPropertyChanged("CTINMismatchFlag");
                }
            }

            /// <summary>
            /// The validation flag is an int kept next to the byte mismatch flag for the same
            /// column; setting one has no effect on the other.
            /// </summary>
            [NotMapped]
            public int CtinValidationFlag
            {
                get { return mCtinValidationFlag; }
                set
                {
                    if (mCtinValidationFlag == value)
                    {
                        return;
                    }
                    mCtinValidationFlag = value;
                    OnPropertyChanged("CtinValidationFlag");
                }
            }

            /// <summary>
            /// The trade name is not mapped, so it exists only on the in-memory object; a row
            /// loaded from the database starts with it null.
            /// </summary>
            [NotMapped]
            public string CTINTradeName
            {
                get { return mCTINTradeName; }
                set
                {
                    if (string.Equals(mCTINTradeName, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mCTINTradeName = value;
                    OnPropertyChanged("CTINTradeName");
                }
            }

            /// <summary>
            /// A mapped string stored as given: the setter does no trimming, case folding or
            /// checking against a list of known statuses.
            /// </summary>
            public string CounterPartyFilingStatus
            {
                get { return mCounterPartyFilingStatus; }
                set
                {
                    if (string.Equals(mCounterPartyFilingStatus, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mCounterPartyFilingStatus = value;
                    OnPropertyChanged("CounterPartyFilingStatus");
                }
            }

            /// <summary>
            /// ActionFlag, like the other strings, is compared ordinally, so changing only the case
            /// of a letter still counts as a change and raises the event.
            /// </summary>
            public string ActionFlag
            {
                get { return mActionFlag; }
                set
                {
                    if (string.Equals(mActionFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mActionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// The checksum is persisted verbatim; nothing in this class computes it or checks it
            /// against the other fields, so changing an amount leaves it as it was.
            /// </summary>
            public string CheckSum
            {
                get { return mCheckSum; }
                set
                {
                    if (string.Equals(mCheckSum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mCheckSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// UploadedBy is a plain mapped string with no length or format check in the setter.
            /// </summary>
            public string UploadedBy
            {
                get { return mUploadedBy; }
                set
                {
                    if (string.Equals(mUploadedBy, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mUploadedBy = value;
                    OnPropertyChanged("UploadedBy");
                }
            }

            /// <summary>
            /// InvoiceNum is compared ordinally, so numbers that differ only by letter case or by
            /// spaces at either end are different values, and each such edit raises the event.
            /// </summary>
            public string InvoiceNum
            {
                get { return mInvoiceNum; }
                set
                {
                    if (string.Equals(mInvoiceNum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mInvoiceNum = value;
                    OnPropertyChanged("InvoiceNum");
                }
            }

            [NotMapped]
            public byte InvoiceNumMismatchFlag
            {
                // This flag and the validation flag below are in-memory companions of InvoiceNum;
                // the setter of InvoiceNum does not reset either of them.
                get { return mInvoiceNumMismatchFlag; }
                set
                {
                    if (mInvoiceNumMismatchFlag == value)
                    {
                        return;
                    }
                    mInvoiceNumMismatchFlag = value;
                    OnPropertyChanged("InvoiceNumMismatchFlag");
                }
            }

            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get { return mInvoiceNumValidationFlag; }
                set
                {
                    if (mInvoiceNumValidationFlag == value)
                    {
                        return;
                    }
                    mInvoiceNumValidationFlag = value;
                    OnPropertyChanged("InvoiceNumValidationFlag");
                }
            }

            /// <summary>
            /// DisplayFormat affects only how data-annotation-aware display code renders the date:
            /// two-digit day, two-digit month and four-digit year, separated by hyphens. Without
            /// ApplyFormatInEditMode it does not apply in edit mode, and it never changes the
            /// stored value or how it is persisted.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? InvoiceDate
            {
                get { return mInvoiceDate; }
                set
                {
                    // Lifted equality on DateTime? is true when both are null, false when only one
                    // is null, and otherwise compares ticks only; two values with the same ticks
                    // but a different DateTimeKind are equal, so that change is not stored and
                    // raises nothing.
                    if (mInvoiceDate == value)
                    {
                        return;
                    }
                    mInvoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// Date mismatch and validation flags are unmapped, so after a reload both are 0
            /// regardless of what was set before saving.
            /// </summary>
            [NotMapped]
            public byte InvoiceDateMismatchFlag
            {
                get { return mInvoiceDateMismatchFlag; }
                set
                {
                    if (mInvoiceDateMismatchFlag == value)
                    {
                        return;
                    }
                    mInvoiceDateMismatchFlag = value;
                    OnPropertyChanged("InvoiceDateMismatchFlag");
                }
            }

            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return mInvoiceDateValidationFlag; }
                set
                {
                    if (mInvoiceDateValidationFlag == value)
                    {
                        return;
                    }
                    mInvoiceDateValidationFlag = value;
                    OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }

            public double? InvoiceValue
            {
                get { return mInvoiceValue; }
                set
                {
                    // Nullable.Equals uses double.Equals, so NaN over NaN counts as equal and
                    // returns early, null over 0 counts as a change, and values are compared
                    // exactly: 0.1 + 0.2 over a stored 0.3 differ in binary and do raise the
                    // event.
                    if (Nullable.Equals(mInvoiceValue, value))
                    {
                        return;
                    }
                    mInvoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }

            /// <summary>
            /// Declared as int, not byte like the other mismatch flags, so code that treats all
            /// mismatch flags as byte must convert this one.
            /// </summary>
            [NotMapped]
            public int InvoiceValueMismatchFlag
            {
                get { return mInvoiceValueMismatchFlag; }
                set
                {
                    if (mInvoiceValueMismatchFlag == value)
                    {
                        return;
                    }
                    mInvoiceValueMismatchFlag = value;
                    OnPropertyChanged("InvoiceValueMismatchFlag");
                }
            }

            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get { return mInvoiceValueValidationFlag; }
                set
                {
                    if (mInvoiceValueValidationFlag == value)
                    {
                        return;
                    }
                    mInvoiceValueValidationFlag = value;
                    OnPropertyChanged("InvoiceValueValidationFlag");
                }
            }

            /// <summary>
            /// POS is stored as a string, so any code it carries is compared character by
            /// character; "07" and "7" are different values.
            /// </summary>
            public string POS
            {
                get { return mPOS; }
                set
                {
                    if (string.Equals(mPOS, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mPOS = value;
                    OnPropertyChanged("POS");
                }
            }

            /// <summary>
            /// Place-of-supply mismatch flag, held only in memory alongside the validation flag
            /// below.
            /// </summary>
            [NotMapped]
            public byte POSMismatchFlag
            {
                get { return mPOSMismatchFlag; }
                set
                {
                    if (mPOSMismatchFlag == value)
                    {
                        return;
                    }
                    mPOSMismatchFlag = value;
                    OnPropertyChanged("POSMismatchFlag");
                }
            }

            [NotMapped]
            public int POSValidationFlag
            {
                get { return mPOSValidationFlag; }
                set
                {
                    if (mPOSValidationFlag == value)
                    {
                        return;
                    }
                    mPOSValidationFlag = value;
                    OnPropertyChanged("POSValidationFlag");
                }
            }

            /// <summary>
            /// ReverseCharge is free text here: nothing restricts it to particular values, and
            /// null, "" and any other text are all accepted.
            /// </summary>
            public string ReverseCharge
            {
                get { return mReverseCharge; }
                set
                {
                    if (string.Equals(mReverseCharge, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mReverseCharge = value;
                    OnPropertyChanged("ReverseCharge");
                }
            }

            [NotMapped]
            public byte ReverseChargeMismatchFlag
            {
                get { return mReverseChargeMismatchFlag; }
                set
                {
                    if (mReverseChargeMismatchFlag == value)
                    {
                        return;
                    }
                    mReverseChargeMismatchFlag = value;
                    OnPropertyChanged("ReverseChargeMismatchFlag");
                }
            }

            [NotMapped]
            public int ReverseChargeValidationFlag
            {
                get { return mReverseChargeValidationFlag; }
                set
                {
                    if (mReverseChargeValidationFlag == value)
                    {
                        return;
                    }
                    mReverseChargeValidationFlag = value;
                    OnPropertyChanged("ReverseChargeValidationFlag");
                }
            }

            /// <summary>
            /// EcomCTIN is mapped and stored as given, separately from CTIN; setting one never
            /// touches the other.
            /// </summary>
            public string EcomCTIN
            {
                get { return mEcomCTIN; }
                set
                {
                    if (string.Equals(mEcomCTIN, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mEcomCTIN = value;
                    OnPropertyChanged("EcomCTIN");
                }
            }

            /// <summary>
            /// Each of the unmapped flag setters uses plain == on the numeric value, so any change,
            /// including back to 0, raises the event.
            /// </summary>
            [NotMapped]
            public byte EcomCTINMismatchFlag
            {
                get { return mEcomCTINMismatchFlag; }
                set
                {
                    if (mEcomCTINMismatchFlag == value)
                    {
                        return;
                    }
                    mEcomCTINMismatchFlag = value;
                    OnPropertyChanged("EcomCTINMismatchFlag");
                }
            }

            [NotMapped]
            public int EcomCTINValidationFlag
            {
                get { return mEcomCTINValidationFlag; }
                set
                {
                    if (mEcomCTINValidationFlag == value)
                    {
                        return;
                    }
                    mEcomCTINValidationFlag = value;
                    OnPropertyChanged("EcomCTINValidationFlag");
                }
            }

            /// <summary>
            /// Like CTINTradeName, this name is not mapped, so it is lost on reload and is not
            /// written to the table.
            /// </summary>
            [NotMapped]
            public string EcomCTINTradeName
            {
                get { return mEcomCTINTradeName; }
                set
                {
                    if (string.Equals(mEcomCTINTradeName, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mEcomCTINTradeName = value;
                    OnPropertyChanged("EcomCTINTradeName");
                }
            }

            /// <summary>
            /// InvoiceType is a mapped string compared ordinally, so the same type written with
            /// different letter case is treated as a new value.
            /// </summary>
            public string InvoiceType
            {
                get { return mInvoiceType; }
                set
                {
                    if (string.Equals(mInvoiceType, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mInvoiceType = value;
                    OnPropertyChanged("InvoiceType");
                }
            }

            [NotMapped]
            public byte InvoiceTypeMismatchFlag
            {
                get { return mInvoiceTypeMismatchFlag; }
                set
                {
                    // Returning before assignment also means the field is never written when the
                    // value is equal, so nothing extra is marked dirty by a no-op set.
                    if (mInvoiceTypeMismatchFlag == value)
                    {
                        return;
                    }
                    mInvoiceTypeMismatchFlag = value;
                    OnPropertyChanged("InvoiceTypeMismatchFlag");
                }
            }

            [NotMapped]
            public int InvoiceTypeValidationFlag
            {
                get { return mInvoiceTypeValidationFlag; }
                set
                {
                    if (mInvoiceTypeValidationFlag == value)
                    {
                        return;
                    }
                    mInvoiceTypeValidationFlag = value;
                    OnPropertyChanged("InvoiceTypeValidationFlag");
                }
            }

            //InvoiceType End

            //DifferentialPercent Begin
            [DefaultValue(0)]
            public double? DifferentialPercent
            {
                // The DefaultValue(0) attribute above is metadata only; it does not initialise the
                // field, so DifferentialPercent stays null until something assigns a value, and
                // null is different from 0 in the comparison below.
                get { return mDifferentialPercent; }
                set
                {
                    // Assigning 0 when the stored value is null is a change and raises the event;
                    // assigning null when the value is already null is not.
                    if (Nullable.Equals(mDifferentialPercent, value))
                    {
                        return;
                    }
                    mDifferentialPercent = value;
                    OnPropertyChanged("DifferentialPercent");
                }
            }

            [NotMapped]
            public byte DifferentialPercentMismatchFlag
            {
                get { return mDifferentialPercentMismatchFlag; }
                set
                {
                    if (mDifferentialPercentMismatchFlag == value)
                    {
                        return;
                    }
                    mDifferentialPercentMismatchFlag = value;
                    OnPropertyChanged("DifferentialPercentMismatchFlag");
                }
            }

            /// <summary>
            /// The validation flag for the percentage uses int values and changes only when set
            /// directly.
            /// </summary>
            [NotMapped]
            public int DifferentialPercentValidationFlag
            {
                get { return mDifferentialPercentValidationFlag; }
                set
                {
                    if (mDifferentialPercentValidationFlag == value)
                    {
                        return;
                    }
                    mDifferentialPercentValidationFlag = value;
                    OnPropertyChanged("DifferentialPercentValidationFlag");
                }
            }
            //DifferentialPercent End

            public string CounterPartyFlag
            {
                // CounterPartyFlag is a separate mapped string from CounterPartyFilingStatus; the
                // two are independent and neither setter affects the other.
                get { return mCounterPartyFlag; }
                set
                {
                    if (string.Equals(mCounterPartyFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mCounterPartyFlag = value;
                    OnPropertyChanged("CounterPartyFlag");
                }
            }

            /// <summary>
            /// OriginalPeriod is kept as text, so no date parsing or range check happens here, and
            /// any format the caller uses is stored unchanged.
            /// </summary>
            public string OriginalPeriod
            {
                get { return mOriginalPeriod; }
                set
                {
                    if (string.Equals(mOriginalPeriod, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mOriginalPeriod = value;
                    OnPropertyChanged("OriginalPeriod");
                }
            }

            public int? LineNo
            {
                get { return mLineNo; }
                set
                {
                    // Lifted int? equality: null over null returns early, while null over 0 or 0
                    // over null raises the event, since a missing line number and line number 0
                    // are different values.
                    if (mLineNo == value)
                    {
                        return;
                    }
                    mLineNo = value;
                    OnPropertyChanged("LineNo");
                }
            }

            //Rate
            [DefaultValue(0)]
            public double? Rate
            {
                // As with the other amounts marked DefaultValue(0), the rate starts as null, not
                // 0, on a new object.
                get { return mRate; }
                set
                {
                    if (Nullable.Equals(mRate, value))
                    {
                        return;
                    }
                    mRate = value;
                    OnPropertyChanged("Rate");
                }
            }

            /// <summary>
            /// Rate's mismatch flag is unmapped and never set by the Rate setter.
            /// </summary>
            [NotMapped]
            public byte RateMismatchFlag
            {
                get { return mRateMismatchFlag; }
                set
                {
                    if (mRateMismatchFlag == value)
                    {
                        return;
                    }
                    mRateMismatchFlag = value;
                    OnPropertyChanged("RateMismatchFlag");
                }
            }

            [NotMapped]
            public int RateValidationFlag
            {
                get { return mRateValidationFlag; }
                set
                {
                    if (mRateValidationFlag == value)
                    {
                        return;
                    }
                    mRateValidationFlag = value;
                    OnPropertyChanged("RateValidationFlag");
                }
            }
            //Rate End

            //TaxableValue Begin
            [DefaultValue(0)]
            public double? TaxableValue
            {
                // TaxableValue is stored exactly as given; no rounding is applied, so 100.004 and
                // 100.0 are different values.
                get { return mTaxableValue; }
                set
                {
                    if (Nullable.Equals(mTaxableValue, value))
                    {
                        return;
                    }
                    mTaxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }

            [NotMapped]
            public byte TaxableValueMismatchFlag
            {
                get { return mTaxableValueMismatchFlag; }
                set
                {
                    if (mTaxableValueMismatchFlag == value)
                    {
                        return;
                    }
                    // Assigning a mismatch flag only updates that flag; it does not alter
                    // TaxableValue or its validation flag.
                    mTaxableValueMismatchFlag = value;
                    OnPropertyChanged("TaxableValueMismatchFlag");
                }
            }

            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return mTaxableValueValidationFlag; }
                set
                {
                    if (mTaxableValueValidationFlag == value)
                    {
                        return;
                    }
                    mTaxableValueValidationFlag = value;
                    OnPropertyChanged("TaxableValueValidationFlag");
                }
            }
            //TaxableValue End

            //IGSTAmt
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                // The tax amounts are independent of TaxableValue and Rate: with TaxableValue 100
                // and Rate 18, IGSTAmt stays null until a caller assigns 18 itself, because no
                // setter computes one amount from another.
                get { return mIGSTAmt; }
                set
                {
                    if (Nullable.Equals(mIGSTAmt, value))
                    {
                        return;
                    }
                    mIGSTAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get { return mIGSTAmtMismatchFlag; }
                set
                {
                    if (mIGSTAmtMismatchFlag == value)
                    {
                        return;
                    }
                    mIGSTAmtMismatchFlag = value;
                    OnPropertyChanged("IGSTAmtMismatchFlag");
                }
            }

            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return mIGSTAmtValidationFlag; }
                set
                {
                    if (mIGSTAmtValidationFlag == value)
                    {
                        return;
                    }
                    mIGSTAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }
            //IGSTAmt End

            //CGSTAmt Begin
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                // CGSTAmt and SGSTAmt are separate mapped values; setting one never mirrors the
                // amount into the other or clears IGSTAmt.
                get { return mCGSTAmt; }
                set
                {
                    if (Nullable.Equals(mCGSTAmt, value))
                    {
                        return;
                    }
                    mCGSTAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get { return mCGSTAmtMismatchFlag; }
                set
                {
                    if (mCGSTAmtMismatchFlag == value)
                    {
                        return;
                    }
                    mCGSTAmtMismatchFlag = value;
                    OnPropertyChanged("CGSTAmtMismatchFlag");
                }
            }

            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return mCGSTAmtValidationFlag; }
                set
                {
                    if (mCGSTAmtValidationFlag == value)
                    {
                        return;
                    }
                    mCGSTAmtValidationFlag = value;
                    OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }
            //CGSTAmt End

            //SGSTAmt Begin
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                // Each amount setter raises a notification only for its own name, so a listener
                // showing a total must also watch this property and recompute from it.
                get { return mSGSTAmt; }
                set
                {
                    if (Nullable.Equals(mSGSTAmt, value))
                    {
                        return;
                    }
                    mSGSTAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }

            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get { return mSGSTAmtMismatchFlag; }
                set
                {
                    if (mSGSTAmtMismatchFlag == value)
                    {
                        return;
                    }
                    mSGSTAmtMismatchFlag = value;
                    OnPropertyChanged("SGSTAmtMismatchFlag");
                }
            }

            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return mSGSTAmtValidationFlag; }
                set
                {
                    if (mSGSTAmtValidationFlag == value)
                    {
                        return;
                    }
                    mSGSTAmtValidationFlag = value;
                    OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }
            //SGSTAmt End

            //CessAmt Begin
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                // The cess amount follows the same nullable double pattern: null until assigned,
                // and compared exactly by Nullable.Equals.
                get { return mInvCessAmt; }
                set
                {
                    if (Nullable.Equals(mInvCessAmt, value))
                    {
                        return;
                    }
                    mInvCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get { return mInvCessAmtMismatchFlag; }
                set
                {
                    if (mInvCessAmtMismatchFlag == value)
                    {
                        return;
                    }
                    mInvCessAmtMismatchFlag = value;
                    OnPropertyChanged("InvCessAmtMismatchFlag");
                }
            }

            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return mInvCessAmtValidationFlag; }
                set
                {
                    if (mInvCessAmtValidationFlag == value)
                    {
                        return;
                    }
                    mInvCessAmtValidationFlag = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }
            //CessAmt End

            //TotalAmount Begin
            [DefaultValue(0)]
            public double? TotalAmount
            {
                // TotalAmount is stored, not derived: after setting TaxableValue 100 and IGSTAmt
                // 18, TotalAmount keeps its previous value (null on a new object) until 118 or any
                // other value is assigned to it directly.
                get { return mTotalAmount; }
                set
                {
                    if (Nullable.Equals(mTotalAmount, value))
                    {
                        return;
                    }
                    mTotalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// This mismatch flag has no matching ValidationFlag property on this class, unlike the
            /// other amounts.
            /// </summary>
            [NotMapped]
            public byte TotalAmountMismatchFlag
            {
                get { return mTotalAmountMismatchFlag; }
                set
                {
                    if (mTotalAmountMismatchFlag == value)
                    {
                        return;
                    }
                    mTotalAmountMismatchFlag = value;
                    OnPropertyChanged("TotalAmountMismatchFlag");
                }
            }
            //TotalAmount End

            public string ErrorMessage
            {
                // ErrorMessage is a mapped string, so text placed here is saved with the row and
                // is still there after a reload, unlike the unmapped flags.
                get { return mErrorMessage; }
                set
                {
                    if (string.Equals(mErrorMessage, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    mErrorMessage = value;
                    // Raises the change notification for ErrorMessage. The mPropertyChanged
                    // delegate field below is marked NonSerialized, so its subscribers are left
                    // out when the object is serialised with a serializer that honours that
                    // attribute.
                    OnPropertyChanged("ErrorMessage");
                }
            }


            //INotifyPropertyChanged implementation
            [field: NonSerialized]
            private PropertyChangedEventHandler mPropertyChanged;
        }

    }
}
