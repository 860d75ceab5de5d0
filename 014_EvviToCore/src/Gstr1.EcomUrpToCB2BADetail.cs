/*
 * Two nested row classes inside Gstr1 hold invoice tax values, each paired with byte and int flag
 * properties, and report every real change through INotifyPropertyChanged. Every setter follows
 * one pattern: it compares the incoming value with its backing field and returns at once when they
 * are equal; otherwise it stores the value and then raises PropertyChanged with the property's
 * name. As a result, subscribers read the new value, and no event fires for a no-op assignment.
 * DBEcomB2baDetail is mapped to the FormGSTR1EcomB2baDetail table with Id as its key, while
 * properties marked [NotMapped] stay in memory only under Entity Framework.
 */
namespace EvviTo.Core
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    public partial class Gstr1 : INotifyPropertyChanged
    {
        public partial class DBEcomUrpToCDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for SupplyType, which reads and writes it under this name; both
            /// accessors of SupplyType must change together if the field is renamed.
            /// </summary>
            private string raz;
            /// <summary>
            /// Backing field for SupplyTypeValidationFlag; as an int it holds 0 until a value is
            /// assigned.
            /// </summary>
            private int _supplyTypeValidationFlag;
            /// <summary>
            /// Holds the combined delegate of all PropertyChanged subscribers, built up by the
            /// event's add and remove accessors. [NonSerialized] keeps it out of serialization, so
            /// a deserialized copy has this field null and handlers must be attached again.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChangedHandlers;
            /// <summary>
            /// DefaultValue is metadata only and assigns nothing, so IGSTAmt reads whatever
            /// _iGSTAmt holds, which may be null, until a value is set.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return this._iGSTAmt; }

                set
                {
                    // Nullable.Equals treats two nulls as equal but a null and any number,
                    // including 0, as different. So changing null to 0 raises an event, while 0 to
                    // 0 does not. Because it compares values with double.Equals, assigning NaN
                    // over NaN counts as equal and is ignored.
                    if (Nullable.Equals(this._iGSTAmt, value)) return;

                    this._iGSTAmt = value;
                    this.OnPropertyChanged("IGSTAmt");
                }
            }

            /// <summary>
            /// [NotMapped] tells Entity Framework to skip this property, so the flag exists only in
            /// memory and is not restored when the row is loaded again.
            /// </summary>
            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get { return this._iGSTAmtMismatchFlag; }

                set
                {
                    // Assigning the same byte value again returns before any event, so re-applying
                    // a flag in a loop does not send repeated notifications.
                    if (this._iGSTAmtMismatchFlag == value) return;

                    this._iGSTAmtMismatchFlag = value;
                    this.OnPropertyChanged("IGSTAmtMismatchFlag");
                }
            }

            /// <summary>
            /// The validation flags are int while the mismatch flags are byte, so a value above 255
            /// fits here but not in the mismatch flag. The setter only stores and notifies and sets
            /// no range.
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return this._iGSTAmtValidationFlag; }

                set
                {
                    if (this._iGSTAmtValidationFlag == value) return;

                    this._iGSTAmtValidationFlag = value;
                    this.OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Same rule as IGSTAmt: [DefaultValue(0)] sets nothing, and Nullable.Equals decides
            /// whether the event fires, so null to 0 notifies.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return this._cGSTAmt; }

                set
                {
                    if (Nullable.Equals(this._cGSTAmt, value)) return;

                    this._cGSTAmt = value;
                    this.OnPropertyChanged("CGSTAmt");
                }
            }

            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get { return this._cGSTAmtMismatchFlag; }

                set
                {
                    if (this._cGSTAmtMismatchFlag == value) return;

                    this._cGSTAmtMismatchFlag = value;
                    this.OnPropertyChanged("CGSTAmtMismatchFlag");
                }
            }

            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return this._cGSTAmtValidationFlag; }

                set
                {
                    if (this._cGSTAmtValidationFlag == value) return;

                    this._cGSTAmtValidationFlag = value;
                    this.OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// SGSTAmt follows the CGSTAmt pattern; its mismatch and validation flags below are
            /// separate fields, so changing the amount leaves them as they were.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return this._sGSTAmt; }

                set
                {
                    if (Nullable.Equals(this._sGSTAmt, value)) return;

                    this._sGSTAmt = value;
                    this.OnPropertyChanged("SGSTAmt");
                }
            }

            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get { return this._sGSTAmtMismatchFlag; }

                set
                {
                    if (this._sGSTAmtMismatchFlag == value) return;

                    this._sGSTAmtMismatchFlag = value;
                    this.OnPropertyChanged("SGSTAmtMismatchFlag");
                }
            }

            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return this._sGSTAmtValidationFlag; }

                set
                {
                    if (this._sGSTAmtValidationFlag == value) return;

                    this._sGSTAmtValidationFlag = value;
                    this.OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Only a real change, including null to a number or a number back to null, raises
            /// "InvCessAmt".
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return this._invCessAmt; }

                set
                {
                    if (Nullable.Equals(this._invCessAmt, value)) return;

                    this._invCessAmt = value;
                    this.OnPropertyChanged("InvCessAmt");
                }
            }

            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get { return this._invCessAmtMismatchFlag; }

                set
                {
                    if (this._invCessAmtMismatchFlag == value) return;

                    this._invCessAmtMismatchFlag = value;
                    this.OnPropertyChanged("InvCessAmtMismatchFlag");
                }
            }

            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return this._invCessAmtValidationFlag; }

                set
                {
                    if (this._invCessAmtValidationFlag == value) return;

                    this._invCessAmtValidationFlag = value;
                    this.OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            /// <summary>
            /// TotalAmount is stored exactly as given; the setter does not add up the IGST, CGST,
            /// SGST and cess amounts, so keeping it consistent with them rests with whoever assigns
            /// it.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return this._totalAmount; }

                set
                {
                    if (Nullable.Equals(this._totalAmount, value)) return;

                    this._totalAmount = value;
                    this.OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// Mismatch flag for TotalAmount; like the other flags it is [NotMapped] and lives in
            /// memory only.
            /// </summary>
            [NotMapped]
            public byte TotalAmountMismatchFlag
            {
                get { return this._totalAmountMismatchFlag; }

                set
                {
                    if (this._totalAmountMismatchFlag == value) return;

                    this._totalAmountMismatchFlag = value;
                    this.OnPropertyChanged("TotalAmountMismatchFlag");
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode carry no [NotMapped], so unlike the flags they are left
            /// to Entity Framework's mapping conventions.
            /// </summary>
            public string ErrorMessage
            {
                get { return this._errorMessage; }

                set
                {
                    // Ordinal comparison is case-sensitive and ignores culture: changing "abc" to
                    // "ABC" raises the event, and null versus the empty string counts as a change
                    // in either direction.
                    if (string.Equals(this._errorMessage, value, System.StringComparison.Ordinal)) return;

                    this._errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// Uses the same ordinal check as ErrorMessage, and the two notify independently.
            /// Setting both raises two separate events, in the order the assignments are made.
            /// </summary>
            public string ErrorCode
            {
                get { return this._errorCode; }

                set
                {
                    if (string.Equals(this._errorCode, value, System.StringComparison.Ordinal)) return;

                    this._errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// The setter accepts any int and raises "PayLoadGeneratedFlag" only when the value
            /// differs; the flag is not persisted.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return this._payLoadGeneratedFlag; }

                set
                {
                    if (this._payLoadGeneratedFlag == value) return;

                    this._payLoadGeneratedFlag = value;
                    this.OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }

            /// <summary>
            /// The name string passed to OnPropertyChanged must match the property name exactly,
            /// ReconcilationFlag spelling included, or bindings listening for it never update.
            /// </summary>
            [NotMapped]
            public byte ReconcilationFlag
            {
                get { return this._reconcilationFlag; }

                set
                {
                    if (this._reconcilationFlag == value) return;

                    this._reconcilationFlag = value;
                    this.OnPropertyChanged("ReconcilationFlag");
                }
            }

            /// <summary>
            /// Flag and ViewMode are [NotMapped] strings compared ordinally, so they hold per-row
            /// state that Entity Framework neither loads nor saves.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return this._flag; }

                set
                {
                    if (string.Equals(this._flag, value, System.StringComparison.Ordinal)) return;

                    this._flag = value;
                    this.OnPropertyChanged("Flag");
                }
            }

            [NotMapped]
            public string ViewMode
            {
                get { return this._viewMode; }

                set
                {
                    if (string.Equals(this._viewMode, value, System.StringComparison.Ordinal)) return;

                    this._viewMode = value;
                    this.OnPropertyChanged("ViewMode");
                }
            }

            /// <summary>
            /// The accessors read and write raz. Unlike its validation flag below, SupplyType
            /// carries no [NotMapped].
            /// </summary>
            public string SupplyType
            {
                get { return this.raz; }

                set
                {
                    // Ordinal check, so a change only in letter case, such as "x" to "X", raises
                    // "SupplyType".
                    if (string.Equals(this.raz, value, System.StringComparison.Ordinal)) return;

                    this.raz = value;
                    this.OnPropertyChanged("SupplyType");
                }
            }

            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get { return this._supplyTypeValidationFlag; }

                set
                {
                    if (this._supplyTypeValidationFlag == value) return;

                    this._supplyTypeValidationFlag = value;
                    this.OnPropertyChanged("SupplyTypeValidationFlag");
                }
            }

            /// <summary>
            /// Custom add and remove accessors route subscriptions into _propertyChangedHandlers,
            /// the same field OnPropertyChanged reads, so the event and the raising method share
            /// one delegate.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Delegate += combines, so subscribing the same handler twice makes it run twice
                // per change, and each -= removes one copy.
                add { this._propertyChangedHandlers += value; }

                remove { this._propertyChangedHandlers -= value; }
            }

            /// <summary>
            /// Public and virtual, so callers can raise a notification for any name and derived
            /// classes can override how it is raised. Every setter here calls it only after the
            /// field already holds the new value.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local first means a handler removed on another thread
                // between the null check and the call cannot leave a null to invoke.
                var ev = this._propertyChangedHandlers;

                // With no subscribers the field is null and the method does nothing.
                if (ev != null)
                {
                    // Handlers run synchronously on the setter's thread in subscription order. An
                    // exception thrown by one propagates out of the setter after the field has
                    // already changed.
                    ev(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        [Table("FormGSTR1EcomB2baDetail")]
        [Serializable]
        public partial class DBEcomB2baDetail : INotifyPropertyChanged
        {
            /// <summary>
            /// DBEcomB2baDetail repeats the same pattern for a table row. Many data fields sit
            /// beside a byte mismatch field and an int validation field, and each property getter
            /// and setter below works on exactly one of these fields.
            /// </summary>
            private int id;
            private int gstr1Id;
            /// <summary>
            /// Backing field for ctlUploadFlag; the property and its notification name keep the
            /// lowercase ctlUploadFlag form.
            /// </summary>
            private string ctlUploadFlagValue;
            private string rTIN;
            private byte rTINMismatchFlag;
            private int rTINValidationFlag;
            private string rTINTradeName;
            private string sTIN;
            private byte sTINMismatchFlag;
            private int sTINValidationFlag;
            private string sTINTradeName;
            private string actionFlag;
            private double? supplierInvoiceVal;
            private int supplierInvoiceValValidationFlag;
            private byte supplierInvoiceValMismatchFlag;
            private string invoiceType;
            private byte invoiceTypeMismatchFlag;
            private int invoiceTypeValidationFlag;
            private string supplyType;
            private byte supplyTypeMismatchFlag;
            private int supplyTypeValidationFlag;
            private string pOS;
            private byte pOSMismatchFlag;
            private int pOSValidationFlag;
            /// <summary>
            /// The dates are nullable, so a row can exist without an invoice date; the DateTime?
            /// equality in the setters treats two nulls as equal.
            /// </summary>
            private DateTime? invoiceDate;
            private byte invoiceDateMismatchFlag;
            private int invoiceDateValidationFlag;
            private string invNo;
            private byte invNoMismatchFlag;
            private int invNoValidationFlag;
            private string originalInvNo;
            private byte originalInvNoMismatchFlag;
            private int originalInvNoValidationFlag;
            private DateTime? originalInvoiceDate;
            private byte originalInvoiceDateMismatchFlag;
            private int originalInvoiceDateValidationFlag;
            private string applicableTaxRate;
            private int? itemNumber;
            private double? rate;
            private byte rateMismatchFlag;
            private int rateValidationFlag;
            private double? taxableValue;
            private byte taxableValueMismatchFlag;
            private int taxableValueValidationFlag;
            private double? igstAmt;
            private byte igstAmtMismatchFlag;
            private int igstAmtValidationFlag;
            private double? cgstAmt;
            private byte cgstAmtMismatchFlag;
            private int cgstAmtValidationFlag;
            private double? sgstAmt;
            private byte sgstAmtMismatchFlag;
            private int sgstAmtValidationFlag;
            private double? invCessAmt;
            private byte invCessAmtMismatchFlag;
            private int invCessAmtValidationFlag;
            private double? totalAmount;
            private byte totalAmountMismatchFlag;
            private string errorMessage;
            private string errorCode;
            private int payLoadGeneratedFlag;
            private byte reconcilationFlag;
            private string flag;
            private string viewMode;
            /// <summary>
            /// [Serializable] on the class makes its fields serializable by default;
            /// [NonSerialized] excludes the subscriber delegate, so listeners are not carried along
            /// and a deserialized row has this field null.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertyChanged;

            /// <summary>
            /// [Key] makes Id the primary key Entity Framework uses to identify the row; the setter
            /// still raises "Id" whenever a different key is written.
            /// </summary>
            [Key]
            public int Id
            {
                get { return this.id; }

                set
                {
                    if (this.id == value) return;

                    this.id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// [Required] on a non-nullable int is always satisfied, because the field holds 0 when
            /// unset, so it does not stop a row with Gstr1Id 0 from passing validation.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get { return this.gstr1Id; }

                set
                {
                    if (this.gstr1Id == value) return;

                    this.gstr1Id = value;
                    this.OnPropertyChanged("Gstr1Id");
                }
            }

            /// <summary>
            /// The property name starts lowercase and is notified as "ctlUploadFlag"; bindings and
            /// queries must use that exact casing.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return this.ctlUploadFlagValue; }

                set
                {
                    if (string.Equals(this.ctlUploadFlagValue, value, System.StringComparison.Ordinal)) return;

                    this.ctlUploadFlagValue = value;
                    this.OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// RTIN and STIN are strings compared ordinally, so a change only in letter case counts
            /// as a change and raises the event.
            /// </summary>
            public string RTIN
            {
                get { return this.rTIN; }

                set
                {
                    if (string.Equals(this.rTIN, value, System.StringComparison.Ordinal)) return;

                    this.rTIN = value;
                    this.OnPropertyChanged("RTIN");
                }
            }

            [NotMapped]
            public byte RTINMismatchFlag
            {
                get { return this.rTINMismatchFlag; }

                set
                {
                    if (this.rTINMismatchFlag == value) return;

                    this.rTINMismatchFlag = value;
                    this.OnPropertyChanged("RTINMismatchFlag");
                }
            }

            [NotMapped]
            public int RTINValidationFlag
            {
                get { return this.rTINValidationFlag; }

                set
                {
                    if (this.rTINValidationFlag == value) return;

                    this.rTINValidationFlag = value;
                    this.OnPropertyChanged("RTINValidationFlag");
                }
            }

            /// <summary>
            /// The trade names are [NotMapped], so they live beside RTIN and STIN in memory but are
            /// never read from or written to the table.
            /// </summary>
            [NotMapped]
            public string RTINTradeName
            {
                get { return this.rTINTradeName; }

                set
                {
                    if (string.Equals(this.rTINTradeName, value, System.StringComparison.Ordinal)) return;

                    this.rTINTradeName = value;
                    this.OnPropertyChanged("RTINTradeName");
                }
            }

            public string STIN
            {
                get { return this.sTIN; }

                set
                {
                    if (string.Equals(this.sTIN, value, System.StringComparison.Ordinal)) return;

                    this.sTIN = value;
                    this.OnPropertyChanged("STIN");
                }
            }

            [NotMapped]
            public byte STINMismatchFlag
            {
                get { return this.sTINMismatchFlag; }

                set
                {
                    if (this.sTINMismatchFlag == value) return;

                    this.sTINMismatchFlag = value;
                    this.OnPropertyChanged("STINMismatchFlag");
                }
            }

            [NotMapped]
            public int STINValidationFlag
            {
                get { return this.sTINValidationFlag; }

                set
                {
                    if (this.sTINValidationFlag == value) return;

                    this.sTINValidationFlag = value;
                    this.OnPropertyChanged("STINValidationFlag");
                }
            }

            [NotMapped]
            public string STINTradeName
            {
                get { return this.sTINTradeName; }

                set
                {
                    if (string.Equals(this.sTINTradeName, value, System.StringComparison.Ordinal)) return;

                    this.sTINTradeName = value;
                    this.OnPropertyChanged("STINTradeName");
                }
            }

            /// <summary>
            /// ActionFlag has no paired flag fields; any ordinal difference, including null to the
            /// empty string, raises "ActionFlag".
            /// </summary>
            public string ActionFlag
            {
                get { return this.actionFlag; }

                set
                {
                    if (string.Equals(this.actionFlag, value, System.StringComparison.Ordinal)) return;

                    this.actionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// Nullable double compared with Nullable.Equals, so null to 0 notifies and NaN over
            /// NaN does not.
            /// </summary>
            public double? SupplierInvoiceVal
            {
                get { return this.supplierInvoiceVal; }

                set
                {
                    if (Nullable.Equals(this.supplierInvoiceVal, value)) return;

                    this.supplierInvoiceVal = value;
                    this.OnPropertyChanged("SupplierInvoiceVal");
                }
            }

            [NotMapped]
            public int SupplierInvoiceValValidationFlag
            {
                get { return this.supplierInvoiceValValidationFlag; }

                set
                {
                    if (this.supplierInvoiceValValidationFlag == value) return;

                    this.supplierInvoiceValValidationFlag = value;
                    this.OnPropertyChanged("SupplierInvoiceValValidationFlag");
                }
            }

            [NotMapped]
            public byte SupplierInvoiceValMismatchFlag
            {
                get { return this.supplierInvoiceValMismatchFlag; }

                set
                {
                    if (this.supplierInvoiceValMismatchFlag == value) return;

                    this.supplierInvoiceValMismatchFlag = value;
                    this.OnPropertyChanged("SupplierInvoiceValMismatchFlag");
                }
            }

            /// <summary>
            /// InvoiceType, SupplyType and POS each pair a string with [NotMapped] byte and int
            /// flags; setting the string leaves its flags untouched.
            /// </summary>
            public string InvoiceType
            {
                get { return this.invoiceType; }

                set
                {
                    if (string.Equals(this.invoiceType, value, System.StringComparison.Ordinal)) return;

                    this.invoiceType = value;
                    this.OnPropertyChanged("InvoiceType");
                }
            }

            [NotMapped]
            public byte InvoiceTypeMismatchFlag
            {
                get { return this.invoiceTypeMismatchFlag; }

                set
                {
                    if (this.invoiceTypeMismatchFlag == value) return;

                    this.invoiceTypeMismatchFlag = value;
                    this.OnPropertyChanged("InvoiceTypeMismatchFlag");
                }
            }

            [NotMapped]
            public int InvoiceTypeValidationFlag
            {
                get { return this.invoiceTypeValidationFlag; }

                set
                {
                    if (this.invoiceTypeValidationFlag == value) return;

                    this.invoiceTypeValidationFlag = value;
                    this.OnPropertyChanged("InvoiceTypeValidationFlag");
                }
            }

            /// <summary>
            /// This SupplyType is backed by supplyType and belongs to DBEcomB2baDetail; it is
            /// separate from the SupplyType of DBEcomUrpToCDetail, and changing one never touches
            /// the other.
            /// </summary>
            public string SupplyType
            {
                get { return this.supplyType; }

                set
                {
                    if (string.Equals(this.supplyType, value, System.StringComparison.Ordinal)) return;

                    this.supplyType = value;
                    this.OnPropertyChanged("SupplyType");
                }
            }

            [NotMapped]
            public byte SupplyTypeMismatchFlag
            {
                get { return this.supplyTypeMismatchFlag; }

                set
                {
                    if (this.supplyTypeMismatchFlag == value) return;

                    this.supplyTypeMismatchFlag = value;
                    this.OnPropertyChanged("SupplyTypeMismatchFlag");
                }
            }

            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get { return this.supplyTypeValidationFlag; }

                set
                {
                    if (this.supplyTypeValidationFlag == value) return;

                    this.supplyTypeValidationFlag = value;
                    this.OnPropertyChanged("SupplyTypeValidationFlag");
                }
            }

            /// <summary>
            /// POS uses ordinal equality, so values that differ only in case or surrounding spaces
            /// count as different and raise "POS".
            /// </summary>
            public string POS
            {
                get { return this.pOS; }

                set
                {
                    if (string.Equals(this.pOS, value, System.StringComparison.Ordinal)) return;

                    this.pOS = value;
                    this.OnPropertyChanged("POS");
                }
            }

            [NotMapped]
            public byte POSMismatchFlag
            {
                get { return this.pOSMismatchFlag; }

                set
                {
                    if (this.pOSMismatchFlag == value) return;

                    this.pOSMismatchFlag = value;
                    this.OnPropertyChanged("POSMismatchFlag");
                }
            }

            [NotMapped]
            public int POSValidationFlag
            {
                get { return this.pOSValidationFlag; }

                set
                {
                    if (this.pOSValidationFlag == value) return;

                    this.pOSValidationFlag = value;
                    this.OnPropertyChanged("POSValidationFlag");
                }
            }

            /// <summary>
            /// DisplayFormat only shapes how the date is shown, as two-digit day, two-digit month
            /// and four-digit year joined by dashes. The stored DateTime keeps its time part, and
            /// by default the format is not applied in edit mode.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? InvoiceDate
            {
                get { return this.invoiceDate; }

                set
                {
                    // The lifted == on DateTime? is true for two nulls and compares only Ticks
                    // when both have values. So a value with the same ticks but a different
                    // DateTimeKind counts as unchanged and raises nothing.
                    if (this.invoiceDate == value) return;

                    this.invoiceDate = value;
                    this.OnPropertyChanged("InvoiceDate");
                }
            }

            [NotMapped]
            public byte InvoiceDateMismatchFlag
            {
                get { return this.invoiceDateMismatchFlag; }

                set
                {
                    if (this.invoiceDateMismatchFlag == value) return;

                    this.invoiceDateMismatchFlag = value;
                    this.OnPropertyChanged("InvoiceDateMismatchFlag");
                }
            }

            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return this.invoiceDateValidationFlag; }

                set
                {
                    if (this.invoiceDateValidationFlag == value) return;

                    this.invoiceDateValidationFlag = value;
                    this.OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }

            /// <summary>
            /// InvNo and OriginalInvNo are separate strings; each notifies under its own name, and
            /// neither setter reads or updates the other.
            /// </summary>
            public string InvNo
            {
                get { return this.invNo; }

                set
                {
                    if (string.Equals(this.invNo, value, System.StringComparison.Ordinal)) return;

                    this.invNo = value;
                    this.OnPropertyChanged("InvNo");
                }
            }

            [NotMapped]
            public byte InvNoMismatchFlag
            {
                get { return this.invNoMismatchFlag; }

                set
                {
                    if (this.invNoMismatchFlag == value) return;

                    this.invNoMismatchFlag = value;
                    this.OnPropertyChanged("InvNoMismatchFlag");
                }
            }

            [NotMapped]
            public int InvNoValidationFlag
            {
                get { return this.invNoValidationFlag; }

                set
                {
                    if (this.invNoValidationFlag == value) return;

                    this.invNoValidationFlag = value;
                    this.OnPropertyChanged("InvNoValidationFlag");
                }
            }

            /// <summary>
            /// OriginalInvNo has its own mismatch and validation flags, kept apart from those of
            /// InvNo, so flagging one invoice number leaves the other's flags as they were.
            /// </summary>
            public string OriginalInvNo
            {
                get { return this.originalInvNo; }

                set
                {
                    if (string.Equals(this.originalInvNo, value, System.StringComparison.Ordinal)) return;

                    this.originalInvNo = value;
                    this.OnPropertyChanged("OriginalInvNo");
                }
            }

            [NotMapped]
            public byte OriginalInvNoMismatchFlag
            {
                get { return this.originalInvNoMismatchFlag; }

                set
                {
                    if (this.originalInvNoMismatchFlag == value) return;

                    this.originalInvNoMismatchFlag = value;
                    this.OnPropertyChanged("OriginalInvNoMismatchFlag");
                }
            }

            [NotMapped]
            public int OriginalInvNoValidationFlag
            {
                get { return this.originalInvNoValidationFlag; }

                set
                {
                    if (this.originalInvNoValidationFlag == value) return;

                    this.originalInvNoValidationFlag = value;
                    this.OnPropertyChanged("OriginalInvNoValidationFlag");
                }
            }

            /// <summary>
            /// Same display format and DateTime? comparison as InvoiceDate; a difference only in
            /// time of day still counts as a change, even though the shown format hides it.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? OriginalInvoiceDate
            {
                get { return this.originalInvoiceDate; }

                set
                {
                    // Both null returns early; null to a date, or a date to null, stores and
                    // notifies.
                    if (this.originalInvoiceDate == value) return;

                    this.originalInvoiceDate = value;
                    this.OnPropertyChanged("OriginalInvoiceDate");
                }
            }

            /// <summary>
            /// The last flag pair follows the same rule as the others: [NotMapped], a byte, and an
            /// event only when the value differs.
            /// </summary>
            [NotMapped]
            public byte OriginalInvoiceDateMismatchFlag
            {
                get { return this.originalInvoiceDateMismatchFlag; }

                set
                {
                    if (this.originalInvoiceDateMismatchFlag == value) return;

                    this.originalInvoiceDateMismatchFlag = value;
                    this.OnPropertyChanged("OriginalInvoiceDateMismatchFlag");
                }
            }
        }
    }
}
