using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace EvviTo.Core
{
    /// <summary>
    /// Represent GSTR-7 form details.
    /// </summary>
    [Table("FormGSTR7")]
    public class GSTR7 : INotifyPropertyChanged
    {
        /// <summary>
        /// Every setter in these classes returns early when the value is unchanged. No event is
        /// raised for a no-op assignment, so two-way bindings do not loop back and forth.
        /// </summary>
        int gstr7Id;
        /// <summary>
        /// Gets or sets Id of GSTR-7 Form.
        /// </summary>
        [Key]
        public int Gstr7Id
        {
            get
            {
                return gstr7Id;
            }
            set
            {
                if (gstr7Id == value)
                    return;
                gstr7Id = value;
                OnPropertyChanged("Gstr7Id");
            }
        }

        int clientId;
        /// <summary>
        /// Gets or sets Id of the client.
        /// </summary>                        
        public int ClientId
        {
            get
            {
                return clientId;
            }
            set
            {
                if (clientId == value)
                    return;
                clientId = value;
                OnPropertyChanged("ClientId");
            }
        }

        string gstin;
        /// <summary>
        /// Gets or sets GSTIN no.
        /// </summary>
        public string GSTIN
        {
            get
            {
                return gstin;
            }
            set
            {
                // The comparison is ordinal, so a change of letter case alone counts as a new
                // value and raises a change.
                if (string.Equals(gstin, value, StringComparison.Ordinal))
                    return;
                gstin = value;
                OnPropertyChanged("GSTIN");
            }
        }

        /// <summary>
        /// The period is a string, not a date. Ordinal comparison means "7" and "07" count as
        /// different periods.
        /// </summary>
        string filingPeriod;
        /// <summary>
        /// Gets or sets Return filing period.
        /// </summary>
        public string FilingPeriod
        {
            get
            {
                return filingPeriod;
            }
            set
            {
                if (string.Equals(filingPeriod, value, StringComparison.Ordinal))
                    return;

                filingPeriod = value;
                OnPropertyChanged("FilingPeriod");
            }
        }

        /// <summary>
        /// This is held as free text and compared ordinally. No set of allowed values is enforced
        /// here.
        /// </summary>
        string viewMode;
        /// <summary>
        /// Gets or sets format details for the month of which the return to be generated.        
        /// </summary>
        public string ViewMode
        {
            get
            {
                return viewMode;
            }
            set
            {
                if (string.Equals(viewMode, value, StringComparison.Ordinal))
                    return;

                viewMode = value;
                OnPropertyChanged("ViewMode");
            }
        }

        /// <summary>
        /// The collection is virtual so Entity Framework can lazy-load it through a proxy. It stays
        /// null until it is loaded or assigned, so callers must check before adding rows.
        /// </summary>
        ObservableCollection<TDS> tds;
        /// <summary>
        /// Gets or sets collection of TDS Details.
        /// </summary>                        
        [ForeignKey("Gstr7Id")]
        public virtual ObservableCollection<TDS> Tds
        {
            get
            {
                return tds;
            }
            set
            {
                // Equals on the collection compares references. Assigning a new collection with
                // the same rows still raises a change. Adding or removing rows raises nothing
                // here; the collection's own change events report that.
                if (Equals(tds, value))
                    return;

                tds = value;
                OnPropertyChanged("Tds");
            }
        }

        /// <summary>
        /// There is no ForeignKey attribute here. The link to the child's Gstr7Id relies on that
        /// name matching this class's key name, so renaming either property breaks the
        /// relationship.
        /// </summary>
        ObservableCollection<TDSA> tdsa;
        /// <summary>
        /// Gets or sets collection of TDS against assessment.
        /// </summary>                        
        public virtual ObservableCollection<TDSA> Tdsa
        {
            get
            {
                return tdsa;
            }
            set
            {
                if (Equals(tdsa, value))
                    return;

                tdsa = value;
                OnPropertyChanged("Tdsa");
            }
        }

        /// <summary>
        /// Like Tdsa, this is linked by the naming convention on Gstr7Id, not by an attribute.
        /// </summary>
        ObservableCollection<ITCCashBalanceDetails> itcCashBalDetails;
        /// <summary>
        /// Gets or sets collection of ITC Cash Balance Details.
        /// </summary>                        
        public virtual ObservableCollection<ITCCashBalanceDetails> ItcCashBalDetails
        {
            get
            {
                return itcCashBalDetails;
            }
            set
            {
                if (Equals(itcCashBalDetails, value))
                    return;

                itcCashBalDetails = value;
                OnPropertyChanged("ItcCashBalDetails");
            }
        }       

        /// <summary>
        /// Subscribers are left out of serialized data, so a deserialized instance starts with no
        /// listeners and bound screens must subscribe again.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised property changed event.
        /// </summary>
        /// <param name="propertyName"></param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The event is raised only when something has subscribed. The name passed must match
            // the property name exactly, or bound screens will not refresh. Renaming a property
            // means renaming its string too.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// Represent TDS record in GSTR-7 form.
        /// </summary>
        [Table("FormGSTR7TDS")]
        public class TDS : INotifyPropertyChanged
        {
            /// <summary>
            /// One deduction row of the return, stored in its own table. It points back to its
            /// return through Gstr7Id. Each mapped value has a matching ValidationFlag that is not
            /// stored.
            /// </summary>
            int invId;
            /// <summary>
            /// Gets or sets Id of the record.
            /// </summary>
            [Key]
            public int InvId
            {
                get
                {
                    return invId;
                }
                set
                {
                    if (invId == value)
                        return;
                    invId = value;
                    OnPropertyChanged("InvId");
                }
            }

            /// <summary>
            /// An int is never null, so Required always passes, even for 0. A row left at 0 has no
            /// real parent and cannot be saved against one.
            /// </summary>
            int gstr7Id;
            /// <summary>
            /// Gets or sets Id of GSTR-7 record.
            /// </summary>
            [Required]
            public int Gstr7Id
            {
                get
                {
                    return gstr7Id;
                }
                set
                {
                    if (gstr7Id == value)
                        return;
                    gstr7Id = value;
                    OnPropertyChanged("Gstr7Id");
                }
            }

            string uploadFlag;
            /// <summary>
            /// Gets or sets upload flag of the record.
            /// </summary>
            public string ctlUploadFlag
            {
                get
                {
                    return uploadFlag;
                }
                set
                {
                    if (string.Equals(uploadFlag, value, StringComparison.Ordinal))
                        return;

                    uploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            string gstin;
            /// <summary>
            /// Gets or sets GSTIN no.
            /// </summary>
            public string GSTIN
            {
                get
                {
                    return gstin;
                }
                set
                {
                    if (string.Equals(gstin, value, StringComparison.Ordinal))
                        return;
                    gstin = value;
                    OnPropertyChanged("GSTIN");
                }
            }

            /// <summary>
            /// This is not stored. After a reload it is empty until filled in again.
            /// </summary>
            string gstinTradeName;
            /// <summary>
            /// Gets or sets Trade name, if available it is non editable field.
            /// </summary>
            [NotMapped]
            public string GSTINTradeName
            {
                get
                {
                    return gstinTradeName;
                }
                set
                {
                    if (string.Equals(gstinTradeName, value, StringComparison.Ordinal))
                        return;

                    gstinTradeName = value;
                    OnPropertyChanged("GSTINTradeName");
                }
            }

            /// <summary>
            /// Validation flags are not mapped, so they never reach the database. They reset to 0
            /// whenever a row is loaded and must be recomputed before they mean anything.
            /// </summary>
            int gstinValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the GSTIN is valid or invalid.
            /// </summary>
            [NotMapped]
            public int GSTINValidationFlag
            {
                get
                {
                    return gstinValidationFlag;
                }
                set
                {
                    if (gstinValidationFlag == value)
                        return;

                    gstinValidationFlag = value;
                    OnPropertyChanged("GSTINValidationFlag");
                }
            }

            string actionFlag;
            /// <summary>
            /// Gets or sets action Flag applicable and relevant for offline utility only.
            /// </summary>
            public string ActionFlag
            {
                get
                {
                    return actionFlag;
                }
                set
                {
                    if (string.Equals(actionFlag, value, StringComparison.Ordinal))
                        return;

                    actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            string checkSum;
            /// <summary>
            /// Gets or sets checksum of the record.
            /// </summary>
            public string CheckSum
            {
                get
                {
                    return checkSum;
                }
                set
                {
                    if (string.Equals(checkSum, value, StringComparison.Ordinal))
                        return;

                    checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// DefaultValue is only metadata. The field still starts as null, and null means "not
            /// entered", which is distinct from 0.
            /// </summary>
            double? amountDeducted;
            /// <summary>
            /// Gets or sets Total amount deducted.
            /// </summary>
            [DefaultValue(0)]
            public double? AmountDeducted
            {
                get
                {
                    return amountDeducted;
                }
                set
                {
                    // Equals on double? treats two nulls as equal and, unlike ==, treats NaN as
                    // equal to NaN. Repeated NaN assignments raise no change. Values that differ
                    // by rounding, such as 0.1 + 0.2 against 0.3, do count as different and raise
                    // a change.
                    if (Equals(amountDeducted, value))
                        return;

                    amountDeducted = value;
                    OnPropertyChanged("AmountDeducted");
                }
            }

            int amountDeductedValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Amount Deducted is valid or invalid.
            /// </summary>
            [NotMapped]
            public int AmountDeductedValidationFlag
            {
                get
                {
                    return amountDeductedValidationFlag;
                }
                set
                {
                    if (amountDeductedValidationFlag == value)
                        return;

                    amountDeductedValidationFlag = value;
                    OnPropertyChanged("AmountDeductedValidationFlag");
                }
            }

            double? igstAmt;
            /// <summary>
            /// Gets or sets amount of Integrated tax deducted.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get
                {
                    return igstAmt;
                }
                set
                {
                    if (Equals(igstAmt, value))
                        return;

                    igstAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            int igstAmtValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the IGST Amt is valid or invalid.
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get
                {
                    return igstAmtValidationFlag;
                }
                set
                {
                    if (igstAmtValidationFlag == value)
                        return;

                    igstAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// Unlike the other tax amounts, this has no DefaultValue attribute. It still starts as
            /// null like the rest.
            /// </summary>
            double? cgstAmt;
            /// <summary>
            /// Gets or sets amount of Central tax deducted.
            /// </summary>
            public double? CGSTAmt
            {
                get
                {
                    return cgstAmt;
                }
                set
                {
                    if (Equals(cgstAmt, value))
                        return;

                    cgstAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            int cgstAmtValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the CGST Amt is valid or invalid.
            /// </summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get
                {
                    return cgstAmtValidationFlag;
                }
                set
                {
                    if (cgstAmtValidationFlag == value)
                        return;

                    cgstAmtValidationFlag = value;
                    OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            double? sgstAmt;
            /// <summary>
            /// Gets or sets amount of State/UT tax deducted.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get
                {
                    return sgstAmt;
                }
                set
                {
                    if (Equals(sgstAmt, value))
                        return;

                    sgstAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }

            int sgstAmtValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the SGST Amt is valid or invalid.
            /// </summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get
                {
                    return sgstAmtValidationFlag;
                }
                set
                {
                    if (sgstAmtValidationFlag == value)
                        return;

                    sgstAmtValidationFlag = value;
                    OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            string errorMessage;
            /// <summary>
            /// Gets or sets error message of the operation performed on this record.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return errorMessage;
                }
                set
                {
                    if (string.Equals(errorMessage, value, StringComparison.Ordinal))
                        return;

                    errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            string errorCode;
            /// <summary>
            /// Gets or sets error code of the operation performed on this record.
            /// </summary>
            public string ErrorCode
            {
                get
                {
                    return errorCode;
                }
                set
                {
                    if (string.Equals(errorCode, value, StringComparison.Ordinal))
                        return;

                    errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            string invoiceNum;
            /// <summary>
            /// Gets or sets Invoice No of supply made.
            /// </summary>
            public string InvoiceNum
            {
                get
                {
                    return invoiceNum;
                }
                set
                {
                    if (string.Equals(invoiceNum, value, StringComparison.Ordinal))
                        return;

                    invoiceNum = value;
                    OnPropertyChanged("InvoiceNum");
                }
            }

            int invoiceNumValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Invoice No is valid or invalid.
            /// </summary>
            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get
                {
                    return invoiceNumValidationFlag;
                }
                set
                {
                    if (invoiceNumValidationFlag == value)
                        return;

                    invoiceNumValidationFlag = value;
                    OnPropertyChanged("InvoiceNumValidationFlag");
                }
            }

            /// <summary>
            /// The display format affects only how the date is shown, not how it is stored or
            /// compared.
            /// </summary>
            DateTime? invoiceDate;
            /// <summary>
            /// Gets or sets date of Invoice of supply made.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? InvoiceDate
            {
                get
                {
                    return invoiceDate;
                }
                set
                {
                    // DateTime equality compares ticks only and ignores Kind. The same instant
                    // assigned as Local and then as Utc raises no change.
                    if (Equals(invoiceDate, value))
                        return;

                    invoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            int invoiceDateValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Invoice Date is valid or invalid.
            /// </summary>
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get
                {
                    return invoiceDateValidationFlag;
                }
                set
                {
                    if (invoiceDateValidationFlag == value)
                        return;

                    invoiceDateValidationFlag = value;
                    OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }

            /// <summary>
            /// Amounts are stored as double, so sums of rupee values can carry binary rounding.
            /// Round before comparing totals.
            /// </summary>
            double? invoiceValue;
            /// <summary>
            /// Gets or sets Invoice Value of supply made.
            /// </summary>
            public double? InvoiceValue
            {
                get
                {
                    return invoiceValue;
                }
                set
                {
                    if (Equals(invoiceValue, value))
                        return;

                    invoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }

            int invoiceValueValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Invoice Value is valid or invalid.
            /// </summary>
            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get
                {
                    return invoiceValueValidationFlag;
                }
                set
                {
                    if (invoiceValueValidationFlag == value)
                        return;

                    invoiceValueValidationFlag = value;
                    OnPropertyChanged("InvoiceValueValidationFlag");
                }
            }
            /// <summary>
            /// Subscribers are kept out of serialization, so listeners must be attached again after
            /// a row is deserialized.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raised property changed event.
            /// </summary>
            /// <param name="propertyName"></param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The event is raised only when something has subscribed. The string must match
                // the property name, or the bound cell will not refresh.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// Represent TDS record against assessment in GSTR-7 form.
        /// </summary>
        [Table("FormGSTR7TDSA")]
        public class TDSA : INotifyPropertyChanged
        {
            /// <summary>
            /// One amended deduction row. It keeps both the amended values and the original
            /// invoice, GSTIN, month and amount side by side, each with its own validation flag
            /// that is not stored.
            /// </summary>
            int invId;
            /// <summary>
            /// Gets or sets Id of the record.
            /// </summary>
            [Key]
            public int InvId
            {
                get
                {
                    return invId;
                }
                set
                {
                    if (invId == value)
                        return;
                    invId = value;
                    OnPropertyChanged("InvId");
                }
            }

            /// <summary>
            /// As with TDS rows, Required on an int always passes. 0 links the row to no return.
            /// </summary>
            int gstr7Id;
            /// <summary>
            /// Gets or sets Id of GSTR-7 record.
            /// </summary>
            [Required]
            public int Gstr7Id
            {
                get
                {
                    return gstr7Id;
                }
                set
                {
                    if (gstr7Id == value)
                        return;
                    gstr7Id = value;
                    OnPropertyChanged("Gstr7Id");
                }
            }

            string uploadFlag;
            /// <summary>
            /// Gets or sets upload flag of the record.
            /// </summary>
            public string ctlUploadFlag
            {
                get
                {
                    return uploadFlag;
                }
                set
                {
                    if (string.Equals(uploadFlag, value, StringComparison.Ordinal))
                        return;

                    uploadFlag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }

            string gstin;
            /// <summary>
            /// Gets or sets GSTIN no.
            /// </summary>
            public string GSTIN
            {
                get
                {
                    return gstin;
                }
                set
                {
                    if (string.Equals(gstin, value, StringComparison.Ordinal))
                        return;
                    gstin = value;
                    OnPropertyChanged("GSTIN");
                }
            }

            string gstinTradeName;
            /// <summary>
            /// Gets or sets Trade name, if available it is non editable field.
            /// </summary>
            [NotMapped]
            public string GSTINTradeName
            {
                get
                {
                    return gstinTradeName;
                }
                set
                {
                    if (string.Equals(gstinTradeName, value, StringComparison.Ordinal))
                        return;

                    gstinTradeName = value;
                    OnPropertyChanged("GSTINTradeName");
                }
            }

            int gstinValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the GSTIN is valid or invalid.
            /// </summary>
            [NotMapped]
            public int GSTINValidationFlag
            {
                get
                {
                    return gstinValidationFlag;
                }
                set
                {
                    if (gstinValidationFlag == value)
                        return;

                    gstinValidationFlag = value;
                    OnPropertyChanged("GSTINValidationFlag");
                }
            }

            string originalGSTIN;
            /// <summary>
            /// Gets or sets ‘Original GSTIN’ of the person who has deducted the tax originally.
            /// </summary>
            public string OriginalGSTIN
            {
                get
                {
                    return originalGSTIN;
                }
                set
                {
                    if (string.Equals(originalGSTIN, value, StringComparison.Ordinal))
                        return;
                    originalGSTIN = value;
                    OnPropertyChanged("OriginalGSTIN");
                }
            }

            string originalGSTINTradeName;
            /// <summary>
            /// Gets or sets Trade name of ‘Original GSTIN’.
            /// </summary>
            [NotMapped]
            public string OriginalGSTINTradeName
            {
                get
                {
                    return originalGSTINTradeName;
                }
                set
                {
                    if (string.Equals(originalGSTINTradeName, value, StringComparison.Ordinal))
                        return;

                    originalGSTINTradeName = value;
                    OnPropertyChanged("OriginalGSTINTradeName");
                }
            }

            int originalGSTINValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Original GSTIN is valid or invalid.
            /// </summary>
            [NotMapped]
            public int OriginalGSTINValidationFlag
            {
                get
                {
                    return originalGSTINValidationFlag;
                }
                set
                {
                    if (originalGSTINValidationFlag == value)
                        return;

                    originalGSTINValidationFlag = value;
                    OnPropertyChanged("OriginalGSTINValidationFlag");
                }
            }

            string actionFlag;
            /// <summary>
            /// Gets or sets action Flag applicable and relevant for offline utility only.
            /// </summary>
            public string ActionFlag
            {
                get
                {
                    return actionFlag;
                }
                set
                {
                    if (string.Equals(actionFlag, value, StringComparison.Ordinal))
                        return;

                    actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }

            string checkSum;
            /// <summary>
            /// Gets or sets checksum of the record.
            /// </summary>
            public string CheckSum
            {
                get
                {
                    return checkSum;
                }
                set
                {
                    if (string.Equals(checkSum, value, StringComparison.Ordinal))
                        return;

                    checkSum = value;
                    OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// This holds the amount after amendment, and OriginalAmountDeducted holds the amount
            /// before it. Both start as null despite DefaultValue.
            /// </summary>
            double? amountDeducted;
            /// <summary>
            /// Gets or sets Amount Deducted (final amount after accounting for any amendment made by tax department).
            /// </summary>
            [DefaultValue(0)]
            public double? AmountDeducted
            {
                get
                {
                    return amountDeducted;
                }
                set
                {
                    if (Equals(amountDeducted, value))
                        return;

                    amountDeducted = value;
                    OnPropertyChanged("AmountDeducted");
                }
            }

            int amountDeductedValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Amount Deducted is valid or invalid.
            /// </summary>
            [NotMapped]
            public int AmountDeductedValidationFlag
            {
                get
                {
                    return amountDeductedValidationFlag;
                }
                set
                {
                    if (amountDeductedValidationFlag == value)
                        return;

                    amountDeductedValidationFlag = value;
                    OnPropertyChanged("AmountDeductedValidationFlag");
                }
            }

            double? originalAmountDeducted;
            /// <summary>
            /// Gets or sets Amount Deducted (Before accounting for any amendment made by tax Department).
            /// </summary>
            [DefaultValue(0)]
            public double? OriginalAmountDeducted
            {
                get
                {
                    return originalAmountDeducted;
                }
                set
                {
                    if (Equals(originalAmountDeducted, value))
                        return;

                    originalAmountDeducted = value;
                    OnPropertyChanged("OriginalAmountDeducted");
                }
            }

            int originalAmountDeductedValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Original Amount Deducted is valid or invalid.
            /// </summary>
            [NotMapped]
            public int OriginalAmountDeductedValidationFlag
            {
                get
                {
                    return originalAmountDeductedValidationFlag;
                }
                set
                {
                    if (originalAmountDeductedValidationFlag == value)
                        return;

                    originalAmountDeductedValidationFlag = value;
                    OnPropertyChanged("OriginalAmountDeductedValidationFlag");
                }
            }

            /// <summary>
            /// The month is free text compared ordinally. No format is checked here.
            /// </summary>
            string originalmonth;
            /// <summary>
            /// Gets or sets ‘Original Month’ of the deduction.
            /// </summary>
            public string Originalmonth
            {
                get
                {
                    return originalmonth;
                }
                set
                {
                    if (string.Equals(originalmonth, value, StringComparison.Ordinal))
                        return;

                    originalmonth = value;
                    OnPropertyChanged("Originalmonth");
                }
            }

            int originalmonthValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Original Month is valid or invalid.
            /// </summary>
            [NotMapped]
            public int OriginalmonthValidationFlag
            {
                get
                {
                    return originalmonthValidationFlag;
                }
                set
                {
                    if (originalmonthValidationFlag == value)
                        return;

                    originalmonthValidationFlag = value;
                    OnPropertyChanged("OriginalmonthValidationFlag");
                }
            }

            double? igstAmt;
            /// <summary>
            /// Gets or sets Integrated Tax deducted.
            /// </summary>
            [DefaultValue(0)]
            public double? IGSTAmt
            {
                get
                {
                    return igstAmt;
                }
                set
                {
                    if (Equals(igstAmt, value))
                        return;

                    igstAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }

            int igstAmtValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the IGST Amt is valid or invalid.
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get
                {
                    return igstAmtValidationFlag;
                }
                set
                {
                    if (igstAmtValidationFlag == value)
                        return;

                    igstAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            double? cgstAmt;
            /// <summary>
            /// Gets or sets Central Tax deducted.
            /// </summary>
            public double? CGSTAmt
            {
                get
                {
                    return cgstAmt;
                }
                set
                {
                    if (Equals(cgstAmt, value))
                        return;

                    cgstAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }

            int cgstAmtValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the CGST Amt is valid or invalid.
            /// </summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get
                {
                    return cgstAmtValidationFlag;
                }
                set
                {
                    if (cgstAmtValidationFlag == value)
                        return;

                    cgstAmtValidationFlag = value;
                    OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            double? sgstAmt;
            /// <summary>
            /// Gets or sets State/UT Tax deducted.
            /// </summary>
            [DefaultValue(0)]
            public double? SGSTAmt
            {
                get
                {
                    return sgstAmt;
                }
                set
                {
                    if (Equals(sgstAmt, value))
                        return;

                    sgstAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }

            int sgstAmtValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the SGST Amt is valid or invalid.
            /// </summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get
                {
                    return sgstAmtValidationFlag;
                }
                set
                {
                    if (sgstAmtValidationFlag == value)
                        return;

                    sgstAmtValidationFlag = value;
                    OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            /// <summary>
            /// The names SourceAmedment and Originalmonth are mapped to columns as spelled, so
            /// correcting the spelling changes the column mapping.
            /// </summary>
            string sourceAmedment;
            /// <summary>
            /// Gets or sets source of Amendement.
            /// </summary>
            public string SourceAmedment
            {
                get
                {
                    return sourceAmedment;
                }
                set
                {
                    if (string.Equals(sourceAmedment, value, StringComparison.Ordinal))
                        return;

                    sourceAmedment = value;
                    OnPropertyChanged("SourceAmedment");
                }
            }

            int sourceAmedmentValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Source of Amendement is valid or invalid.
            /// </summary>
            [NotMapped]
            public int SourceAmedmentValidationFlag
            {
                get
                {
                    return sourceAmedmentValidationFlag;
                }
                set
                {
                    if (sourceAmedmentValidationFlag == value)
                        return;

                    sourceAmedmentValidationFlag = value;
                    OnPropertyChanged("SourceAmedmentValidationFlag");
                }
            }

            string actionTaken;
            /// <summary>
            /// Gets or sets action taken by the recipient of supply amended by tax department. 
            /// </summary>
            public string ActionTaken
            {
                get
                {
                    return actionTaken;
                }
                set
                {
                    if (string.Equals(actionTaken, value, StringComparison.Ordinal))
                        return;

                    actionTaken = value;
                    OnPropertyChanged("ActionTaken");
                }
            }

            int actionTakenValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Action Taken is valid or invalid.
            /// </summary>
            [NotMapped]
            public int ActionTakenValidationFlag
            {
                get
                {
                    return actionTakenValidationFlag;
                }
                set
                {
                    if (actionTakenValidationFlag == value)
                        return;

                    actionTakenValidationFlag = value;
                    OnPropertyChanged("ActionTakenValidationFlag");
                }
            }

            string errorMessage;
            /// <summary>
            /// Gets or sets error message of the operation performed on this record.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return errorMessage;
                }
                set
                {
                    if (string.Equals(errorMessage, value, StringComparison.Ordinal))
                        return;

                    errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            string errorCode;
            /// <summary>
            /// Gets or sets error code of the operation performed on this record.
            /// </summary>
            public string ErrorCode
            {
                get
                {
                    return errorCode;
                }
                set
                {
                    if (string.Equals(errorCode, value, StringComparison.Ordinal))
                        return;

                    errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            string invoiceNum;
            /// <summary>
            /// Gets or sets Invoice No of supply made.
            /// </summary>
            public string InvoiceNum
            {
                get
                {
                    return invoiceNum;
                }
                set
                {
                    if (string.Equals(invoiceNum, value, StringComparison.Ordinal))
                        return;

                    invoiceNum = value;
                    OnPropertyChanged("InvoiceNum");
                }
            }

            int invoiceNumValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Invoice No is valid or invalid.
            /// </summary>
            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get
                {
                    return invoiceNumValidationFlag;
                }
                set
                {
                    if (invoiceNumValidationFlag == value)
                        return;

                    invoiceNumValidationFlag = value;
                    OnPropertyChanged("InvoiceNumValidationFlag");
                }
            }

            string orgInvoiceNum;
            /// <summary>
            /// Gets or sets Original Invoice No of supply made.
            /// </summary>
            public string OrgInvoiceNum
            {
                get
                {
                    return orgInvoiceNum;
                }
                set
                {
                    if (string.Equals(orgInvoiceNum, value, StringComparison.Ordinal))
                        return;

                    orgInvoiceNum = value;
                    OnPropertyChanged("OrgInvoiceNum");
                }
            }

            int orgInvoiceNumValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Original Invoice No is valid or invalid.
            /// </summary>
            [NotMapped]
            public int OrgInvoiceNumValidationFlag
            {
                get
                {
                    return orgInvoiceNumValidationFlag;
                }
                set
                {
                    if (orgInvoiceNumValidationFlag == value)
                        return;

                    orgInvoiceNumValidationFlag = value;
                    OnPropertyChanged("OrgInvoiceNumValidationFlag");
                }
            }

            DateTime? invoiceDate;
            /// <summary>
            /// Gets or sets date of Invoice of supply made.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? InvoiceDate
            {
                get
                {
                    return invoiceDate;
                }
                set
                {
                    if (Equals(invoiceDate, value))
                        return;

                    invoiceDate = value;
                    OnPropertyChanged("InvoiceDate");
                }
            }

            int invoiceDateValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Invoice Date is valid or invalid.
            /// </summary>
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get
                {
                    return invoiceDateValidationFlag;
                }
                set
                {
                    if (invoiceDateValidationFlag == value)
                        return;

                    invoiceDateValidationFlag = value;
                    OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }

            /// <summary>
            /// Display format only; comparison uses ticks, as for InvoiceDate.
            /// </summary>
            DateTime? orgInvoiceDate;
            /// <summary>
            /// Gets or sets Original Invoice Date of supply made.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime? OrgInvoiceDate
            {
                get
                {
                    return orgInvoiceDate;
                }
                set
                {
                    if (Equals(orgInvoiceDate, value))
                        return;

                    orgInvoiceDate = value;
                    OnPropertyChanged("OrgInvoiceDate");
                }
            }

            int orgInvoiceDateValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Original Invoice Date is valid or invalid.
            /// </summary>
            [NotMapped]
            public int OrgInvoiceDateValidationFlag
            {
                get
                {
                    return orgInvoiceDateValidationFlag;
                }
                set
                {
                    if (orgInvoiceDateValidationFlag == value)
                        return;

                    orgInvoiceDateValidationFlag = value;
                    OnPropertyChanged("OrgInvoiceDateValidationFlag");
                }
            }

            double? invoiceValue;
            /// <summary>
            /// Gets or sets Invoice Value of supply made.
            /// </summary>
            public double? InvoiceValue
            {
                get
                {
                    return invoiceValue;
                }
                set
                {
                    if (Equals(invoiceValue, value))
                        return;

                    invoiceValue = value;
                    OnPropertyChanged("InvoiceValue");
                }
            }

            int invoiceValueValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Invoice Value is valid or invalid.
            /// </summary>
            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get
                {
                    return invoiceValueValidationFlag;
                }
                set
                {
                    if (invoiceValueValidationFlag == value)
                        return;

                    invoiceValueValidationFlag = value;
                    OnPropertyChanged("InvoiceValueValidationFlag");
                }
            }

            double? orgInvoiceValue;
            /// <summary>
            /// Gets or sets Original Invoice Value of supply made.
            /// </summary>
            public double? OrgInvoiceValue
            {
                get
                {
                    return orgInvoiceValue;
                }
                set
                {
                    if (Equals(orgInvoiceValue, value))
                        return;

                    orgInvoiceValue = value;
                    OnPropertyChanged("OrgInvoiceValue");
                }
            }

            int orgInvoiceValueValidationFlag;
            /// <summary>
            /// Gets or sets flag which indicates whether the Original Invoice Value is valid or invalid.
            /// </summary>
            [NotMapped]
            public int OrgInvoiceValueValidationFlag
            {
                get
                {
                    return orgInvoiceValueValidationFlag;
                }
                set
                {
                    if (orgInvoiceValueValidationFlag == value)
                        return;

                    orgInvoiceValueValidationFlag = value;
                    OnPropertyChanged("OrgInvoiceValueValidationFlag");
                }
            }
            /// <summary>
            /// Subscribers are kept out of serialization, so listeners must be attached again after
            /// deserialization.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raised property changed event.
            /// </summary>
            /// <param name="propertyName"></param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The event is raised only when something has subscribed. Property names are
                // passed as literals and must track any rename.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Represent ITC Cash Balance Details record in GSTR-7 form.
        /// </summary>
        [Table("FormGstr7ITCCashBalanceDetails")]
        public class ITCCashBalanceDetails : INotifyPropertyChanged
        {
            /// <summary>
            /// One cash ledger balance row for the return. It has no validation flags, and every
            /// amount is nullable, starting as null.
            /// </summary>
            int itcCashId;

            /// <summary>
            /// Gets or sets Id of the record.
            /// </summary>
            [Key]
            public int ITCCashID
            {
                get
                {
                    return itcCashId;
                }
                set
                {
                    if (itcCashId == value)
                        return;
                    itcCashId = value;
                    OnPropertyChanged("ITCCashID");
                }
            }

            /// <summary>
            /// Required on an int always passes. 0 links the row to no return.
            /// </summary>
            int gstr7Id;
            /// <summary>
            /// Gets or sets Id of GSTR7 form.         
            /// </summary>
            [Required]
            public int Gstr7Id
            {
                get
                {
                    return gstr7Id;
                }
                set
                {
                    if (gstr7Id == value)
                        return;

                    gstr7Id = value;
                    OnPropertyChanged("Gstr7Id");
                }
            }

            string gstin;
            /// <summary>
            /// Gets or sets GSTIN no.
            /// </summary>
            public string GSTIN
            {
                get
                {
                    return gstin;
                }
                set
                {
                    if (string.Equals(gstin, value, StringComparison.Ordinal))
                        return;
                    gstin = value;
                    OnPropertyChanged("GSTIN");
                }
            }

            /// <summary>
            /// The balance date is stored as text, not a DateTime, so it is neither parsed nor
            /// range-checked here.
            /// </summary>
            string balanceAsOnDate;
            /// <summary>
            ///  Gets or sets Balance as on Date
            /// </summary>
            public string BalanceAsOnDate
            {
                get
                {
                    return balanceAsOnDate;
                }
                set
                {
                    if (string.Equals(balanceAsOnDate, value, StringComparison.Ordinal))
                        return;

                    balanceAsOnDate = value;
                    OnPropertyChanged("BalanceAsOnDate");
                }
            }

            /// <summary>
            /// The total balances are stored independently. Nothing here keeps them equal to the
            /// sum of the tax, interest, penalty, fee and other parts.
            /// </summary>
            double? cash_IgstTotalBalance;
            /// <summary>
            /// Gets or sets Integrated Tax - Total Balance.
            /// </summary>
            public double? Cash_IgstTotalBalance
            {
                get
                {
                    return cash_IgstTotalBalance;
                }
                set
                {
                    if (Equals(cash_IgstTotalBalance, value))
                        return;

                    cash_IgstTotalBalance = value;
                    OnPropertyChanged("Cash_IgstTotalBalance");
                }
            }

            double? cash_CgstTotalBalance;
            /// <summary>
            /// Gets or sets Central Tax - Total Balance.
            /// </summary>
            public double? Cash_CgstTotalBalance
            {
                get
                {
                    return cash_CgstTotalBalance;
                }
                set
                {
                    if (Equals(cash_CgstTotalBalance, value))
                        return;

                    cash_CgstTotalBalance = value;
                    OnPropertyChanged("Cash_CgstTotalBalance");
                }
            }

            double? cash_SgstTotalBalance;
            /// <summary>
            /// Gets or sets State/UT Tax - Total Balance.
            /// </summary>
            public double? Cash_SgstTotalBalance
            {
                get
                {
                    return cash_SgstTotalBalance;
                }
                set
                {
                    if (Equals(cash_SgstTotalBalance, value))
                        return;

                    cash_SgstTotalBalance = value;
                    OnPropertyChanged("Cash_SgstTotalBalance");
                }
            }

            double? cash_CessTotalBalance;
            /// <summary>
            /// Gets or sets Cess - Total Balance.
            /// </summary>
            public double? Cash_CessTotalBalance
            {
                get
                {
                    return cash_CessTotalBalance;
                }
                set
                {
                    if (Equals(cash_CessTotalBalance, value))
                        return;

                    cash_CessTotalBalance = value;
                    OnPropertyChanged("Cash_CessTotalBalance");
                }
            }

            double? cash_IgstTax;
            /// <summary>
            /// Gets or sets Integrated Tax.
            /// </summary>
            public double? Cash_IgstTax
            {
                get
                {
                    return cash_IgstTax;
                }
                set
                {
                    if (Equals(cash_IgstTax, value))
                        return;

                    cash_IgstTax = value;
                    OnPropertyChanged("Cash_IgstTax");
                }
            }

            double? cash_IgstInterest;
            /// <summary>
            /// Gets or sets Integrated Tax - Interest.
            /// </summary>
            public double? Cash_IgstInterest
            {
                get
                {
                    return cash_IgstInterest;
                }
                set
                {
                    if (Equals(cash_IgstInterest, value))
                        return;

                    cash_IgstInterest = value;
                    OnPropertyChanged("Cash_IgstInterest");
                }
            }

            /// <summary>
            /// The name Penality is mapped to the column as spelled, so changing it changes the
            /// mapping.
            /// </summary>
            double? cash_IgstPenality;
            /// <summary>
            /// Gets or sets Integrated Tax - Penality.
            /// </summary>
            public double? Cash_IgstPenality
            {
                get
                {
                    return cash_IgstPenality;
                }
                set
                {
                    if (Equals(cash_IgstPenality, value))
                        return;

                    cash_IgstPenality = value;
                    OnPropertyChanged("Cash_IgstPenality");
                }
            }

            double? cash_IgstFee;
            /// <summary>
            /// Gets or sets Integrated Tax - Fee.
            /// </summary>
            public double? Cash_IgstFee
            {
                get
                {
                    return cash_IgstFee;
                }
                set
                {
                    if (Equals(cash_IgstFee, value))
                        return;

                    cash_IgstFee = value;
                    OnPropertyChanged("Cash_IgstFee");
                }
            }

            double? cash_IgstOther;
            /// <summary>
            /// Gets or sets Integrated Tax - Other.
            /// </summary>
            public double? Cash_IgstOther
            {
                get
                {
                    return cash_IgstOther;
                }
                set
                {
                    if (Equals(cash_IgstOther, value))
                        return;

                    cash_IgstOther = value;
                    OnPropertyChanged("Cash_IgstOther");
                }
            }

            double? cash_CgstTax;
            /// <summary>
            /// Gets or sets Central Tax.
            /// </summary>
            public double? Cash_CgstTax
            {
                get
                {
                    return cash_CgstTax;
                }
                set
                {
                    if (Equals(cash_CgstTax, value))
                        return;

                    cash_CgstTax = value;
                    OnPropertyChanged("Cash_CgstTax");
                }
            }

            double? cash_CgstInterest;
            /// <summary>
            /// Gets or sets Central Tax - Interest.
            /// </summary>
            public double? Cash_CgstInterest
            {
                get
                {
                    return cash_CgstInterest;
                }
                set
                {
                    if (Equals(cash_CgstInterest, value))
                        return;

                    cash_CgstInterest = value;
                    OnPropertyChanged("Cash_CgstInterest");
                }
            }

            double? cash_CgstPenality;
            /// <summary>
            /// Gets or sets Central Tax - Penality.
            /// </summary>
            public double? Cash_CgstPenality
            {
                get
                {
                    return cash_CgstPenality;
                }
                set
                {
                    if (Equals(cash_CgstPenality, value))
                        return;

                    cash_CgstPenality = value;
                    OnPropertyChanged("Cash_CgstPenality");
                }
            }

            double? cash_CgstFee;
            /// <summary>
            /// Gets or sets Central Tax - Fee.
            /// </summary>
            public double? Cash_CgstFee
            {
                get
                {
                    return cash_CgstFee;
                }
                set
                {
                    if (Equals(cash_CgstFee, value))
                        return;

                    cash_CgstFee = value;
                    OnPropertyChanged("Cash_CgstFee");
                }
            }

            double? cash_CgstOther;
            /// <summary>
            /// Gets or sets Central Tax - Other.
            /// </summary>
            public double? Cash_CgstOther
            {
                get
                {
                    return cash_CgstOther;
                }
                set
                {
                    if (Equals(cash_CgstOther, value))
                        return;

                    cash_CgstOther = value;
                    OnPropertyChanged("Cash_CgstOther");
                }
            }

            double? cash_SgstTax;
            /// <summary>
            /// Gets or sets State/UT Tax.
            /// </summary>
            public double? Cash_SgstTax
            {
                get
                {
                    return cash_SgstTax;
                }
                set
                {
                    if (Equals(cash_SgstTax, value))
                        return;

                    cash_SgstTax = value;
                    OnPropertyChanged("Cash_SgstTax");
                }
            }

            double? cash_SgstInterest;
            /// <summary>
            /// Gets or sets State/UT Tax - Interest.
            /// </summary>
            public double? Cash_SgstInterest
            {
                get
                {
                    return cash_SgstInterest;
                }
                set
                {
                    if (Equals(cash_SgstInterest, value))
                        return;

                    cash_SgstInterest = value;
                    OnPropertyChanged("Cash_SgstInterest");
                }
            }

            double? cash_SgstPenality;
            /// <summary>
            /// Gets or sets State/UT Tax - Penality.
            /// </summary>
            public double? Cash_SgstPenality
            {
                get
                {
                    return cash_SgstPenality;
                }
                set
                {
                    if (Equals(cash_SgstPenality, value))
                        return;

                    cash_SgstPenality = value;
                    OnPropertyChanged("Cash_SgstPenality");
                }
            }

            double? cash_SgstFee;
            /// <summary>
            /// Gets or sets State/UT Tax - Fee.
            /// </summary>
            public double? Cash_SgstFee
            {
                get
                {
                    return cash_SgstFee;
                }
                set
                {
                    if (Equals(cash_SgstFee, value))
                        return;

                    cash_SgstFee = value;
                    OnPropertyChanged("Cash_SgstFee");
                }
            }

            double? cash_SgstOther;
            /// <summary>
            /// Gets or sets State/UT Tax - Other.
            /// </summary>
            public double? Cash_SgstOther
            {
                get
                {
                    return cash_SgstOther;
                }
                set
                {
                    if (Equals(cash_SgstOther, value))
                        return;

                    cash_SgstOther = value;
                    OnPropertyChanged("Cash_SgstOther");
                }
            }
            
            double? cash_CessTax;
            /// <summary>
            /// Gets or sets Cess.
            /// </summary>
            public double? Cash_CessTax
            {
                get
                {
                    return cash_CessTax;
                }
                set
                {
                    if (Equals(cash_CessTax, value))
                        return;

                    cash_CessTax = value;
                    OnPropertyChanged("Cash_CessTax");
                }
            }

            double? cash_CessInterest;
            /// <summary>
            /// Gets or sets Cess - Interest.
            /// </summary>
            public double? Cash_CessInterest
            {
                get
                {
                    return cash_CessInterest;
                }
                set
                {
                    if (Equals(cash_CessInterest, value))
                        return;

                    cash_CessInterest = value;
                    OnPropertyChanged("Cash_CessInterest");
                }
            }

            double? cash_CessPenality;
            /// <summary>
            /// Gets or sets Cess - Penality.
            /// </summary>
            public double? Cash_CessPenality
            {
                get
                {
                    return cash_CessPenality;
                }
                set
                {
                    if (Equals(cash_CessPenality, value))
                        return;

                    cash_CessPenality = value;
                    OnPropertyChanged("Cash_CessPenality");
                }
            }

            double? cash_CessFee;
            /// <summary>
            /// Gets or sets Cess - Fee.
            /// </summary>
            public double? Cash_CessFee
            {
                get
                {
                    return cash_CessFee;
                }
                set
                {
                    if (Equals(cash_CessFee, value))
                        return;

                    cash_CessFee = value;
                    OnPropertyChanged("Cash_CessFee");
                }
            }

            double? cash_CessOther;
            /// <summary>
            /// Gets or sets Cess - Other.
            /// </summary>
            public double? Cash_CessOther
            {
                get
                {
                    return cash_CessOther;
                }
                set
                {
                    if (Equals(cash_CessOther, value))
                        return;

                    cash_CessOther = value;
                    OnPropertyChanged("Cash_CessOther");
                }
            }

            /// <summary>
            /// Subscribers are kept out of serialization, so listeners must be attached again after
            /// deserialization.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raised property changed event.
            /// </summary>
            /// <param name="propertyName"></param>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The event is raised only when something has subscribed. Property names are
                // literals and must track any rename.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
