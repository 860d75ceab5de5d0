/*
 * Defines a header record and four kinds of child rows, each a plain data holder whose setters
 * store a value and raise PropertyChanged only when the new value differs from the stored one.
 * Gstr1A carries identifying fields plus four ObservableCollection properties. Each nested class
 * carries a Gstr1AId property that holds the owning header's key, so a header and its rows are
 * tied by that number rather than by any logic here. Table, key, length and default attributes are
 * metadata only: no setter validates, trims, converts or derives anything. Control always runs the
 * same way: setter, equality check, field write, OnPropertyChanged, then any subscribed handlers,
 * synchronously on the caller's thread.
 */
namespace EvviTo.Core
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// The Table attribute gives the header its storage table name. Each nested class names its own
    /// table, so changing one of these strings changes where that kind of row is mapped for
    /// whatever reads the attribute.
    /// </summary>
    [Table("FormGstr1A")]
    public class Gstr1A : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start at their language defaults: the two ints at 0, and the strings and
        /// the four collections at null. No constructor creates the collections, so callers reading
        /// B2BInvs or the other collection properties must handle null until something assigns an
        /// instance.
        /// </summary>
        private int gstr1AId;
        private int clientId;
        private string gstin;
        private string filingPeriod;
        /// <summary>
        /// These four fields hold references only. Replacing a whole collection raises a notice on
        /// the header. Adding or removing items inside it raises only the collection's own
        /// CollectionChanged, never the header's PropertyChanged.
        /// </summary>
        private ObservableCollection<B2BInv> b2bInvs;
        private ObservableCollection<B2BInv_A> b2bInvsA;
        private ObservableCollection<CreditDebit> creditDebits;
        private ObservableCollection<CredirDebit_A> creditDebitsA;

        /// <summary>
        /// Key marks this as the header's primary key. Child rows repeat this value in their own
        /// Gstr1AId property. Nothing in this class pushes a changed key down into the rows already
        /// in its collections.
        /// </summary>
        [Key]
        public int Gstr1AId
        {
            get => this.gstr1AId;

            set
            {
                // The guard skips both the write and the notice when the value is unchanged.
                // Assigning 5 over a stored 5 raises nothing. On a fresh object, assigning 0 also
                // raises nothing, because 0 is already the default.
                if (this.gstr1AId == value)
                {
                    return;
                }

                this.gstr1AId = value;
                // The notice carries a literal name rather than nameof. If the property is
                // renamed, this string must change with it, or listeners matching on the name will
                // stop refreshing.
                this.OnPropertyChanged("Gstr1AId");
            }
        }

        /// <summary>
        /// ClientId has no key or length attribute. It follows the same change-only notification
        /// rule as the key above, so repeated assignments of the same number are silent.
        /// </summary>
        public int ClientId
        {
            get => this.clientId;

            set
            {
                if (this.clientId == value)
                {
                    return;
                }

                this.clientId = value;
                this.OnPropertyChanged("ClientId");
            }
        }

        /// <summary>
        /// MaxLength(15) is declarative. The setter stores a longer string unchanged, so the limit
        /// only takes effect where a validator or mapper reads the attribute.
        /// </summary>
        [MaxLength(15)]
        public string GSTIN
        {
            get => this.gstin;

            set
            {
                // The ordinal comparison is exact and case-sensitive, so changing "abc" to "ABC"
                // raises a notice. Null over null is silent. Null to an empty string does raise,
                // because string.Equals treats them as different values.
                if (string.Equals(this.gstin, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.gstin = value;
                this.OnPropertyChanged("GSTIN");
            }
        }

        /// <summary>
        /// FilingPeriod is limited to 10 characters by attribute only. The setter itself accepts
        /// any length and any format.
        /// </summary>
        [MaxLength(10)]
        public string FilingPeriod
        {
            get => this.filingPeriod;

            set
            {
                // No trimming happens before the comparison, so "x " and "x" count as different
                // values and switching between them notifies.
                if (string.Equals(this.filingPeriod, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.filingPeriod = value;
                this.OnPropertyChanged("FilingPeriod");
            }
        }

        /// <summary>
        /// The four collection properties are the header's only virtual properties, so a derived
        /// type can override how each collection is read or replaced. The scalar fields above
        /// cannot be overridden this way.
        /// </summary>
        public virtual ObservableCollection<B2BInv> B2BInvs
        {
            get => this.b2bInvs;

            set
            {
                // Equals(object, object) falls back to reference identity here, since
                // ObservableCollection does not override Equals. Assigning a different collection
                // with identical items still raises a notice. Reassigning the same instance does
                // not.
                if (Equals(this.b2bInvs, value))
                {
                    return;
                }
                // The caller's instance is stored as given, not copied. Any later edit the caller
                // makes to that collection is visible through this property without a new notice.
                this.b2bInvs = value;
                this.OnPropertyChanged("B2BInvs");
            }
        }

        /// <summary>
        /// This collection holds B2BInv_A rows and follows the same reference-based change test.
        /// Its notice name includes the underscore, matching the property name exactly.
        /// </summary>
        public virtual ObservableCollection<B2BInv_A> B2BInvs_A
        {
            get => this.b2bInvsA;

            set
            {
                // As with B2BInvs, setting null over null is silent, while null to an empty
                // collection raises a notice.
                if (Equals(this.b2bInvsA, value))
                {
                    return;
                }
                this.b2bInvsA = value;
                this.OnPropertyChanged("B2BInvs_A");
            }
        }

        /// <summary>
        /// This collection holds CreditDebit rows. Swapping in a new collection raises a notice,
        /// but item edits inside rows raise only on the row objects themselves.
        /// </summary>
        public virtual ObservableCollection<CreditDebit> CreditDebits
        {
            get => this.creditDebits;

            set
            {
                // Reference identity again decides whether this counts as a change. Two distinct
                // empty collections are treated as different.
                if (Equals(this.creditDebits, value))
                {
                    return;
                }
                this.creditDebits = value;
                this.OnPropertyChanged("CreditDebits");
            }
        }

        /// <summary>
        /// The property type is CredirDebit_A, the amendment row class declared at the end of the
        /// header. The name is used as it stands throughout.
        /// </summary>
        public virtual ObservableCollection<CredirDebit_A> CreditDebits_A
        {
            get => this.creditDebitsA;

            set
            {
                if (Equals(this.creditDebitsA, value))
                {
                    return;
                }
                this.creditDebitsA = value;
                // The notice string "CreditDebits_A" must match the property name exactly for
                // name-based listeners.
                this.OnPropertyChanged("CreditDebits_A");

            }
        }

        /// <summary>
        /// The field: target applies NonSerialized to the compiler-generated delegate field behind
        /// the event. A formatter that honours the attribute leaves subscribers out, and a
        /// deserialized object starts with no handlers attached.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter in the header calls this after its field write, so handlers already read
        /// the new value. Being public and virtual, it can also be called for any name, even one
        /// with no matching property, and a subclass can override it to see every change.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call reads the delegate once, so an unsubscribe racing between
            // the check and the call cannot cause a NullReferenceException. With no subscribers,
            // the event args are never created. Handlers run in subscription order; if one throws,
            // later ones are skipped and the exception reaches the setter's caller after the field
            // has already changed.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// B2BInv is an invoice row mapped to its own table. It has its own PropertyChanged event,
        /// so a change to a row's field is not reported through the header's event.
        /// </summary>
        [Table("FormGstr1AB2BInv")]
        public class B2BInv : INotifyPropertyChanged
        {
            /// <summary>
            /// All nullable dates, numbers and line numbers start as null. The strings start as
            /// null too. None of the DefaultValue attributes below change those starting values.
            /// </summary>
            private int invId;
            private int gstr1AId;
            private string ctin;
            private string counterPartyFilingStatus;
            private string actionFlag;
            private string checkSum;
            private string uploadedBy;
            private string invoiceNum;
            /// <summary>
            /// invoiceDate is nullable, so "no date" stays distinguishable from any real date.
            /// </summary>
            private DateTime? invoiceDate;
            private double? invoiceValue;
            private string pos;
            private string reverseCharge;
            private string invoiceType;
            private string counterPartyFlag;
            private string originalPeriod;
            /// <summary>
            /// lineNo is nullable, so a row can exist without a line number. Null and 0 are
            /// different stored states.
            /// </summary>
            private int? lineNo;
            private double? taxableValue;
            private double? rate;
            private double? igstAmt;
            private double? cgstAmt;
            private double? sgstAmt;
            private double? invCessAmt;
            private double? totalAmount;
            private string errorMessage;
            private string errorCode;

            /// <summary>
            /// InvId is this row's own key, separate from the parent link in Gstr1AId.
            /// </summary>
            [Key]
            public int InvId
            {
                get => this.invId;

                set
                {
                    // Same change-only guard as the header. Assigning the stored id again does
                    // nothing.
                    if (this.invId == value)
                    {
                        return;
                    }

                    this.invId = value;
                    this.OnPropertyChanged("InvId");
                }
            }

            /// <summary>
            /// Gstr1AId holds the owning header's key. It defaults to 0, and nothing here checks
            /// that a header with that key exists or that the row sits in that header's collection.
            /// </summary>
            public int Gstr1AId
            {
                get => this.gstr1AId;

                set
                {
                    if (this.gstr1AId == value)
                    {
                        return;
                    }

                    this.gstr1AId = value;
                    this.OnPropertyChanged("Gstr1AId");
                }
            }

            /// <summary>
            /// CTIN has the same 15-character attribute limit as the header's GSTIN. The setter
            /// enforces neither the length nor any format.
            /// </summary>
            [MaxLength(15)]
            public string CTIN
            {
                get => this.ctin;

                set
                {
                    if (string.Equals(this.ctin, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.ctin = value;
                    this.OnPropertyChanged("CTIN");
                }
            }

            /// <summary>
            /// MaxLength(1) allows a single character where the attribute is enforced. The setter
            /// does not check the value against any set of codes.
            /// </summary>
            [MaxLength(1)]
            public string CounterPartyFilingStatus
            {
                get => this.counterPartyFilingStatus;

                set
                {
                    if (string.Equals(this.counterPartyFilingStatus, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.counterPartyFilingStatus = value;
                    this.OnPropertyChanged("CounterPartyFilingStatus");
                }
            }

            /// <summary>
            /// ActionFlag shares the one-character limit. An ordinal compare means "a" and "A" are
            /// different flags as far as notification goes.
            /// </summary>
            [MaxLength(1)]
            public string ActionFlag
            {
                get => this.actionFlag;

                set
                {
                    if (string.Equals(this.actionFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.actionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// CheckSum has no length attribute, so it has no declared limit. The value is stored
            /// verbatim and never computed or verified here.
            /// </summary>
            public string CheckSum
            {
                get => this.checkSum;

                set
                {
                    if (string.Equals(this.checkSum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.checkSum = value;
                    this.OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// UploadedBy carries the same one-character limit as the other flag fields.
            /// </summary>
            [MaxLength(1)]
            public string UploadedBy
            {
                get => this.uploadedBy;

                set
                {
                    if (string.Equals(this.uploadedBy, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.uploadedBy = value;
                    this.OnPropertyChanged("UploadedBy");
                }
            }

            /// <summary>
            /// InvoiceNum allows up to 50 characters by attribute. Leading zeros and spacing are
            /// kept as given, since strings are compared ordinally without normalising.
            /// </summary>
            [MaxLength(50)]
            public string InvoiceNum
            {
                get => this.invoiceNum;

                set
                {
                    if (string.Equals(this.invoiceNum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.invoiceNum = value;
                    this.OnPropertyChanged("InvoiceNum");
                }
            }

            /// <summary>
            /// InvoiceDate is stored exactly as given; no time zone or date-only conversion happens
            /// in the setter.
            /// </summary>
            public DateTime? InvoiceDate
            {
                get => this.invoiceDate;

                set
                {
                    // Lifted equality on DateTime? treats null and null as equal and compares only
                    // ticks. Changing just the Kind, say Local to Utc with the same ticks, raises
                    // no notice, and the stored value keeps its old Kind.
                    if (this.invoiceDate == value)
                    {
                        return;
                    }
                    this.invoiceDate = value;
                    this.OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// DefaultValue(0) is component-model metadata. It does not initialise the field, so a
            /// new row reports null here, not 0.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get => this.invoiceValue;

                set
                {
                    // Nullable.Equals treats both-null as equal and a value versus null as
                    // different. For two numbers it uses double.Equals, so NaN over NaN is silent
                    // even though NaN == NaN is false. Setting -0.0 over 0.0 is also silent and
                    // keeps the stored 0.0.
                    if (Nullable.Equals(this.invoiceValue, value))
                    {
                        return;
                    }
                    this.invoiceValue = value;
                    this.OnPropertyChanged("InvoiceValue");
                }
            }

            /// <summary>
            /// POS is limited to three characters by attribute. The setter does not pad or validate
            /// the value.
            /// </summary>
            [MaxLength(3)]
            public string POS
            {
                get => this.pos;

                set
                {
                    if (string.Equals(this.pos, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.pos = value;
                    this.OnPropertyChanged("POS");
                }
            }

            /// <summary>
            /// The limit here is 3, while the amendment class B2BInv_A declares 5 for its
            /// ReverseCharge. Keep the two in mind separately when changing either.
            /// </summary>
            [MaxLength(3)]
            public string ReverseCharge
            {
                get => this.reverseCharge;
                set
                {
                    if (string.Equals(this.reverseCharge, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.reverseCharge = value;
                    this.OnPropertyChanged("ReverseCharge");
                }
            }

            /// <summary>
            /// InvoiceType has no declared length limit. Any string, including an empty one, is
            /// accepted and compared ordinally.
            /// </summary>
            public string InvoiceType
            {
                get => this.invoiceType;
                set
                {
                    if (string.Equals(this.invoiceType, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.invoiceType = value;
                    this.OnPropertyChanged("InvoiceType");
                }
            }


            /// <summary>
            /// CounterPartyFlag is distinct from CounterPartyFilingStatus and, unlike it, has no
            /// one-character limit.
            /// </summary>
            public string CounterPartyFlag
            {
                get => this.counterPartyFlag;

                set
                {
                    if (string.Equals(this.counterPartyFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.counterPartyFlag = value;
                    this.OnPropertyChanged("CounterPartyFlag");
                }
            }

            /// <summary>
            /// OriginalPeriod has no length attribute, whereas the header's FilingPeriod declares
            /// 10. Nothing links the two values.
            /// </summary>
            public string OriginalPeriod
            {
                get => this.originalPeriod;

                set
                {
                    if (string.Equals(this.originalPeriod, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.originalPeriod = value;
                    this.OnPropertyChanged("OriginalPeriod");
                }
            }

            /// <summary>
            /// The lifted == on int? treats null and 0 as different, so changing a missing line
            /// number to 0 raises a notice.
            /// </summary>
            public int? LineNo
            {
                get => this.lineNo;

                set
                {
                    if (this.lineNo == value)
                    {
                        return;
                    }
                    this.lineNo = value;
                    this.OnPropertyChanged("LineNo");
                }
            }

            /// <summary>
            /// TaxableValue starts null despite its DefaultValue(0). Code summing it must decide
            /// how to treat null.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get => this.taxableValue;

                set
                {
                    if (Nullable.Equals(this.taxableValue, value))
                    {
                        return;
                    }
                    this.taxableValue = value;
                    this.OnPropertyChanged("TaxableValue");
                }
            }

            /// <summary>
            /// Rate is stored independently. No tax amount below is recomputed when it changes.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get => this.rate;

                set
                {
                    if (Nullable.Equals(this.rate, value))
                    {
                        return;
                    }
                    this.rate = value;
                    this.OnPropertyChanged("Rate");
                }
            }

            /// <summary>
            /// IGSTAmt and the CGST, SGST and cess amounts that follow each hold a caller-supplied
            /// figure. None is derived from TaxableValue and Rate in this class.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get => this.igstAmt;

                set
                {
                    if (Nullable.Equals(this.igstAmt, value))
                    {
                        return;
                    }
                    this.igstAmt = value;
                    this.OnPropertyChanged("IGSTAmt");
                }
            }

            /// <summary>
            /// CGSTAmt uses the same Nullable.Equals test, so NaN and signed-zero assignments
            /// behave as described for InvoiceValue.
            /// </summary>
            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get => this.cgstAmt;

                set
                {
                    if (Nullable.Equals(this.cgstAmt, value))
                    {
                        return;
                    }
                    this.cgstAmt = value;
                    this.OnPropertyChanged("CGSTAmt");
                }
            }

            /// <summary>
            /// SGSTAmt is independent of CGSTAmt. Setting one never touches or notifies the other.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get => this.sgstAmt;

                set
                {
                    if (Nullable.Equals(this.sgstAmt, value))
                    {
                        return;
                    }
                    this.sgstAmt = value;
                    this.OnPropertyChanged("SGSTAmt");
                }
            }

            /// <summary>
            /// InvCessAmt starts as null like the other amounts.
            /// </summary>
            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get => this.invCessAmt;

                set
                {
                    if (Nullable.Equals(this.invCessAmt, value))
                    {
                        return;
                    }
                    this.invCessAmt = value;
                    this.OnPropertyChanged("InvCessAmt");
                }
            }

            /// <summary>
            /// No code here derives TotalAmount from the other amounts. Setting IGSTAmt, for
            /// example, neither updates it nor raises a notice for it, so callers must keep it
            /// consistent themselves.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get => this.totalAmount;

                set
                {
                    if (Nullable.Equals(this.totalAmount, value))
                    {
                        return;
                    }
                    this.totalAmount = value;
                    this.OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode are plain stored strings. Nothing in this class sets
            /// them, so they change only when a caller assigns them.
            /// </summary>
            public string ErrorMessage
            {
                get => this.errorMessage;

                set
                {
                    if (string.Equals(this.errorMessage, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            /// <summary>
            /// ErrorCode has no length limit and is compared ordinally like the other strings.
            /// </summary>
            public string ErrorCode
            {
                get => this.errorCode;

                set
                {
                    if (string.Equals(this.errorCode, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// As on the header, the handler list is kept out of serialization that honours the
            /// attribute, so each row's subscribers must be reattached after deserializing.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Each row raises its own notices. A header listener sees row edits only by
            /// subscribing to every row it holds.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// B2BInv_A mirrors B2BInv and adds OriginalInvNum and OriginalInvDate beside the current
        /// invoice number and date. It also declares a ReverseCharge limit of 5 instead of 3.
        /// </summary>
        [Table("FormGstr1AB2BAInv")]
        public class B2BInv_A : INotifyPropertyChanged
        {
            private int invId;
            private int gstr1AId;
            private string ctin;
            private string counterPartyFilingStatus;
            private string actionFlag;
            private string checkSum;
            private string uploadedBy;
            /// <summary>
            /// originalNvNum is the backing field for OriginalInvNum. The name is used as it
            /// stands; the notice string uses the property name, not the field name.
            /// </summary>
            private string originalNvNum;
            private DateTime? originalInvDate;
            private string invoiceNum;
            private DateTime? invoiceDate;
            private double? invoiceValue;
            private string pos;
            private string reverseCharge;
            private string invoiceType;
            private string counterPartyFlag;
            private string originalPeriod;
            private int? lineNo;
            private double? taxableValue;
            private double? rate;
            private double? igstAmt;
            private double? cgstAmt;
            private double? sgstAmt;
            private double? invCessAmt;
            private double? totalAmount;
            private string errorMessage;
            private string errorCode;

            /// <summary>
            /// InvId is this amendment row's own key, independent of any InvId on a B2BInv row. No
            /// code relates the two.
            /// </summary>
            [Key]
            public int InvId
            {
                get => this.invId;

                set
                {
                    if (this.invId == value)
                    {
                        return;
                    }

                    this.invId = value;
                    this.OnPropertyChanged("InvId");
                }
            }

            /// <summary>
            /// Gstr1AId points to the owning header, defaults to 0, and is not checked against the
            /// header's collections.
            /// </summary>
            public int Gstr1AId
            {
                get => this.gstr1AId;

                set
                {
                    if (this.gstr1AId == value)
                    {
                        return;
                    }

                    this.gstr1AId = value;
                    this.OnPropertyChanged("Gstr1AId");
                }
            }

            /// <summary>
            /// The 15-character limit on CTIN matches the B2BInv row and the header's GSTIN,
            /// declared only as an attribute.
            /// </summary>
            [MaxLength(15)]
            public string CTIN
            {
                get => this.ctin;

                set
                {
                    if (string.Equals(this.ctin, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.ctin = value;
                    this.OnPropertyChanged("CTIN");
                }
            }

            /// <summary>
            /// This one-character status field follows the same declarative limit as in B2BInv.
            /// </summary>
            [MaxLength(1)]
            public string CounterPartyFilingStatus
            {
                get => this.counterPartyFilingStatus;

                set
                {
                    if (string.Equals(this.counterPartyFilingStatus, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.counterPartyFilingStatus = value;
                    this.OnPropertyChanged("CounterPartyFilingStatus");
                }
            }

            [MaxLength(1)]
            public string ActionFlag
            {
                get => this.actionFlag;

                set
                {
                    if (string.Equals(this.actionFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.actionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// CheckSum has no limit and is never calculated or verified in this class.
            /// </summary>
            public string CheckSum
            {
                get => this.checkSum;

                set
                {
                    if (string.Equals(this.checkSum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.checkSum = value;
                    this.OnPropertyChanged("CheckSum");
                }
            }

            [MaxLength(1)]
            public string UploadedBy
            {
                get => this.uploadedBy;

                set
                {
                    if (string.Equals(this.uploadedBy, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.uploadedBy = value;
                    this.OnPropertyChanged("UploadedBy");
                }
            }

            /// <summary>
            /// OriginalInvNum and InvoiceNum are separate fields with the same 50-character limit.
            /// Setting one never changes the other.
            /// </summary>
            [MaxLength(50)]
            public string OriginalInvNum
            {
                get => this.originalNvNum;

                set
                {
                    if (string.Equals(this.originalNvNum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.originalNvNum = value;
                    this.OnPropertyChanged("OriginalInvNum");
                }
            }

            /// <summary>
            /// OriginalInvDate uses the same tick-only comparison as InvoiceDate, so a Kind-only
            /// change is silent.
            /// </summary>
            public DateTime? OriginalInvDate
            {
                get => this.originalInvDate;

                set
                {
                    // Null to a date raises a notice, and a date back to null raises another,
                    // because lifted == treats a value and null as unequal.
                    if (this.originalInvDate == value)
                    {
                        return;
                    }
                    this.originalInvDate = value;
                    this.OnPropertyChanged("OriginalInvDate");
                }
            }

            [MaxLength(50)]
            public string InvoiceNum
            {
                get => this.invoiceNum;

                set
                {
                    if (string.Equals(this.invoiceNum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.invoiceNum = value;
                    this.OnPropertyChanged("InvoiceNum");
                }
            }

            public DateTime? InvoiceDate
            {
                get => this.invoiceDate;

                set
                {
                    if (this.invoiceDate == value)
                    {
                        return;
                    }
                    this.invoiceDate = value;
                    this.OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// DefaultValue(0) leaves InvoiceValue null on a new row, the same as in B2BInv.
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get => this.invoiceValue;

                set
                {
                    // The Nullable.Equals test again means NaN over NaN and -0.0 over 0.0 are both
                    // silent.
                    if (Nullable.Equals(this.invoiceValue, value))
                    {
                        return;
                    }
                    this.invoiceValue = value;
                    this.OnPropertyChanged("InvoiceValue");
                }
            }

            [MaxLength(3)]
            public string POS
            {
                get => this.pos;

                set
                {
                    if (string.Equals(this.pos, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.pos = value;
                    this.OnPropertyChanged("POS");
                }
            }

            /// <summary>
            /// This limit is 5, wider than the 3 declared on B2BInv.ReverseCharge. Code copying
            /// values between the two classes should not rely on them having the same limit.
            /// </summary>
            [MaxLength(5)]
            public string ReverseCharge
            {
                get => this.reverseCharge;
                set
                {
                    if (string.Equals(this.reverseCharge, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.reverseCharge = value;
                    this.OnPropertyChanged("ReverseCharge");
                }
            }

            /// <summary>
            /// InvoiceType has no declared limit here either.
            /// </summary>
            public string InvoiceType
            {
                get => this.invoiceType;
                set
                {
                    if (string.Equals(this.invoiceType, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.invoiceType = value;
                    this.OnPropertyChanged("InvoiceType");
                }
            }


            public string CounterPartyFlag
            {
                get => this.counterPartyFlag;

                set
                {
                    if (string.Equals(this.counterPartyFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.counterPartyFlag = value;
                    this.OnPropertyChanged("CounterPartyFlag");
                }
            }

            public string OriginalPeriod
            {
                get => this.originalPeriod;

                set
                {
                    if (string.Equals(this.originalPeriod, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.originalPeriod = value;
                    this.OnPropertyChanged("OriginalPeriod");
                }
            }

            /// <summary>
            /// LineNo is nullable. Null and 0 are distinct, and moving between them raises a
            /// notice.
            /// </summary>
            public int? LineNo
            {
                get => this.lineNo;

                set
                {
                    if (this.lineNo == value)
                    {
                        return;
                    }
                    this.lineNo = value;
                    this.OnPropertyChanged("LineNo");
                }
            }

            /// <summary>
            /// TaxableValue starts null. As in B2BInv, no amount in this class is derived from it.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get => this.taxableValue;

                set
                {
                    if (Nullable.Equals(this.taxableValue, value))
                    {
                        return;
                    }
                    this.taxableValue = value;
                    this.OnPropertyChanged("TaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? Rate
            {
                get => this.rate;

                set
                {
                    if (Nullable.Equals(this.rate, value))
                    {
                        return;
                    }
                    this.rate = value;
                    this.OnPropertyChanged("Rate");
                }
            }

            /// <summary>
            /// The tax amounts in this class are independent stored figures with the same NaN and
            /// signed-zero comparison behaviour.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get => this.igstAmt;

                set
                {
                    if (Nullable.Equals(this.igstAmt, value))
                    {
                        return;
                    }
                    this.igstAmt = value;
                    this.OnPropertyChanged("IGSTAmt");
                }
            }

            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get => this.cgstAmt;

                set
                {
                    if (Nullable.Equals(this.cgstAmt, value))
                    {
                        return;
                    }
                    this.cgstAmt = value;
                    this.OnPropertyChanged("CGSTAmt");
                }
            }

            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get => this.sgstAmt;

                set
                {
                    if (Nullable.Equals(this.sgstAmt, value))
                    {
                        return;
                    }
                    this.sgstAmt = value;
                    this.OnPropertyChanged("SGSTAmt");
                }
            }

            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get => this.invCessAmt;

                set
                {
                    if (Nullable.Equals(this.invCessAmt, value))
                    {
                        return;
                    }
                    this.invCessAmt = value;
                    this.OnPropertyChanged("InvCessAmt");
                }
            }

            /// <summary>
            /// TotalAmount is not recalculated when any component amount changes, and no notice for
            /// it is raised by those setters.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get => this.totalAmount;

                set
                {
                    if (Nullable.Equals(this.totalAmount, value))
                    {
                        return;
                    }
                    this.totalAmount = value;
                    this.OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// ErrorMessage is stored verbatim. An empty string and null count as different values.
            /// </summary>
            public string ErrorMessage
            {
                get => this.errorMessage;

                set
                {
                    if (string.Equals(this.errorMessage, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            public string ErrorCode
            {
                get => this.errorCode;

                set
                {
                    if (string.Equals(this.errorCode, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// The handler list is excluded from serialization that honours the attribute, the same
            /// as on the other row classes.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Handlers run synchronously and in order. An exception from one surfaces in the
            /// setter that triggered it, after the new value is already stored.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// CreditDebit uses CdnId as its key rather than InvId and names its counterparty
        /// identifier CGSTIN rather than CTIN. It combines note fields with a reference to an
        /// invoice.
        /// </summary>
        [Table("FormGstr1ACDNR")]           //Credit Debit Note
        public class CreditDebit : INotifyPropertyChanged
        {
            /// <summary>
            /// Apart from the key and Gstr1AId ints, every field starts null. That includes LineNo,
            /// despite the DefaultValue(0) attribute on its property.
            /// </summary>
            private int cdnId;
            private int gstr1AId;
            private string cgstin;
            private string counterPartyFilingStatus;
            private string actionFlag;
            private string checkSum;
            private string uploadedBy;
            private string noteType;
            private string noteNum;
            private DateTime? noteDate;
            private string reason;
            private string invoiceNum;
            private DateTime? invoiceDate;
            private double? invoiceValue;
            private string preGSTRegime;
            private int? lineNo;
            private double? rate;
            private double? taxableValue;
            private double? igstAmt;
            private double? cgstAmt;
            private double? sgstAmt;
            private double? invCessAmt;
            private double? totalAmount;
            private string errorMessage;
            private string errorCode;
            /// <summary>
            /// These last two fields are declared after the error fields, but field order has no
            /// effect on behaviour; each has its own property and notice.
            /// </summary>
            private string counterPartyFlag;
            private string originalPeriod;

            /// <summary>
            /// CdnId is the row's own key. It starts at 0, and the guard makes assigning 0 to a
            /// fresh row silent.
            /// </summary>
            [Key]
            public int CdnId
            {
                get => this.cdnId;

                set
                {
                    if (this.cdnId == value)
                    {
                        return;
                    }

                    this.cdnId = value;
                    this.OnPropertyChanged("CdnId");
                }
            }

            /// <summary>
            /// Gstr1AId links this note to a header by value only; nothing checks that it matches
            /// the header whose collection holds the row.
            /// </summary>
            public int Gstr1AId
            {
                get => this.gstr1AId;

                set
                {
                    if (this.gstr1AId == value)
                    {
                        return;
                    }

                    this.gstr1AId = value;
                    this.OnPropertyChanged("Gstr1AId");
                }
            }

            /// <summary>
            /// CGSTIN carries the same 15-character attribute limit as CTIN in the invoice classes,
            /// and no format check.
            /// </summary>
            [MaxLength(15)]
            public string CGSTIN
            {
                get => this.cgstin;

                set
                {
                    if (string.Equals(this.cgstin, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.cgstin = value;
                    this.OnPropertyChanged("CGSTIN");
                }
            }

            /// <summary>
            /// This one-character status follows the same rule as in the invoice rows: limited only
            /// by attribute, compared ordinally.
            /// </summary>
            [MaxLength(1)]
            public string CounterPartyFilingStatus
            {
                get => this.counterPartyFilingStatus;

                set
                {
                    if (string.Equals(this.counterPartyFilingStatus, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.counterPartyFilingStatus = value;
                    this.OnPropertyChanged("CounterPartyFilingStatus");
                }
            }

            [MaxLength(1)]
            public string ActionFlag
            {
                get => this.actionFlag;

                set
                {
                    if (string.Equals(this.actionFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.actionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// CheckSum is stored as given. This class never computes or compares it against the
            /// row's contents.
            /// </summary>
            public string CheckSum
            {
                get => this.checkSum;

                set
                {
                    if (string.Equals(this.checkSum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.checkSum = value;
                    this.OnPropertyChanged("CheckSum");
                }
            }

            [MaxLength(1)]
            public string UploadedBy
            {
                get => this.uploadedBy;

                set
                {
                    if (string.Equals(this.uploadedBy, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.uploadedBy = value;
                    this.OnPropertyChanged("UploadedBy");
                }
            }

            /// <summary>
            /// NoteType allows up to six characters by attribute. The setter accepts any string and
            /// does not check it against a fixed set.
            /// </summary>
            [MaxLength(6)]
            public string NoteType
            {
                get => this.noteType;

                set
                {
                    if (string.Equals(this.noteType, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.noteType = value;
                    this.OnPropertyChanged("NoteType");
                }
            }

            /// <summary>
            /// NoteNum identifies the note itself, while InvoiceNum further down refers to an
            /// invoice. The two are stored independently with the same 50-character limit.
            /// </summary>
            [MaxLength(50)]
            public string NoteNum
            {
                get => this.noteNum;

                set
                {
                    if (string.Equals(this.noteNum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.noteNum = value;
                    this.OnPropertyChanged("NoteNum");
                }
            }

            /// <summary>
            /// NoteDate uses the tick-only DateTime? comparison, so a Kind-only change raises no
            /// notice.
            /// </summary>
            public DateTime? NoteDate
            {
                get => this.noteDate;

                set
                {
                    if (this.noteDate == value)
                    {
                        return;
                    }
                    this.noteDate = value;
                    this.OnPropertyChanged("NoteDate");
                }
            }

            /// <summary>
            /// Reason is limited to 30 characters by attribute. Longer text is stored unchanged by
            /// the setter.
            /// </summary>
            [MaxLength(30)]
            public string Reason
            {
                get => this.reason;

                set
                {
                    if (string.Equals(this.reason, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.reason = value;
                    this.OnPropertyChanged("Reason");
                }
            }

            /// <summary>
            /// InvoiceNum here refers to an invoice from the note, but nothing looks up or
            /// validates that invoice.
            /// </summary>
            [MaxLength(50)]
            public string InvoiceNum
            {
                get => this.invoiceNum;

                set
                {
                    if (string.Equals(this.invoiceNum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.invoiceNum = value;
                    this.OnPropertyChanged("InvoiceNum");
                }
            }

            /// <summary>
            /// InvoiceDate and NoteDate are independent. No ordering between them is enforced.
            /// </summary>
            public DateTime? InvoiceDate
            {
                get => this.invoiceDate;

                set
                {
                    if (this.invoiceDate == value)
                    {
                        return;
                    }
                    this.invoiceDate = value;
                    this.OnPropertyChanged("InvoiceDate");
                }
            }

            /// <summary>
            /// InvoiceValue starts null despite DefaultValue(0).
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get => this.invoiceValue;

                set
                {
                    if (Nullable.Equals(this.invoiceValue, value))
                    {
                        return;
                    }
                    this.invoiceValue = value;
                    this.OnPropertyChanged("InvoiceValue");
                }
            }

            /// <summary>
            /// PreGSTRegime is a free string with no length limit. Any value, including an empty
            /// one, is accepted.
            /// </summary>
            public string PreGSTRegime
            {
                get => this.preGSTRegime;

                set
                {
                    if (string.Equals(this.preGSTRegime, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.preGSTRegime = value;
                    this.OnPropertyChanged("PreGSTRegime");
                }
            }

            /// <summary>
            /// Here LineNo carries DefaultValue(0), unlike the invoice rows, but it still starts
            /// null. Assigning 0 to a new row raises a notice because null and 0 differ.
            /// </summary>
            [DefaultValue(0)]
            public int? LineNo
            {
                get => this.lineNo;

                set
                {
                    if (this.lineNo == value)
                    {
                        return;
                    }
                    this.lineNo = value;
                    this.OnPropertyChanged("LineNo");
                }
            }

            /// <summary>
            /// Rate is declared before TaxableValue in this class. That order does not change
            /// behaviour, and neither value feeds any computation here.
            /// </summary>
            [DefaultValue(0)]
            public double? Rate
            {
                get => this.rate;

                set
                {
                    if (Nullable.Equals(this.rate, value))
                    {
                        return;
                    }
                    this.rate = value;
                    this.OnPropertyChanged("Rate");
                }
            }

            [DefaultValue(0)]
            public double? TaxableValue
            {
                get => this.taxableValue;

                set
                {
                    if (Nullable.Equals(this.taxableValue, value))
                    {
                        return;
                    }
                    this.taxableValue = value;
                    this.OnPropertyChanged("TaxableValue");
                }
            }

            /// <summary>
            /// IGSTAmt, CGSTAmt, SGSTAmt and InvCessAmt are independent stored figures compared
            /// with Nullable.Equals, so NaN and signed-zero assignments are silent.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get => this.igstAmt;

                set
                {
                    if (Nullable.Equals(this.igstAmt, value))
                    {
                        return;
                    }
                    this.igstAmt = value;
                    this.OnPropertyChanged("IGSTAmt");
                }
            }

            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get => this.cgstAmt;

                set
                {
                    if (Nullable.Equals(this.cgstAmt, value))
                    {
                        return;
                    }
                    this.cgstAmt = value;
                    this.OnPropertyChanged("CGSTAmt");
                }
            }

            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get => this.sgstAmt;

                set
                {
                    if (Nullable.Equals(this.sgstAmt, value))
                    {
                        return;
                    }
                    this.sgstAmt = value;
                    this.OnPropertyChanged("SGSTAmt");
                }
            }

            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get => this.invCessAmt;

                set
                {
                    if (Nullable.Equals(this.invCessAmt, value))
                    {
                        return;
                    }
                    this.invCessAmt = value;
                    this.OnPropertyChanged("InvCessAmt");
                }
            }

            /// <summary>
            /// TotalAmount is not derived from the component amounts. Callers must set it
            /// themselves to keep it consistent.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get => this.totalAmount;

                set
                {
                    if (Nullable.Equals(this.totalAmount, value))
                    {
                        return;
                    }
                    this.totalAmount = value;
                    this.OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode are only ever set by callers. Ordinal comparison means a
            /// case-only change raises a notice.
            /// </summary>
            public string ErrorMessage
            {
                get => this.errorMessage;

                set
                {
                    if (string.Equals(this.errorMessage, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            public string ErrorCode
            {
                get => this.errorCode;

                set
                {
                    if (string.Equals(this.errorCode, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// CounterPartyFlag has no length limit here, unlike the one-character
            /// CounterPartyFilingStatus above.
            /// </summary>
            public string CounterPartyFlag
            {
                get => this.counterPartyFlag;

                set
                {
                    if (string.Equals(this.counterPartyFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.counterPartyFlag = value;
                    this.OnPropertyChanged("CounterPartyFlag");
                }
            }

            /// <summary>
            /// OriginalPeriod has no length limit and no link to the header's FilingPeriod.
            /// </summary>
            public string OriginalPeriod
            {
                get => this.originalPeriod;

                set
                {
                    if (string.Equals(this.originalPeriod, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.originalPeriod = value;
                    this.OnPropertyChanged("OriginalPeriod");
                }
            }

            /// <summary>
            /// Subscribers are kept out of serialization that honours the attribute, so they must
            /// be reattached after deserializing.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Each setter calls this after storing its value. Overriding it in a subclass
            /// intercepts every notice this row raises.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// CredirDebit_A swaps the invoice reference of CreditDebit for an original note number and
        /// date, keeps InvoiceValue, and uses CdnaId as its key. The class name is used as it
        /// stands.
        /// </summary>
        [Table("FormGstr1ACDNRA")]                  //credit debit note amendment
        public class CredirDebit_A : INotifyPropertyChanged
        {
            /// <summary>
            /// As in CreditDebit, every field except the two ints starts null.
            /// </summary>
            private int cdnaId;
            private int gstr1AId;
            private string cgstin;
            private string counterPartyFilingStatus;
            private string actionFlag;
            private string checkSum;
            private string uploadedBy;
            private string noteType;
            private string reason;
            /// <summary>
            /// originalNoteNum and originalNoteDate sit beside noteNum and noteDate. Nothing keeps
            /// the original and the current values in step.
            /// </summary>
            private string originalNoteNum;
            private DateTime? originalNoteDate;
            private string noteNum;
            private DateTime? noteDate;
            private double? invoiceValue;
            private string preGSTRegime;
            private int? lineNo;
            private double? rate;
            private double? taxableValue;
            private double? igstAmt;
            private double? cgstAmt;
            private double? sgstAmt;
            private double? invCessAmt;
            private double? totalAmount;
            private string errorMessage;
            private string errorCode;
            private string counterPartyFlag;
            private string originalPeriod;

            /// <summary>
            /// CdnaId is this row's own key. No code relates it to CdnId on a CreditDebit row.
            /// </summary>
            [Key]
            public int CdnaId
            {
                get => this.cdnaId;

                set
                {
                    if (this.cdnaId == value)
                    {
                        return;
                    }

                    this.cdnaId = value;
                    this.OnPropertyChanged("CdnaId");
                }
            }

            /// <summary>
            /// Gstr1AId holds the owning header's key by value only and defaults to 0.
            /// </summary>
            public int Gstr1AId
            {
                get => this.gstr1AId;

                set
                {
                    if (this.gstr1AId == value)
                    {
                        return;
                    }

                    this.gstr1AId = value;
                    this.OnPropertyChanged("Gstr1AId");
                }
            }

            /// <summary>
            /// CGSTIN has the same 15-character declarative limit as in CreditDebit.
            /// </summary>
            [MaxLength(15)]
            public string CGSTIN
            {
                get => this.cgstin;

                set
                {
                    if (string.Equals(this.cgstin, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.cgstin = value;
                    this.OnPropertyChanged("CGSTIN");
                }
            }

            [MaxLength(1)]
            public string CounterPartyFilingStatus
            {
                get => this.counterPartyFilingStatus;

                set
                {
                    if (string.Equals(this.counterPartyFilingStatus, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.counterPartyFilingStatus = value;
                    this.OnPropertyChanged("CounterPartyFilingStatus");
                }
            }

            [MaxLength(1)]
            public string ActionFlag
            {
                get => this.actionFlag;

                set
                {
                    if (string.Equals(this.actionFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    this.actionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }

            public string CheckSum
            {
                get => this.checkSum;

                set
                {
                    if (string.Equals(this.checkSum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.checkSum = value;
                    this.OnPropertyChanged("CheckSum");
                }
            }

            [MaxLength(1)]
            public string UploadedBy
            {
                get => this.uploadedBy;

                set
                {
                    if (string.Equals(this.uploadedBy, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.uploadedBy = value;
                    this.OnPropertyChanged("UploadedBy");
                }
            }

            /// <summary>
            /// NoteType keeps its six-character attribute limit. The setter accepts any value and
            /// checks nothing.
            /// </summary>
            [MaxLength(6)]
            public string NoteType
            {
                get => this.noteType;

                set
                {
                    if (string.Equals(this.noteType, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.noteType = value;
                    this.OnPropertyChanged("NoteType");
                }
            }

            /// <summary>
            /// In this class Reason is declared before the note numbers. Its 30-character limit is
            /// declared by attribute only.
            /// </summary>
            [MaxLength(30)]
            public string Reason
            {
                get => this.reason;

                set
                {
                    if (string.Equals(this.reason, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.reason = value;
                    this.OnPropertyChanged("Reason");
                }
            }

            /// <summary>
            /// OriginalNoteNum and NoteNum share a 50-character limit but are set and notified
            /// separately; setting one leaves the other untouched.
            /// </summary>
            [MaxLength(50)]
            public string OriginalNoteNum
            {
                get => this.originalNoteNum;

                set
                {
                    if (string.Equals(this.originalNoteNum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.originalNoteNum = value;
                    this.OnPropertyChanged("OriginalNoteNum");
                }
            }

            /// <summary>
            /// OriginalNoteDate is compared by ticks only. Moving between null and a date raises a
            /// notice in either direction.
            /// </summary>
            public DateTime? OriginalNoteDate
            {
                get => this.originalNoteDate;

                set
                {
                    if (this.originalNoteDate == value)
                    {
                        return;
                    }
                    this.originalNoteDate = value;
                    this.OnPropertyChanged("OriginalNoteDate");
                }
            }

            [MaxLength(50)]
            public string NoteNum
            {
                get => this.noteNum;

                set
                {
                    if (string.Equals(this.noteNum, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.noteNum = value;
                    this.OnPropertyChanged("NoteNum");
                }
            }

            /// <summary>
            /// NoteDate holds the current note's date and is independent of OriginalNoteDate. No
            /// ordering between them is checked.
            /// </summary>
            public DateTime? NoteDate
            {
                get => this.noteDate;

                set
                {
                    if (this.noteDate == value)
                    {
                        return;
                    }
                    this.noteDate = value;
                    this.OnPropertyChanged("NoteDate");
                }
            }

            /// <summary>
            /// InvoiceValue remains in this class even though it has no invoice number or date. It
            /// starts null despite DefaultValue(0).
            /// </summary>
            [DefaultValue(0)]
            public double? InvoiceValue
            {
                get => this.invoiceValue;

                set
                {
                    if (Nullable.Equals(this.invoiceValue, value))
                    {
                        return;
                    }
                    this.invoiceValue = value;
                    this.OnPropertyChanged("InvoiceValue");
                }
            }

            /// <summary>
            /// PreGSTRegime is a free-form string with no declared limit.
            /// </summary>
            public string PreGSTRegime
            {
                get => this.preGSTRegime;

                set
                {
                    if (string.Equals(this.preGSTRegime, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.preGSTRegime = value;
                    this.OnPropertyChanged("PreGSTRegime");
                }
            }

            /// <summary>
            /// LineNo starts null despite DefaultValue(0). Setting 0 on a new row therefore raises
            /// a notice.
            /// </summary>
            [DefaultValue(0)]
            public int? LineNo
            {
                get => this.lineNo;

                set
                {
                    if (this.lineNo == value)
                    {
                        return;
                    }
                    this.lineNo = value;
                    this.OnPropertyChanged("LineNo");
                }
            }

            [DefaultValue(0)]
            public double? Rate
            {
                get => this.rate;

                set
                {
                    if (Nullable.Equals(this.rate, value))
                    {
                        return;
                    }
                    this.rate = value;
                    this.OnPropertyChanged("Rate");
                }
            }

            /// <summary>
            /// TaxableValue is stored as given and does not drive any of the amounts that follow.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue
            {
                get => this.taxableValue;

                set
                {
                    if (Nullable.Equals(this.taxableValue, value))
                    {
                        return;
                    }

                    this.taxableValue = value;
                    this.OnPropertyChanged("TaxableValue");
                }
            }

            /// <summary>
            /// The four tax amounts are caller-supplied. The NaN and signed-zero comparison rules
            /// apply to each.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get => this.igstAmt;

                set
                {
                    if (Nullable.Equals(this.igstAmt, value))
                    {
                        return;
                    }
                    this.igstAmt = value;
                    this.OnPropertyChanged("IGSTAmt");
                }
            }

            [DefaultValue(0)]
            public double? CGSTAmt
            {
                get => this.cgstAmt;

                set
                {
                    if (Nullable.Equals(this.cgstAmt, value))
                    {
                        return;
                    }
                    this.cgstAmt = value;
                    this.OnPropertyChanged("CGSTAmt");
                }
            }

            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get => this.sgstAmt;

                set
                {
                    if (Nullable.Equals(this.sgstAmt, value))
                    {
                        return;
                    }
                    this.sgstAmt = value;
                    this.OnPropertyChanged("SGSTAmt");
                }
            }

            [DefaultValue(0)]
            public double? InvCessAmt
            {
                get => this.invCessAmt;

                set
                {
                    if (Nullable.Equals(this.invCessAmt, value))
                    {
                        return;
                    }
                    this.invCessAmt = value;
                    this.OnPropertyChanged("InvCessAmt");
                }
            }

            /// <summary>
            /// TotalAmount is not computed from the other amounts here, so callers must keep it
            /// consistent themselves.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalAmount
            {
                get => this.totalAmount;

                set
                {
                    if (Nullable.Equals(this.totalAmount, value))
                    {
                        return;
                    }
                    this.totalAmount = value;
                    this.OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// ErrorMessage is stored verbatim. Null and an empty string are different values and
            /// switching between them notifies.
            /// </summary>
            public string ErrorMessage
            {
                get => this.errorMessage;

                set
                {
                    if (string.Equals(this.errorMessage, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            public string ErrorCode
            {
                get => this.errorCode;

                set
                {
                    if (string.Equals(this.errorCode, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// CounterPartyFlag and OriginalPeriod follow the same unrestricted-string pattern as
            /// in CreditDebit.
            /// </summary>
            public string CounterPartyFlag
            {
                get => this.counterPartyFlag;

                set
                {
                    if (string.Equals(this.counterPartyFlag, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.counterPartyFlag = value;
                    this.OnPropertyChanged("CounterPartyFlag");
                }
            }

            public string OriginalPeriod
            {
                get => this.originalPeriod;

                set
                {
                    if (string.Equals(this.originalPeriod, value, StringComparison.Ordinal))
                    {
                        return;
                    }
                    this.originalPeriod = value;
                    this.OnPropertyChanged("OriginalPeriod");
                }
            }

            /// <summary>
            /// This is the last of the five independent PropertyChanged events in the header type.
            /// Each object raises only its own.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Like the other four copies, this raises synchronously. A throwing handler stops
            /// later handlers and propagates to the setter's caller, with the new value already
            /// stored.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
