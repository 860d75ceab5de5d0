/*
 * Adds change-notifying properties to two invoice row classes nested in Gstr2: a further part of
 * B2BInv and the table-mapped B2BAInv. Every setter shown follows one pattern. It compares the
 * incoming value with its backing field, and only when they differ does it store the value and
 * call OnPropertyChanged with the property's own name, so listeners get one notification per real
 * change and none when the same value is assigned again. B2BInv routes those calls through a
 * private delegate field that its PropertyChanged event adds to and removes from. In B2BAInv,
 * data-annotation attributes tell a mapper that honours them which table the class maps to and
 * which property is the key. They also mark which properties stay out of storage, so the class
 * mixes stored columns with in-memory state such as mismatch flags and view mode.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr2
    {
        public partial class B2BInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Compared ordinally in the setter, so values that differ only in letter case count as
            /// a change: "abc" replaced by "ABC" stores the new text and raises InvoiceSourceType.
            /// </summary>
            private string _invoiceSourceType;
            /// <summary>
            /// Nullable backing field for IrnGenDate; null means no date has been set, and moving
            /// between null and any date counts as a change that raises a notification.
            /// </summary>
            private DateTime? _irnGenDate;
            /// <summary>
            /// Delegate chain behind the PropertyChanged event. [NonSerialized] keeps subscribers,
            /// often UI objects, out of a binary-serialized copy of the row, so a deserialized copy
            /// starts with no handlers and must be subscribed to again.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChangedHandlers;
            /// <summary>
            /// [DefaultValue(0)] is metadata for designers and serializers only; it does not
            /// initialize anything, so the property reads null on a new instance until it is
            /// assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get { return _differentialPercentage; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and null versus any number as
                    // different: setting null twice raises nothing, while 0 to null raises one
                    // notification. It defers to double.Equals, which counts NaN equal to NaN, so
                    // assigning NaN again is also silent.
                    if (!Nullable.Equals(_differentialPercentage, value))
                    {
                        _differentialPercentage = value;
                        // The literal must stay identical to the property name, because bindings
                        // match notifications by this string; renaming the property without
                        // updating the literal leaves listeners unaware of changes.
                        OnPropertyChanged("DifferentialPercentage");
                    }
                }
            }

            public string InvoiceSourceType
            {
                get { return _invoiceSourceType; }
                set
                {
                    // Ordinal string.Equals also treats null and the empty string as different, so
                    // going from null to "" stores the empty string and raises InvoiceSourceType.
                    if (!string.Equals(_invoiceSourceType, value, StringComparison.Ordinal))
                    {
                        _invoiceSourceType = value;
                        OnPropertyChanged("InvoiceSourceType");
                    }
                }
            }

            public string IRN
            {
                get { return _irn; }
                set
                {
                    if (!string.Equals(_irn, value, StringComparison.Ordinal))
                    {
                        _irn = value;
                        OnPropertyChanged("IRN");
                    }
                }
            }

            /// <summary>
            /// Nullable.Equals on DateTime compares ticks only, not Kind: two values one second
            /// apart are a change, but swapping a Local value for a Utc value with the same ticks
            /// raises nothing and keeps the old value.
            /// </summary>
            public DateTime? IrnGenDate
            {
                get { return _irnGenDate; }
                set
                {
                    if (!Nullable.Equals(_irnGenDate, value))
                    {
                        _irnGenDate = value;
                        OnPropertyChanged("IrnGenDate");
                    }
                }
            }

            /// <summary>
            /// The event is declared with explicit add and remove accessors over the _propertyChangedHandlers field.
            /// OnPropertyChanged reads that same field, so any handler added here is one that the
            /// setters will call.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Adds the handler by delegate combination on the private field, so subscribing
                // the same handler twice registers it twice and it runs twice for every change.
                add { _propertyChangedHandlers += value; }
                // Delegate removal takes out the last matching registration only; a handler added
                // twice needs two removals before it stops being called.
                remove { _propertyChangedHandlers -= value; }
            }

            /// <summary>
            /// Virtual so a subclass can intercept or extend notifications. The setters call it
            /// only after the new value is stored, so a handler that reads the property back sees
            /// the new value.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the field to a local before the null check means that a handler removed
                // on another thread between the check and the call cannot leave the invocation
                // pointing at null.
                var handler = _propertyChangedHandlers;
                if (handler != null)
                {
                    // Handlers run synchronously on the caller's thread in the order they were
                    // added. An exception from one stops the rest and propagates out of the
                    // property setter after the field has already changed.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        [Table("FormGSTR2B2BAInv")]
        public partial class B2BAInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for B2BAInv. Each property shown reads and writes exactly one of
            /// them, but several names differ from their property, for example ctlFlag for
            /// ctlUploadFlag, iGStr2Id for Gstr2Id and linenum for LineNo, so trace by property
            /// name.
            /// </summary>
            private int iD;
            private int iGStr2Id;
            private string ctlFlag;
            private string ctin;
            private string ctintrAdeName;
            /// <summary>
            /// The byte mismatch flags pair with the value fields beside them. Every mismatch-flag
            /// property is [NotMapped], so a mapper honouring the attribute neither reads nor
            /// writes them, and they start at 0 on each new or reloaded instance.
            /// </summary>
            private byte ctinMismatchFlag;
            private string counterPartyFilingStatus;
            private string actionFlag;
            private string checkSum;
            private string invoiceNum;
            private byte invoiceNumMismatchFlag;
            private DateTime? invoiceDate;
            private byte invoiceDateMismatchFlag;
            private double? invoiceValue;
            private byte invoiceValueMismatchFlag;
            private string poS;
            private byte poSMismatchFlag;
            private string reverseCharge;
            private byte reverseChargeMismatchFlag;
            private string invoiceType;
            private byte invoiceTypeMismatchFlag;
            private string originalInvoiceNum;
            private byte originalInvNumMismatchFlag;
            private DateTime? originalInvoiceDate;
            private byte originalInvoiceDateMismatchFlag;
            private string uploadedBy;
            /// <summary>
            /// Unlike the mismatch flags, ReconcilationFlag carries no [NotMapped], so this byte is
            /// a stored column and survives a reload.
            /// </summary>
            private byte reconcilationFlag;
            private string counterPartyFlag;
            private string originalPeriod;
            private int linenum;
            private double? taxableValue;
            private byte taxvalueMismatchFlag;
            private double? rate;
            private byte rateMismatchFlag;
            private double? iGSTAmmt;
            private byte iGSTAmtMismatchFlag;
            private double? cGSTAmmt;
            private byte cGSTAmtMismatchFlag;
            private double? sGSTAmmt;
            private byte sGSTAmtMismatchFlag;
            private double? invCessAmt;
            private byte invCessAmtMismatchFlag;
            private double? totalAmount;
            private string errorMessage;
            private string errorCode;
            private string viewMode;
            private string filingPeriod;

            /// <summary>
            /// The fields from here on back the supplier filing details, plus Flag, which is not
            /// stored; all are kept as plain strings or a nullable double.
            /// </summary>
            private string flag;

            private string gstr3BFilingStatus;

            /// <summary>
            /// Supplier dates are held as text, not DateTime, so nothing here parses or validates
            /// them, and the setters compare the text ordinally.
            /// </summary>
            private string dateOfCancellationOfSupplier;

            private string dateOfFilingGstr1Or5OfSupplier;

            private string filingPeriodOfGstr1Or5OfSupplier;

            private string returnPeriodInWhichOriginalInvoiceIsVisible;

            private string amendmentType;

            /// <summary>
            /// Separate from the field of the same purpose in B2BInv; the two classes share no
            /// state.
            /// </summary>
            private double? differentialPercentage;

            /// <summary>
            /// Delegate field marked [NonSerialized] so that subscribers are not carried into a
            /// binary-serialized copy of the row.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// [Key] marks Id as the primary key of the FormGSTR2B2BAInv table named by the [Table]
            /// attribute. Ints compare with plain inequality, so assigning the current value raises
            /// nothing.
            /// </summary>
            [Key]
            public int Id
            {
                get { return iD; }
                set
                {
                    if (iD != value)
                    {
                        iD = value;
                        OnPropertyChanged("Id");
                    }
                }
            }

            /// <summary>
            /// Stored int with no key or relationship attribute here. The field is iGStr2Id, but
            /// the notification string uses the property name Gstr2Id.
            /// </summary>
            public int  Gstr2Id
            {
                get { return iGStr2Id; }
                set
                {
                    if (iGStr2Id != value)
                    {
                        iGStr2Id = value;
                        OnPropertyChanged("Gstr2Id");
                    }
                }
            }

            /// <summary>
            /// The property name starts in lower case while its field is ctlFlag. The notification
            /// string must match the property name exactly, including case, for bindings to pick it
            /// up.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return ctlFlag; }
                set
                {
                    if (!string.Equals(ctlFlag, value, StringComparison.Ordinal))
                    {
                        ctlFlag = value;
                        OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            public string CTIN
            {
                get { return ctin; }
                set
                {
                    if (!string.Equals(ctin, value, StringComparison.Ordinal))
                    {
                        ctin = value;
                        OnPropertyChanged("CTIN");
                    }
                }
            }

            /// <summary>
            /// [NotMapped] keeps CTINTradeName out of the table, so it is null on a new or reloaded
            /// instance until the calling code fills it.
            /// </summary>
            [NotMapped]
            public string CTINTradeName
            {
                get { return ctintrAdeName; }
                set
                {
                    if (!string.Equals(ctintrAdeName, value, StringComparison.Ordinal))
                    {
                        ctintrAdeName = value;
                        OnPropertyChanged("CTINTradeName");
                    }
                }
            }
            [NotMapped]
            public byte CTINMismatchFlag
            {
                get { return ctinMismatchFlag; }
                set
                {
                    // Byte flags compare with !=, so any change between two of the 0–255 values
                    // raises CTINMismatchFlag; this code attaches no meaning to particular values.
                    if (ctinMismatchFlag != value)
                    {
                        ctinMismatchFlag = value;
                        OnPropertyChanged("CTINMismatchFlag");
                    }
                }
            }

            public string CounterPartyFilingStatus
            {
                get { return counterPartyFilingStatus; }
                set
                {
                    if (!string.Equals(counterPartyFilingStatus, value, StringComparison.Ordinal))
                    {
                        counterPartyFilingStatus = value;
                        OnPropertyChanged("CounterPartyFilingStatus");
                    }
                }
            }

            /// <summary>
            /// ActionFlag, CheckSum and InvoiceNum are stored strings with the same ordinal,
            /// case-sensitive change test.
            /// </summary>
            public string ActionFlag
            {
                get { return actionFlag; }
                set
                {
                    if (!string.Equals(actionFlag, value, StringComparison.Ordinal))
                    {
                        actionFlag = value;
                        OnPropertyChanged("ActionFlag");
                    }
                }
            }

            public string CheckSum
            {
                get { return checkSum; }
                set
                {
                    if (!string.Equals(checkSum, value, StringComparison.Ordinal))
                    {
                        checkSum = value;
                        OnPropertyChanged("CheckSum");
                    }
                }
            }

            public string InvoiceNum
            {
                get { return invoiceNum; }
                set
                {
                    if (!string.Equals(invoiceNum, value, StringComparison.Ordinal))
                    {
                        invoiceNum = value;
                        OnPropertyChanged("InvoiceNum");
                    }
                }
            }
            [NotMapped]
            public byte InvoiceNumMismatchFlag
            {
                get { return invoiceNumMismatchFlag; }
                set
                {
                    if (invoiceNumMismatchFlag != value)
                    {
                        invoiceNumMismatchFlag = value;
                        OnPropertyChanged("InvoiceNumMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// Stored nullable date compared by ticks through Nullable.Equals; clearing it to null
            /// counts as a change.
            /// </summary>
            public DateTime? InvoiceDate
            {
                get { return invoiceDate; }
                set
                {
                    if (!Nullable.Equals(invoiceDate, value))
                    {
                        invoiceDate = value;
                        OnPropertyChanged("InvoiceDate");
                    }
                }
            }
            [NotMapped]
            public byte InvoiceDateMismatchFlag
            {
                get { return invoiceDateMismatchFlag; }
                set
                {
                    if (invoiceDateMismatchFlag != value)
                    {
                        invoiceDateMismatchFlag = value;
                        OnPropertyChanged("InvoiceDateMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// InvoiceValue starts null despite [DefaultValue(0)]. Arithmetic on double? is lifted,
            /// so null plus 100.0 gives null, and sums over these amounts must handle null
            /// explicitly.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get { return invoiceValue; }
                set
                {
                    if (!Nullable.Equals(invoiceValue, value))
                    {
                        invoiceValue = value;
                        OnPropertyChanged("InvoiceValue");
                    }
                }
            }
            [NotMapped]
            public byte InvoiceValueMismatchFlag
            {
                get { return invoiceValueMismatchFlag; }
                set
                {
                    if (invoiceValueMismatchFlag != value)
                    {
                        invoiceValueMismatchFlag = value;
                        OnPropertyChanged("InvoiceValueMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// POS is compared as text, so " 29" and "29" are different values and the second
            /// assignment raises POS.
            /// </summary>
            public string POS
            {
                get { return poS; }
                set
                {
                    if (!string.Equals(poS, value, StringComparison.Ordinal))
                    {
                        poS = value;
                        OnPropertyChanged("POS");
                    }
                }
            }
            [NotMapped]
            public byte POSMismatchFlag
            {
                get { return poSMismatchFlag; }
                set
                {
                    if (poSMismatchFlag != value)
                    {
                        poSMismatchFlag = value;
                        OnPropertyChanged("POSMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// ReverseCharge and InvoiceType are stored strings; no set of allowed values is
            /// enforced here, so any text is accepted.
            /// </summary>
            public string ReverseCharge
            {
                get { return reverseCharge; }
                set
                {
                    if (!string.Equals(reverseCharge, value, StringComparison.Ordinal))
                    {
                        reverseCharge = value;
                        OnPropertyChanged("ReverseCharge");
                    }
                }
            }
            [NotMapped]
            public byte ReverseChargeMismatchFlag
            {
                get { return reverseChargeMismatchFlag; }
                set
                {
                    if (reverseChargeMismatchFlag != value)
                    {
                        reverseChargeMismatchFlag = value;
                        OnPropertyChanged("ReverseChargeMismatchFlag");
                    }
                }
            }

            public string InvoiceType
            {
                get { return invoiceType; }
                set
                {
                    if (!string.Equals(invoiceType, value, StringComparison.Ordinal))
                    {
                        invoiceType = value;
                        OnPropertyChanged("InvoiceType");
                    }
                }
            }
            [NotMapped]
            public byte InvoiceTypeMismatchFlag
            {
                get { return invoiceTypeMismatchFlag; }
                set
                {
                    if (invoiceTypeMismatchFlag != value)
                    {
                        invoiceTypeMismatchFlag = value;
                        OnPropertyChanged("InvoiceTypeMismatchFlag");
                    }
                }
            }

            public string OriginalInvoiceNum
            {
                get { return originalInvoiceNum; }
                set
                {
                    if (!string.Equals(originalInvoiceNum, value, StringComparison.Ordinal))
                    {
                        originalInvoiceNum = value;
                        OnPropertyChanged("OriginalInvoiceNum");
                    }
                }
            }
            /// <summary>
            /// The field is originalInvNumMismatchFlag, but the notification uses
            /// OriginalInvoiceNumMismatchFlag, which is the property name bindings see.
            /// </summary>
            [NotMapped]
            public byte OriginalInvoiceNumMismatchFlag
            {
                get { return originalInvNumMismatchFlag; }
                set
                {
                    if (originalInvNumMismatchFlag != value)
                    {
                        originalInvNumMismatchFlag = value;
                        OnPropertyChanged("OriginalInvoiceNumMismatchFlag");
                    }
                }
            }

            public DateTime? OriginalInvoiceDate
            {
                get { return originalInvoiceDate; }
                set
                {
                    if (!Nullable.Equals(originalInvoiceDate, value))
                    {
                        originalInvoiceDate = value;
                        OnPropertyChanged("OriginalInvoiceDate");
                    }
                }
            }
            [NotMapped]
            public byte OriginalInvoiceDateMismatchFlag
            {
                get { return originalInvoiceDateMismatchFlag; }
                set
                {
                    if (originalInvoiceDateMismatchFlag != value)
                    {
                        originalInvoiceDateMismatchFlag = value;
                        OnPropertyChanged("OriginalInvoiceDateMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// UploadedBy is a stored string; the setter accepts null and any text unchanged.
            /// </summary>
            public string UploadedBy
            {
                get { return uploadedBy; }
                set
                {
                    if (!string.Equals(uploadedBy, value, StringComparison.Ordinal))
                    {
                        uploadedBy = value;
                        OnPropertyChanged("UploadedBy");
                    }
                }
            }

            /// <summary>
            /// Stored byte compared with !=; as with the other flags, this code gives its values no
            /// meaning.
            /// </summary>
            public byte ReconcilationFlag
            {
                get { return reconcilationFlag; }
                set
                {
                    if (reconcilationFlag != value)
                    {
                        reconcilationFlag = value;
                        OnPropertyChanged("ReconcilationFlag");
                    }
                }
            }

            public string CounterPartyFlag
            {
                get { return counterPartyFlag; }
                set
                {
                    if (!string.Equals(counterPartyFlag, value, StringComparison.Ordinal))
                    {
                        counterPartyFlag = value;
                        OnPropertyChanged("CounterPartyFlag");
                    }
                }
            }

            /// <summary>
            /// OriginalPeriod holds period text as given; no format is checked here.
            /// </summary>
            public string OriginalPeriod
            {
                get { return originalPeriod; }
                set
                {
                    if (!string.Equals(originalPeriod, value, StringComparison.Ordinal))
                    {
                        originalPeriod = value;
                        OnPropertyChanged("OriginalPeriod");
                    }
                }
            }
            /// <summary>
            /// LineNo is a non-nullable int, so unlike the amounts it reads 0, not null, on a new
            /// instance, matching its [DefaultValue(0)] without any initialization.
            /// </summary>
            [DefaultValue(0)]
            public int LineNo
            {
                get { return linenum; }
                set
                {
                    if (linenum != value)
                    {
                        linenum = value;
                        OnPropertyChanged("LineNo");
                    }
                }
            }
            /// <summary>
            /// Each amount pairs a stored double? with a [NotMapped] byte flag. Setting an amount
            /// leaves its flag as it was, so the caller must reset the flag when the amount
            /// changes.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return taxableValue; }
                set
                {
                    if (!Nullable.Equals(taxableValue, value))
                    {
                        taxableValue = value;
                        OnPropertyChanged("TaxableValue");
                    }
                }
            }
            /// <summary>
            /// Backed by taxvalueMismatchFlag, spelled differently from the property; the
            /// notification string uses the property name TaxableValueMismatchFlag.
            /// </summary>
            [NotMapped]
            public byte TaxableValueMismatchFlag
            {
                get { return taxvalueMismatchFlag; }
                set
                {
                    if (taxvalueMismatchFlag != value)
                    {
                        taxvalueMismatchFlag = value;
                        OnPropertyChanged("TaxableValueMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// Rate is stored as given; nothing here checks it against TaxableValue or the tax
            /// amounts, so keeping them consistent is left to callers.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return rate; }
                set
                {
                    if (!Nullable.Equals(rate, value))
                    {
                        rate = value;
                        OnPropertyChanged("Rate");
                    }
                }
            }
            [NotMapped]
            public byte RateMismatchFlag
            {
                get { return rateMismatchFlag; }
                set
                {
                    if (rateMismatchFlag != value)
                    {
                        rateMismatchFlag = value;
                        OnPropertyChanged("RateMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// The backing field is iGSTAmmt, spelled with a doubled m, while the property and its
            /// notification use IGSTAmt.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return iGSTAmmt; }
                set
                {
                    if (!Nullable.Equals(iGSTAmmt, value))
                    {
                        iGSTAmmt = value;
                        OnPropertyChanged("IGSTAmt");
                    }
                }
            }
            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get { return iGSTAmtMismatchFlag; }
                set
                {
                    if (iGSTAmtMismatchFlag != value)
                    {
                        iGSTAmtMismatchFlag = value;
                        OnPropertyChanged("IGSTAmtMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// CGSTAmt and SGSTAmt follow the same nullable pattern: null and 0 are different
            /// values, so moving between them raises a notification.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return cGSTAmmt; }
                set
                {
                    if (!Nullable.Equals(cGSTAmmt, value))
                    {
                        cGSTAmmt = value;
                        OnPropertyChanged("CGSTAmt");
                    }
                }
            }
            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get { return cGSTAmtMismatchFlag; }
                set
                {
                    if (cGSTAmtMismatchFlag != value)
                    {
                        cGSTAmtMismatchFlag = value;
                        OnPropertyChanged("CGSTAmtMismatchFlag");
                    }
                }
            }
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return sGSTAmmt; }
                set
                {
                    if (!Nullable.Equals(sGSTAmmt, value))
                    {
                        sGSTAmmt = value;
                        OnPropertyChanged("SGSTAmt");
                    }
                }
            }
            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get { return sGSTAmtMismatchFlag; }
                set
                {
                    if (sGSTAmtMismatchFlag != value)
                    {
                        sGSTAmtMismatchFlag = value;
                        OnPropertyChanged("SGSTAmtMismatchFlag");
                    }
                }
            }
            /// <summary>
            /// InvCessAmt is stored and nullable like the other amounts; its flag below is not
            /// stored.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return invCessAmt; }
                set
                {
                    if (!Nullable.Equals(invCessAmt, value))
                    {
                        invCessAmt = value;
                        OnPropertyChanged("InvCessAmt");
                    }
                }
            }
            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get { return invCessAmtMismatchFlag; }
                set
                {
                    if (invCessAmtMismatchFlag != value)
                    {
                        invCessAmtMismatchFlag = value;
                        OnPropertyChanged("InvCessAmtMismatchFlag");
                    }
                }
            }

            /// <summary>
            /// TotalAmount is [NotMapped] and plainly settable. Nothing here derives it from the
            /// component amounts, so it holds only what a caller assigns and is not saved.
            /// </summary>
            [DefaultValue(0)]
            [NotMapped]
            public double? TotalAmount
            {
                get { return totalAmount; }
                set
                {
                    if (!Nullable.Equals(totalAmount, value))
                    {
                        totalAmount = value;
                        OnPropertyChanged("TotalAmount");
                    }
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode are stored columns, so text set here persists with the
            /// row until it is overwritten.
            /// </summary>
            public string ErrorMessage
            {
                get { return errorMessage; }
                set
                {
                    if (!string.Equals(errorMessage, value, StringComparison.Ordinal))
                    {
                        errorMessage = value;
                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            public string ErrorCode
            {
                get { return errorCode; }
                set
                {
                    if (!string.Equals(errorCode, value, StringComparison.Ordinal))
                    {
                        errorCode = value;
                        OnPropertyChanged("ErrorCode");
                    }
                }
            }
            /// <summary>
            /// ViewMode, FilingPeriod and Flag are [NotMapped] in-memory state. They start null on
            /// every new or reloaded instance and still raise notifications for bindings.
            /// </summary>
            [NotMapped]
            public string ViewMode
            {
                get { return viewMode; }
                set
                {
                    if (!string.Equals(viewMode, value, StringComparison.Ordinal))
                    {
                        viewMode = value;
                        OnPropertyChanged("ViewMode");
                    }
                }
            }
            [NotMapped]
            public string FilingPeriod
            {
                get { return filingPeriod; }
                set
                {
                    if (!string.Equals(filingPeriod, value, StringComparison.Ordinal))
                    {
                        filingPeriod = value;
                        OnPropertyChanged("FilingPeriod");
                    }
                }
            }

            [NotMapped]
            public string Flag
            {
                get { return flag; }
                set
                {
                    if (!string.Equals(flag, value, StringComparison.Ordinal))
                    {
                        flag = value;
                        OnPropertyChanged("Flag");
                    }
                }
            }

            /// <summary>
            /// Stored string; the filing status is kept as text, and differences in letter case
            /// count as a change.
            /// </summary>
            public string Gstr3BFilingStatus
            {
                get { return gstr3BFilingStatus; }
                set
                {
                    if (!string.Equals(gstr3BFilingStatus, value, StringComparison.Ordinal))
                    {
                        gstr3BFilingStatus = value;
                        OnPropertyChanged("Gstr3BFilingStatus");
                    }
                }
            }

            /// <summary>
            /// With dates held as strings, the same day written in two formats, such as
            /// "01-02-2020" and "1-2-2020", counts as a change and is stored as written.
            /// </summary>
            public string DateOfCancellationOfSupplier
            {
                get { return dateOfCancellationOfSupplier; }
                set
                {
                    if (!string.Equals(dateOfCancellationOfSupplier, value, StringComparison.Ordinal))
                    {
                        dateOfCancellationOfSupplier = value;
                        OnPropertyChanged("DateOfCancellationOfSupplier");
                    }
                }
            }

            /// <summary>
            /// Stored as text like the other supplier dates; no parsing, so invalid dates are
            /// accepted unchanged.
            /// </summary>
            public string DateOfFilingGstr1Or5OfSupplier
            {
                get { return dateOfFilingGstr1Or5OfSupplier; }
                set
                {
                    if (!string.Equals(dateOfFilingGstr1Or5OfSupplier, value, StringComparison.Ordinal))
                    {
                        dateOfFilingGstr1Or5OfSupplier = value;
                        OnPropertyChanged("DateOfFilingGstr1Or5OfSupplier");
                    }
                }
            }

            /// <summary>
            /// FilingPeriodOfGstr1Or5OfSupplier is period text compared ordinally; no format or
            /// range is checked.
            /// </summary>
            public string FilingPeriodOfGstr1Or5OfSupplier
            {
                get { return filingPeriodOfGstr1Or5OfSupplier; }
                set
                {
                    if (!string.Equals(filingPeriodOfGstr1Or5OfSupplier, value, StringComparison.Ordinal))
                    {
                        filingPeriodOfGstr1Or5OfSupplier = value;
                        OnPropertyChanged("FilingPeriodOfGstr1Or5OfSupplier");
                    }
                }
            }

            /// <summary>
            /// Stored text naming a return period; as with OriginalPeriod, this code does not
            /// validate its format.
            /// </summary>
            public string ReturnPeriodInWhichOriginalInvoiceIsVisible
            {
                get { return returnPeriodInWhichOriginalInvoiceIsVisible; }
                set
                {
                    if (!string.Equals(returnPeriodInWhichOriginalInvoiceIsVisible, value, StringComparison.Ordinal))
                    {
                        returnPeriodInWhichOriginalInvoiceIsVisible = value;
                        OnPropertyChanged("ReturnPeriodInWhichOriginalInvoiceIsVisible");
                    }
                }
            }

            /// <summary>
            /// AmendmentType is a stored string; the setter imposes no allowed values.
            /// </summary>
            public string AmendmentType
            {
                get { return amendmentType; }
                set
                {
                    if (!string.Equals(amendmentType, value, StringComparison.Ordinal))
                    {
                        amendmentType = value;
                        OnPropertyChanged("AmendmentType");
                    }
                }
            }

            /// <summary>
            /// This DifferentialPercentage belongs to B2BAInv alone. A value set on a B2BInv row is
            /// not copied here, and both start null despite [DefaultValue(0)].
            /// </summary>
            [DefaultValue(0)]
            public double? DifferentialPercentage
            {
                get { return differentialPercentage; }
                set
                {
                    // Same Nullable.Equals rule as the B2BInv setter: null to null is silent,
                    // while null to 0 raises DifferentialPercentage once.
                    if (!Nullable.Equals(differentialPercentage, value))
                    {
                        differentialPercentage = value;
                        OnPropertyChanged("DifferentialPercentage");
                    }
                }
            }
        }
    }
}
