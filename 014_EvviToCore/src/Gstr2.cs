/*
 * Maps a header record and its B2B invoice lines to database tables for Entity Framework, using
 * data-annotation attributes for table names, keys and one foreign key. A Gstr2 header owns a set
 * of child collections, and the B2B lines point back to it through their Gstr2Id column. Each
 * B2BInv property reads and writes a private backing field. Its setter compares the incoming value
 * with the stored one and returns early when they match; otherwise it stores the value and calls
 * OnPropertyChanged with the property's name. Properties marked NotMapped, such as the mismatch
 * flags, are kept in memory and are never written to the table.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    [Table("FormGstr2")]
    public partial class Gstr2
    {
        /// <summary>
        /// Key makes Gstr2Id the primary key of FormGstr2, and B2BInv.Gstr2Id stores this value to
        /// link each line to its header.
        /// </summary>
        [Key]
        public int Gstr2Id { get; set; }
        /// <summary>
        /// ClientId is a plain int with no navigation property or ForeignKey attribute, so this
        /// model does not tie it to another table. It reads 0 until it is set.
        /// </summary>
        public int ClientId { get; set; }
        /// <summary>
        /// GSTIN and FilingPeriod are stored as free-form strings, and nothing in this class checks
        /// their format or length before saving.
        /// </summary>
        public String GSTIN { get; set; }
        public String FilingPeriod { get; set; }
        /// <summary>
        /// B2BInv has its own ViewMode and FilingPeriod properties, but those are NotMapped, so
        /// only the header's values are saved.
        /// </summary>
        public String ViewMode { get; set; }
        /// <summary>
        /// This date is nullable, so a header can be saved before any download date is known; null
        /// means no date has been recorded.
        /// </summary>
        public DateTime? Gstr2ADownloadDate { get; set; }

        /// <summary>
        /// When ForeignKey is placed on a collection, it names the property on the dependent type
        /// that holds the link, which here is B2BInv.Gstr2Id. This is the only collection in the
        /// class with an explicit ForeignKey attribute.
        /// </summary>
        [ForeignKey("Gstr2Id")]
        public virtual ObservableCollection<B2BInv> B2BInvs { get; set; }
        /// <summary>
        /// virtual lets Entity Framework use lazy-loading proxies when proxies are enabled, so
        /// reading a collection may run a query. ObservableCollection raises CollectionChanged on
        /// every add or remove, which bound views can react to.
        /// </summary>
        public virtual ObservableCollection<B2BAInv> B2BAInvs { get; set; }
        public virtual ObservableCollection<B2BUr> B2burs { get; set; }
        /// <summary>
        /// importGoods and nilData start with a lower-case letter, unlike the other collections.
        /// Any code that refers to them must use these names exactly as written.
        /// </summary>
        public virtual ObservableCollection<ImportGoods> importGoods { get; set; }
        public virtual ObservableCollection<ImportService> ImportServices { get; set; }
        public virtual ObservableCollection<CreditDebit> CreditDebits { get; set; }
        public virtual ObservableCollection<CreditDebitAmendment> CreditDebitsAmendment { get; set; }
        public virtual ObservableCollection<CDNur> CreditDebitsUnregister { get; set; }
        public virtual ObservableCollection<NilData> nilData { get; set; }
        /// <summary>
        /// The property names and element types differ here: AdvTaxPaidForReverseCharge holds Txi
        /// items and AdvanceAdjustedForReverseCharge holds TaxPaid items. Check the element type,
        /// not just the name, when adding entries.
        /// </summary>
        public virtual ObservableCollection<Txi> AdvTaxPaidForReverseCharge { get; set; }
        public virtual ObservableCollection<TaxPaid> AdvanceAdjustedForReverseCharge { get; set; }
        public virtual ObservableCollection<ITCReversal> ItcReversal { get; set; }
        public virtual ObservableCollection<HsnSum> HsnSummary { get; set; }
        public virtual ObservableCollection<ImpgDetail> Impg { get; set; }
        public virtual ObservableCollection<ImpgSezDetail> ImpgSez { get; set; }
        public virtual ObservableCollection<IsdDtls> IsdDetail { get; set; }
        public virtual ObservableCollection<EcomDetails> EcomInvs { get; set; }
        public virtual ObservableCollection<EcomaDetails> EcomaInvs { get; set; }

        [Table("FormGSTR2B2BInv")]
        public partial class B2BInv : INotifyPropertyChanged
        {

            #region Fields
            /// <summary>
            /// These are the backing fields for the properties below. Writing a field directly
            /// stores the value without the equality check or the OnPropertyChanged call that the
            /// setters perform.
            /// </summary>
            private int id;
            /// <summary>
            /// gstr2Id holds the header key named by the ForeignKey attribute on Gstr2.B2BInvs.
            /// </summary>
            private int gstr2Id;
            private string _ctlUploadFlag;
            private string _ctin;
            private string _ctinTradeName;
            /// <summary>
            /// Each byte mismatch flag follows the value field it describes and backs a NotMapped
            /// property, so it is lost when a line is reloaded. As a byte, it can hold 0 to 255 and
            /// starts at 0.
            /// </summary>
            private byte _ctinMismatchFlag;
            private string _counterPartyFilingStatus;
            private string _actionFlag;
            private string _checkSum;
            private string _invoiceNum;
            private byte _invoiceNumMismatchFlag;
            /// <summary>
            /// Dates and amounts are nullable, so a missing value stays null instead of becoming
            /// DateTime.MinValue or 0.
            /// </summary>
            private DateTime? _invoiceDate;
            private byte _invoiceDateMismatchFlag;
            private double? _invoiceValue;
            private byte _invoiceValueMismatchFlag;
            private string _pos;
            private byte _posMismatchFlag;
            private string _reverseCharge;
            private byte _reverseChargeMismatchFlag;
            private string _invoiceType;
            private byte _invoiceTypeMismatchFlag;
            private string _uploadedBy;
            /// <summary>
            /// Unlike the mismatch flags, the reconciliation flag backs a mapped property and is
            /// saved with the row.
            /// </summary>
            private byte _reconcilationFlag;
            private string _counterPartyFlag;
            private string _originalPeriod;
            private int _lineNo;
            private double? _taxableValue;
            private byte _taxableValueMismatchFlag;
            private double? _rate;
            private byte _rateMismatchFlag;
            private double? _igstAmt;
            private byte _igstAmtMismatchFlag;
            private double? _cgstAmt;
            private byte _cgstAmtMismatchFlag;
            private double? _sgstAmt;
            private byte _sgstAmtMismatchFlag;
            private double? _invCessAmt;
            private byte _invCessAmtMismatchFlag;
            private string _iTCEligibilityType;
            private double? _totalITCAvailableIGST;
            private double? _totalITCAvailableCGST;
            private double? _totalITCAvailableSGST;
            private double? _totalITCAvailableCess;
            private double? _totalAmount;
            private string _errorMessage;
            private string _errorCode;
            private string _viewMode;
            private string _filingPeriod;
            private string _flag;
            private string _gstr3BFilingStatus;
            /// <summary>
            /// These supplier dates and periods are strings, not DateTime values. They are stored
            /// and compared as exact text, so "01-04" and "1-4" count as different values.
            /// </summary>
            private string _dateOfCancellationOfSupplier;
            private string _dateOfFilingGstr1Or5OfSupplier;
            private string _filingPeriodOfGstr1Or5OfSupplier;
            private string _returnPeriodInWhichOriginalInvoiceIsVisible;
            private string _amendmentType;
            private double? _differentialPercentage;
            private string _sourceType;
            private string _irn;
            private DateTime? _irnGenerationDate;
            /// <summary>
            /// NonSerialized keeps this delegate out of binary serialization, so event subscribers
            /// are not carried along with a serialized copy of a line.
            /// </summary>
            [NonSerialized]
            PropertyChangedEventHandler _propertyChanged;
            #endregion
            /// <summary>
            /// Key makes Id the primary key of FormGSTR2B2BInv, so each line has its own identity
            /// separate from its header.
            /// </summary>
            [Key]
            public int Id
            {
                get { return id; }
                set
                {
                    // The early return skips the notification when nothing changes. For example,
                    // setting Id from 5 to 5 stores nothing and notifies no one.
                    if (id == value) return;
                    id = value;
                    // The string passed to OnPropertyChanged is a literal and must match the
                    // property name exactly. If the property is renamed but the string is not,
                    // listeners keep watching the old name and miss updates.
                    OnPropertyChanged("Id");
                }
            }
            /// <summary>
            /// Changing Gstr2Id changes which header this line belongs to once the change is saved.
            /// </summary>
            public int Gstr2Id
            {
                get { return gstr2Id; }
                set
                {
                    if (gstr2Id == value) return;
                    gstr2Id = value;
                    OnPropertyChanged("Gstr2Id");
                }
            }
            public string ctlUploadFlag
            {
                get { return _ctlUploadFlag; }
                set
                {
                    // Ordinal comparison is case-sensitive and ignores culture. Changing "y" to
                    // "Y" counts as a change and notifies, while setting null over null does not.
                    if (string.Equals(_ctlUploadFlag, value, StringComparison.Ordinal)) return;
                    _ctlUploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            /// <summary>
            /// CTIN is a mapped string column. The trade name and mismatch flag that follow it are
            /// not mapped.
            /// </summary>
            public string CTIN
            {
                get { return _ctin; }
                set
                {
                    if (string.Equals(_ctin, value, StringComparison.Ordinal)) return;
                    _ctin = value;
                    OnPropertyChanged("CTIN");
                }
            }
            /// <summary>
            /// The trade name is NotMapped, so it is available only while this object is in memory
            /// and must be filled in again after each load.
            /// </summary>
            [NotMapped]
            public string CTINTradeName
            {
                get { return _ctinTradeName; }
                set
                {
                    if (string.Equals(_ctinTradeName, value, StringComparison.Ordinal)) return;
                    _ctinTradeName = value;
                    OnPropertyChanged("CTINTradeName");
                }
            }
            /// <summary>
            /// Like every MismatchFlag property here, this flag starts at 0 on each newly created
            /// or loaded line because it is never read from the table.
            /// </summary>
            [NotMapped]
            public byte CTINMismatchFlag
            {
                get { return _ctinMismatchFlag; }
                set
                {
                    if (_ctinMismatchFlag == value) return;
                    _ctinMismatchFlag = value;
                    OnPropertyChanged("CTINMismatchFlag");
                }
            }
            public string CounterPartyFilingStatus
            {
                get { return _counterPartyFilingStatus; }
                set
                {
                    if (string.Equals(_counterPartyFilingStatus, value, StringComparison.Ordinal)) return;
                    _counterPartyFilingStatus = value;
                    OnPropertyChanged("CounterPartyFilingStatus");
                }
            }

            public string ActionFlag
            {
                get { return _actionFlag; }
                set
                {
                    if (string.Equals(_actionFlag, value, StringComparison.Ordinal)) return;
                    _actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }
            public string CheckSum
            {
                get { return _checkSum; }
                set
                {
                    if (string.Equals(_checkSum, value, StringComparison.Ordinal)) return;
                    _checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }
            public string InvoiceNum
            {
                get { return _invoiceNum; }
                set
                {
                    if (string.Equals(_invoiceNum, value, StringComparison.Ordinal)) return;
                    _invoiceNum = value;
                    OnPropertyChanged("InvoiceNum");
                }
            }
            [NotMapped]
            public byte InvoiceNumMismatchFlag
            {
                get { return _invoiceNumMismatchFlag; }
                set
                {
                    if (_invoiceNumMismatchFlag == value) return;
                    _invoiceNumMismatchFlag = value;
                    OnPropertyChanged("InvoiceNumMismatchFlag");
                }
            }
            /// <summary>
            /// Nullable.Equals treats two nulls as equal and null versus any date as different.
            /// Clearing a date to null, or setting a first date, therefore notifies.
            /// </summary>
            public DateTime? InvoiceDate
            {
                get { return _invoiceDate; }
                set
                {
                    if (Nullable.Equals(_invoiceDate, value)) return;
                    _invoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }
            [NotMapped]
            public byte InvoiceDateMismatchFlag
            {
                get { return _invoiceDateMismatchFlag; }
                set
                {
                    if (_invoiceDateMismatchFlag == value) return;
                    _invoiceDateMismatchFlag = value;
                    OnPropertyChanged("InvoiceDateMismatchFlag");
                }
            }
            /// <summary>
            /// DefaultValue(0) is descriptive metadata only and does not set the field. A new
            /// line's InvoiceValue is null, not 0, and setting it from null to 0 notifies once.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get { return _invoiceValue; }
                set
                {
                    // Nullable.Equals uses double equality, under which NaN equals NaN. Assigning
                    // NaN twice therefore notifies only the first time.
                    if (Nullable.Equals(_invoiceValue, value)) return;
                    _invoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }
            [NotMapped]
            public byte InvoiceValueMismatchFlag
            {
                get { return _invoiceValueMismatchFlag; }
                set
                {
                    if (_invoiceValueMismatchFlag == value) return;
                    _invoiceValueMismatchFlag = value;
                    OnPropertyChanged("InvoiceValueMismatchFlag");
                }
            }
            /// <summary>
            /// POS is a mapped string. Its paired mismatch flag below is kept in memory only.
            /// </summary>
            public string POS
            {
                get { return _pos; }
                set
                {
                    if (string.Equals(_pos, value, StringComparison.Ordinal)) return;
                    _pos = value;
                    OnPropertyChanged("POS");
                }
            }
            [NotMapped]
            public byte POSMismatchFlag
            {
                get { return _posMismatchFlag; }
                set
                {
                    if (_posMismatchFlag == value) return;
                    _posMismatchFlag = value;
                    OnPropertyChanged("POSMismatchFlag");
                }
            }
            public string ReverseCharge
            {
                get { return _reverseCharge; }
                set
                {
                    if (string.Equals(_reverseCharge, value, StringComparison.Ordinal)) return;
                    _reverseCharge = value;
                    OnPropertyChanged("ReverseCharge");
                }
            }
            [NotMapped]
            public byte ReverseChargeMismatchFlag
            {
                get { return _reverseChargeMismatchFlag; }
                set
                {
                    if (_reverseChargeMismatchFlag == value) return;
                    _reverseChargeMismatchFlag = value;
                    OnPropertyChanged("ReverseChargeMismatchFlag");
                }
            }
            public string InvoiceType
            {
                get { return _invoiceType; }
                set
                {
                    if (string.Equals(_invoiceType, value, StringComparison.Ordinal)) return;
                    _invoiceType = value;
                    OnPropertyChanged("InvoiceType");
                }
            }
            [NotMapped]
            public byte InvoiceTypeMismatchFlag
            {
                get { return _invoiceTypeMismatchFlag; }
                set
                {
                    if (_invoiceTypeMismatchFlag == value) return;
                    _invoiceTypeMismatchFlag = value;
                    OnPropertyChanged("InvoiceTypeMismatchFlag");
                }
            }
            public string UploadedBy
            {
                get { return _uploadedBy; }
                set
                {
                    if (string.Equals(_uploadedBy, value, StringComparison.Ordinal)) return;
                    _uploadedBy = value;
                    OnPropertyChanged("UploadedBy");
                }
            }
            /// <summary>
            /// ReconcilationFlag is a byte that is saved to the table, unlike the NotMapped
            /// mismatch flags that share its type.
            /// </summary>
            public byte ReconcilationFlag
            {
                get { return _reconcilationFlag; }
                set
                {
                    if (_reconcilationFlag == value) return;
                    _reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }
            public string CounterPartyFlag
            {
                get { return _counterPartyFlag; }
                set
                {
                    if (string.Equals(_counterPartyFlag, value, StringComparison.Ordinal)) return;
                    _counterPartyFlag = value;
                    OnPropertyChanged("CounterPartyFlag");
                }
            }
            public string OriginalPeriod
            {
                get { return _originalPeriod; }
                set
                {
                    if (string.Equals(_originalPeriod, value, StringComparison.Ordinal)) return;
                    _originalPeriod = value;
                    OnPropertyChanged("OriginalPeriod");
                }
            }
            /// <summary>
            /// For the non-nullable int LineNo, DefaultValue(0) matches the value the field already
            /// has, because int fields start at 0.
            /// </summary>
            [DefaultValue(0)]
            public int LineNo
            {
                get { return _lineNo; }
                set
                {
                    if (_lineNo == value) return;
                    _lineNo = value;
                    OnPropertyChanged("LineNo");
                }
            }
            /// <summary>
            /// Amounts are binary doubles and the setter compares them exactly. A recomputed 0.1 +
            /// 0.2 (0.30000000000000004) differs from a stored 0.3, so it is treated as a change
            /// and notifies.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get { return _taxableValue; }
                set
                {
                    if (Nullable.Equals(_taxableValue, value)) return;
                    _taxableValue = value;
                    OnPropertyChanged("TaxableValue");
                }
            }
            [NotMapped]
            public byte TaxableValueMismatchFlag
            {
                get { return _taxableValueMismatchFlag; }
                set
                {
                    if (_taxableValueMismatchFlag == value) return;
                    _taxableValueMismatchFlag = value;
                    OnPropertyChanged("TaxableValueMismatchFlag");
                }
            }
            /// <summary>
            /// Rate is stored as an independent value. Nothing in this class calculates it from, or
            /// checks it against, the tax amounts.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get { return _rate; }
                set
                {
                    if (Nullable.Equals(_rate, value)) return;
                    _rate = value;
                    OnPropertyChanged("Rate");
                }
            }
            [NotMapped]
            public byte RateMismatchFlag
            {
                get { return _rateMismatchFlag; }
                set
                {
                    if (_rateMismatchFlag == value) return;
                    _rateMismatchFlag = value;
                    OnPropertyChanged("RateMismatchFlag");
                }
            }
            /// <summary>
            /// IGSTAmt, CGSTAmt, SGSTAmt and InvCessAmt are all nullable doubles with the same
            /// exact-equality setter and a NotMapped mismatch flag beside each one.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get { return _igstAmt; }
                set
                {
                    if (Nullable.Equals(_igstAmt, value)) return;
                    _igstAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }
            [NotMapped]
            public byte IGSTAmtMismatchFlag
            {
                get { return _igstAmtMismatchFlag; }
                set
                {
                    if (_igstAmtMismatchFlag == value) return;
                    _igstAmtMismatchFlag = value;
                    OnPropertyChanged("IGSTAmtMismatchFlag");
                }
            }
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get { return _cgstAmt; }
                set
                {
                    if (Nullable.Equals(_cgstAmt, value)) return;
                    _cgstAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }
            [NotMapped]
            public byte CGSTAmtMismatchFlag
            {
                get { return _cgstAmtMismatchFlag; }
                set
                {
                    if (_cgstAmtMismatchFlag == value) return;
                    _cgstAmtMismatchFlag = value;
                    OnPropertyChanged("CGSTAmtMismatchFlag");
                }
            }
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get { return _sgstAmt; }
                set
                {
                    if (Nullable.Equals(_sgstAmt, value)) return;
                    _sgstAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }
            [NotMapped]
            public byte SGSTAmtMismatchFlag
            {
                get { return _sgstAmtMismatchFlag; }
                set
                {
                    if (_sgstAmtMismatchFlag == value) return;
                    _sgstAmtMismatchFlag = value;
                    OnPropertyChanged("SGSTAmtMismatchFlag");
                }
            }
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get { return _invCessAmt; }
                set
                {
                    if (Nullable.Equals(_invCessAmt, value)) return;
                    _invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }
            [NotMapped]
            public byte InvCessAmtMismatchFlag
            {
                get { return _invCessAmtMismatchFlag; }
                set
                {
                    if (_invCessAmtMismatchFlag == value) return;
                    _invCessAmtMismatchFlag = value;
                    OnPropertyChanged("InvCessAmtMismatchFlag");
                }
            }
            /// <summary>
            /// The eligibility type is free text compared ordinally, so values that differ only in
            /// letter case count as different.
            /// </summary>
            public string ITCEligibilityType
            {
                get { return _iTCEligibilityType; }
                set
                {
                    if (string.Equals(_iTCEligibilityType, value, StringComparison.Ordinal)) return;
                    _iTCEligibilityType = value;
                    OnPropertyChanged("ITCEligibilityType");
                }
            }
            /// <summary>
            /// The four TotalITCAvailable amounts are separate from the invoice tax amounts above,
            /// and setting one does not change any other.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalITCAvailableIGST
            {
                get { return _totalITCAvailableIGST; }
                set
                {
                    if (Nullable.Equals(_totalITCAvailableIGST, value)) return;
                    _totalITCAvailableIGST = value;
                    OnPropertyChanged("TotalITCAvailableIGST");
                }
            }
            [DefaultValue(0)]
            public double? TotalITCAvailableCGST
            {
                get { return _totalITCAvailableCGST; }
                set
                {
                    if (Nullable.Equals(_totalITCAvailableCGST, value)) return;
                    _totalITCAvailableCGST = value;
                    OnPropertyChanged("TotalITCAvailableCGST");
                }
            }
            [DefaultValue(0)]
            public double? TotalITCAvailableSGST
            {
                get { return _totalITCAvailableSGST; }
                set
                {
                    if (Nullable.Equals(_totalITCAvailableSGST, value)) return;
                    _totalITCAvailableSGST = value;
                    OnPropertyChanged("TotalITCAvailableSGST");
                }
            }
            [DefaultValue(0)]
            public double? TotalITCAvailableCess
            {
                get { return _totalITCAvailableCess; }
                set
                {
                    if (Nullable.Equals(_totalITCAvailableCess, value)) return;
                    _totalITCAvailableCess = value;
                    OnPropertyChanged("TotalITCAvailableCess");
                }
            }
            /// <summary>
            /// Nothing in this class keeps TotalAmount in step with the tax or ITC amounts. It
            /// changes only when it is assigned.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get { return _totalAmount; }
                set
                {
                    if (Nullable.Equals(_totalAmount, value)) return;
                    _totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }
            /// <summary>
            /// ErrorMessage and ErrorCode are mapped columns, so any text set here is saved with
            /// the line.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    if (string.Equals(_errorMessage, value, StringComparison.Ordinal)) return;
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    if (string.Equals(_errorCode, value, StringComparison.Ordinal)) return;
                    _errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }
            /// <summary>
            /// ViewMode is NotMapped on the line, while the header's ViewMode of the same name is
            /// saved.
            /// </summary>
            [NotMapped]
            public string ViewMode
            {
                get { return _viewMode; }
                set
                {
                    if (string.Equals(_viewMode, value, StringComparison.Ordinal)) return;
                    _viewMode = value;
                    OnPropertyChanged("ViewMode");
                }
            }
            /// <summary>
            /// FilingPeriod is NotMapped on the line, so the line's copy is never saved; only the
            /// header's FilingPeriod is persisted.
            /// </summary>
            [NotMapped]
            public string FilingPeriod
            {
                get { return _filingPeriod; }
                set
                {
                    if (string.Equals(_filingPeriod, value, StringComparison.Ordinal)) return;
                    _filingPeriod = value;
                    OnPropertyChanged("FilingPeriod");
                }
            }
            /// <summary>
            /// Flag is NotMapped and kept only in memory. It is separate from ActionFlag and
            /// CounterPartyFlag, which are saved.
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get { return _flag; }
                set
                {
                    if (string.Equals(_flag, value, StringComparison.Ordinal)) return;
                    _flag = value;
                    OnPropertyChanged("Flag");
                }
            }
            /// <summary>
            /// This filing status is a mapped string and gets the same ordinal change check as the
            /// other text properties.
            /// </summary>
            public string Gstr3BFilingStatus
            {
                get { return _gstr3BFilingStatus; }
                set
                {
                    if (string.Equals(_gstr3BFilingStatus, value, StringComparison.Ordinal)) return;
                    _gstr3BFilingStatus = value;
                    OnPropertyChanged("Gstr3BFilingStatus");
                }
            }
            /// <summary>
            /// The cancellation date is kept as text and is never parsed here, so an empty string
            /// and null are different stored values.
            /// </summary>
            public string DateOfCancellationOfSupplier
            {
                get { return _dateOfCancellationOfSupplier; }
                set
                {
                    if (string.Equals(_dateOfCancellationOfSupplier, value, StringComparison.Ordinal)) return;
                    _dateOfCancellationOfSupplier = value;
                    OnPropertyChanged("DateOfCancellationOfSupplier");
                }
            }
            public string DateOfFilingGstr1Or5OfSupplier
            {
                get { return _dateOfFilingGstr1Or5OfSupplier; }
                set
                {
                    if (string.Equals(_dateOfFilingGstr1Or5OfSupplier, value, StringComparison.Ordinal)) return;
                    _dateOfFilingGstr1Or5OfSupplier = value;
                    OnPropertyChanged("DateOfFilingGstr1Or5OfSupplier");
                }
            }
            public string FilingPeriodOfGstr1Or5OfSupplier
            {
                get { return _filingPeriodOfGstr1Or5OfSupplier; }
                set
                {
                    if (string.Equals(_filingPeriodOfGstr1Or5OfSupplier, value, StringComparison.Ordinal)) return;
                    _filingPeriodOfGstr1Or5OfSupplier = value;
                    OnPropertyChanged("FilingPeriodOfGstr1Or5OfSupplier");
                }
            }
            /// <summary>
            /// This period is stored as plain text exactly as it is set, with no parsing or format
            /// check.
            /// </summary>
            public string ReturnPeriodInWhichOriginalInvoiceIsVisible
            {
                get { return _returnPeriodInWhichOriginalInvoiceIsVisible; }
                set
                {
                    if (string.Equals(_returnPeriodInWhichOriginalInvoiceIsVisible, value, StringComparison.Ordinal)) return;
                    _returnPeriodInWhichOriginalInvoiceIsVisible = value;
                    OnPropertyChanged("ReturnPeriodInWhichOriginalInvoiceIsVisible");
                }
            }
            /// <summary>
            /// AmendmentType is the last mapped property in the class. Like the others, it notifies
            /// only when the new string differs ordinally from the stored one.
            /// </summary>
            public string AmendmentType
            {
                get { return _amendmentType; }
                set
                {
                    if (string.Equals(_amendmentType, value, StringComparison.Ordinal)) return;
                    _amendmentType = value;
                    OnPropertyChanged("AmendmentType");
                }
            }
        }


    }
}
